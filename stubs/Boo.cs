// Stand-in for the Boo runtime (Boo.Lang), which the scripts converted from UnityScript call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static bool EqualityOperator (object lhs, object rhs) { return Equals (lhs, rhs); }
		public static int UnboxInt32 (object value) { return System.Convert.ToInt32 (value); }
		// Boo's + on a value and a string joins their text.
		public static object op_Addition (object lhs, string rhs) { return System.Convert.ToString (lhs) + rhs; }
	}
}
