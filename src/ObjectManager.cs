namespace GtkSharp.Webkit2Sharp {

	public class ObjectManager {

		static bool initialized = false;
		// Call this method from the appropriate module init function.
		public static void Initialize ()
		{
			if (initialized)
				return;

			initialized = true;
			GLib.GType.Register (WebKit2.URIResponse.GType, typeof (WebKit2.URIResponse));
			GLib.GType.Register (WebKit2.WebViewBase.GType, typeof (WebKit2.WebViewBase));
		}
	}
}
