/*
 * Takes a page URL and a download URL, starts GTK and registers the binding's wrapper types, and
 * then wraps a natively created web view and shows it in a window. The view's load-changed handler
 * waits for the Finished stage and then starts the download. The download's handlers print where
 * the file goes and, once it ends, the response fields, and then quit the main loop.
 */
using System;
using System.Runtime.InteropServices;
using WebKit2;

// Shows PAGE-URL in a web view, then downloads DOWNLOAD-URL and prints what the binding reports.
static class Example
{
	[DllImport ("libwebkit2gtk-4.0.so.37")]
	static extern IntPtr webkit_web_view_new ();
	[DllImport ("libwebkit2gtk-4.0.so.37")]
	static extern void webkit_web_view_load_uri (IntPtr view, string uri);
	[DllImport ("libwebkit2gtk-4.0.so.37")]
	static extern IntPtr webkit_web_view_download_uri (IntPtr view, string uri);
	[DllImport ("libwebkit2gtk-4.0.so.37")]
	static extern IntPtr webkit_download_get_response (IntPtr download);

	static int Main (string[] args)
	{
		// Exactly two arguments are required; anything else prints usage to stderr and exits with
		// code 2 before GTK is touched.
		if (args.Length != 2) {
			Console.Error.WriteLine ("usage: Example.exe PAGE-URL DOWNLOAD-URL");
			return 2;
		}
		Gtk.Application.Init ();
		// This registration has to come before GetObject below, so the wrapper made for the native
		// view can be cast to WebViewBase.
		GtkSharp.Webkit2Sharp.ObjectManager.Initialize ();

		var view = (WebViewBase) GLib.Object.GetObject (webkit_web_view_new ());
		var window = new Gtk.Window ("Example");
		window.SetDefaultSize (800, 600);
		window.Add (view);
		window.ShowAll ();

		// Every load stage is printed, but only Finished starts the download, so it begins after
		// the page has loaded.
		view.AddSignalHandler ("load-changed", (EventHandler<LoadChangedArgs>) ((o, e) => {
			Console.WriteLine ("load: " + e.LoadEvent);
			if (e.LoadEvent == LoadEvent.Finished)
				Download (view, args[1]);
		}), typeof (LoadChangedArgs));
		// Run blocks until Quit is called in the download's finished handler, and only then does
		// Main return 0.
		webkit_web_view_load_uri (view.Handle, args[0]);
		Gtk.Application.Run ();
		return 0;
	}

	static void Download (WebViewBase view, string uri)
	{
		// The raw download pointer is kept, because the finished handler uses it again to read the
		// response.
		IntPtr raw = webkit_web_view_download_uri (view.Handle, uri);
		// Passing true tells GtkSharp that the wrapper takes over the reference the download call
		// returned.
		var download = GLib.Object.GetObject (raw, true);
		download.AddSignalHandler ("created-destination", (EventHandler<CreatedDestinationArgs>) ((o, e) =>
			Console.WriteLine ("destination: " + e.Destination)), typeof (CreatedDestinationArgs));
		download.AddSignalHandler ("finished", (EventHandler) ((o, e) => {
			// The response is read only when the download has finished.
			var response = (URIResponse) GLib.Object.GetObject (webkit_download_get_response (raw));
			Console.WriteLine ("uri: " + response.Uri);
			Console.WriteLine ("status: " + response.StatusCode);
			Console.WriteLine ("mime type: " + response.MimeType);
			Console.WriteLine ("content length: " + response.ContentLength);
			Console.WriteLine ("suggested filename: " + response.SuggestedFilename);
			Gtk.Application.Quit ();
		}));
	}
}
