/*
 * Each test instance runs its own HttpListener on loopback and owns a fresh temporary folder, and
 * Dispose closes the listener and deletes the folder. The tests drive native views through Host.
 * One test checks the order of load stages for a page. The Download helper saves a file into the
 * folder, pumps the main loop until finished, and returns the wrapped response.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using WebKit2;
using Xunit;

public class LoadTests : IDisposable
{
	const string Body = "the downloaded body\n";
	readonly HttpListener server = new HttpListener ();
	readonly string root;
	/// <summary>
	/// A random name under the temp directory, created in the constructor and deleted recursively
	/// in Dispose.
	/// </summary>
	readonly string folder = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());

	// Serves Body as a page at /page and as a file at /file.bin, on 127.0.0.1 and a free port; all else is 404.
	public LoadTests ()
	{
		// Binding to port 0 lets the system pick a free port, and the probe is stopped so that
		// HttpListener can take it.
		var probe = new TcpListener (IPAddress.Loopback, 0);
		probe.Start ();
		root = "http://127.0.0.1:" + ((IPEndPoint) probe.LocalEndpoint).Port + "/";
		probe.Stop ();
		server.Prefixes.Add (root);
		server.Start ();
		server.BeginGetContext (Serve, null);
		Directory.CreateDirectory (folder);
	}

	void Serve (IAsyncResult result)
	{
		HttpListenerContext context;
		try {
			context = server.EndGetContext (result);
			// The next accept is armed before this request is answered; EndGetContext throws once
			// Dispose closes the server, which ends the chain.
			server.BeginGetContext (Serve, null);
		} catch (Exception) {
			return;
		}
		var response = context.Response;
		var path = context.Request.Url.AbsolutePath;
		// Only /file.bin gets the MIME type and attachment filename the download test checks, and
		// every path other than /page gets 404, but all of them still receive Body.
		if (path == "/file.bin") {
			response.ContentType = "application/x-test-data";
			response.AddHeader ("Content-Disposition", "attachment; filename=\"saved.bin\"");
		} else if (path != "/page")
			response.StatusCode = 404;
		var bytes = Encoding.ASCII.GetBytes (Body);
		// ASCII gives one byte per character, so the 20-character Body is sent as 20 bytes,
		// matching the ContentLength check.
		response.ContentLength64 = bytes.Length;
		response.OutputStream.Write (bytes, 0, bytes.Length);
		response.Close ();
	}

	public void Dispose ()
	{
		server.Close ();
		Directory.Delete (folder, true);
	}

	[Fact]
	public void PageLoadGivesLoadEventsInOrder ()
	{
		var view = Host.NewView ();
		var events = new List<LoadEvent> ();
		view.AddSignalHandler ("load-changed", (EventHandler<LoadChangedArgs>) ((o, args) => events.Add (args.LoadEvent)), typeof (LoadChangedArgs));
		Host.webkit_web_view_load_uri (view.Handle, root + "page");
		Assert.True (Host.RunUntil (() => events.Contains (LoadEvent.Finished)));
		// No Redirected stage appears, because the server answers /page directly.
		Assert.Equal ("Started Committed Finished", string.Join (" ", events));
	}

	/// <summary>
	/// Set by the created-destination handler in Download and read by the test once Download
	/// returns.
	/// </summary>
	string destination;

	URIResponse Download (string path)
	{
		var view = Host.NewView ();
		IntPtr raw = Host.webkit_web_view_download_uri (view.Handle, root + path);
		// The destination is set on the raw download before it is wrapped, as a file URI for "out"
		// inside the folder.
		Host.webkit_download_set_destination (raw, new Uri (Path.Combine (folder, "out")).AbsoluteUri);
		var download = GLib.Object.GetObject (raw, true);
		bool ended = false;
		download.AddSignalHandler ("created-destination", (EventHandler<CreatedDestinationArgs>) ((o, args) => destination = args.Destination), typeof (CreatedDestinationArgs));
		download.AddSignalHandler ("finished", (EventHandler) ((o, args) => ended = true));
		// RunUntil returns false if finished does not arrive within 20 seconds, and that fails the
		// test here.
		Assert.True (Host.RunUntil (() => ended));
		return (URIResponse) GLib.Object.GetObject (Host.webkit_download_get_response (raw));
	}

	[Fact]
	public void DownloadGivesDestinationAndResponse ()
	{
		var response = Download ("file.bin");
		var file = new Uri (destination);
		Assert.True (file.IsFile);
		Assert.Equal (folder, Path.GetDirectoryName (file.LocalPath));
		Assert.Equal (Body, File.ReadAllText (file.LocalPath));
		Assert.Equal (root + "file.bin", response.Uri);
		// 200 is the listener's default, because Serve sets no status for /file.bin.
		Assert.Equal (200u, response.StatusCode);
		Assert.Equal ("application/x-test-data", response.MimeType);
		Assert.Equal ((ulong) Body.Length, response.ContentLength);
		Assert.Equal ("saved.bin", response.SuggestedFilename);
	}

	[Fact]
	public void MissingFileGivesStatus404 ()
	{
		// "missing" takes the 404 branch, yet the download must still emit finished for the
		// response to be read.
		Assert.Equal (404u, Download ("missing").StatusCode);
	}
}
