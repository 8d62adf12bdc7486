// Stand-in for the AdMob plugin: no ad is fetched; it only keeps whether the banner is shown,
// so that a test can read it.
public class AdMobManager
{
	public static AdMobManager instance = new AdMobManager ();
	public bool shown;
	public int refreshes;

	public void show () { shown = true; }
	public void hide () { shown = false; }
	public void refresh () { refreshes++; }
}
