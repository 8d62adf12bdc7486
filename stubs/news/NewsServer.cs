// Stand-in for the game's news server (news.example): answers each HTTP GET with the file of its
// folder www/ at the URL's path, or 404. It listens on 127.0.0.1; the game reaches it through the
// http_proxy setting. Start: dotnet run --project stubs/news -- PORT
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public class NewsServer
{
	readonly TcpListener listener;
	readonly string root;
	public readonly int port;

	public NewsServer (string root, int port = 0)
	{
		this.root = Path.GetFullPath (root) + Path.DirectorySeparatorChar;
		listener = new TcpListener (IPAddress.Loopback, port);
		listener.Start ();
		this.port = ((IPEndPoint)listener.LocalEndpoint).Port;
	}

	// Requests wait on the listening port until the server starts answering.
	public void Start () { Task.Run (Serve); }

	public string proxy { get { return "http://127.0.0.1:" + port; } }
	public void Stop () { listener.Stop (); }

	void Serve ()
	{
		while (true) {
			TcpClient client;
			try { client = listener.AcceptTcpClient (); } catch (Exception) { return; }
			Task.Run (() => Answer (client));
		}
	}

	// The request line holds the whole URL when it comes through a proxy, else only the path.
	void Answer (TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream ()) {
			StreamReader reader = new StreamReader (stream, Encoding.ASCII);
			string[] request = (reader.ReadLine () ?? "").Split (' ');
			while (!string.IsNullOrEmpty (reader.ReadLine ())) {}
			string target = request.Length > 1 ? request[1] : "/";
			Uri uri;
			string path = Uri.TryCreate (target, UriKind.Absolute, out uri) ? uri.AbsolutePath : target.Split ('?')[0];
			string file = Path.GetFullPath (Path.Combine (root, Uri.UnescapeDataString (path).TrimStart ('/')));
			bool found = request[0] == "GET" && file.StartsWith (root) && File.Exists (file);
			byte[] body = found ? File.ReadAllBytes (file) : Encoding.ASCII.GetBytes ("not found");
			string head = (found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n";
			byte[] headBytes = Encoding.ASCII.GetBytes (head);
			stream.Write (headBytes, 0, headBytes.Length);
			stream.Write (body, 0, body.Length);
		}
	}

	static void Main (string[] args)
	{
		NewsServer server = new NewsServer (Path.Combine (AppContext.BaseDirectory, "www"), args.Length > 0 ? int.Parse (args[0]) : 8080);
		server.Start ();
		Console.WriteLine ("news server on " + server.proxy + " (set http_proxy to it)");
		Thread.Sleep (Timeout.Infinite);
	}
}
