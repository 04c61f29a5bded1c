using System;
using System.Runtime.InteropServices;

[assembly: Xunit.CollectionBehavior (DisableTestParallelization = true)]

// What a host program does beside the binding: GTK's start, native views and the main loop.
static class Host
{
	[DllImport ("libwebkit2gtk-4.0.so.37")]
	public static extern IntPtr webkit_web_view_new ();
	[DllImport ("libwebkit2gtk-4.0.so.37")]
	public static extern void webkit_web_view_load_uri (IntPtr view, string uri);
	[DllImport ("libwebkit2gtk-4.0.so.37")]
	public static extern IntPtr webkit_web_view_download_uri (IntPtr view, string uri);
	[DllImport ("libwebkit2gtk-4.0.so.37")]
	public static extern void webkit_download_set_destination (IntPtr download, string uri);
	[DllImport ("libwebkit2gtk-4.0.so.37")]
	public static extern IntPtr webkit_download_get_response (IntPtr download);

	static Host ()
	{
		Gtk.Application.Init ();
		GtkSharp.Webkit2Sharp.ObjectManager.Initialize ();
	}

	public static WebKit2.WebViewBase NewView ()
	{
		return (WebKit2.WebViewBase) GLib.Object.GetObject (webkit_web_view_new ());
	}

	// Runs the main loop until done () holds or 20 seconds have passed.
	public static bool RunUntil (Func<bool> done)
	{
		var end = DateTime.Now.AddSeconds (20);
		while (!done () && DateTime.Now < end)
			Gtk.Application.RunIteration (false);
		return done ();
	}
}
