// Allow these classes to exist in the WebKit2 namespace.

using GLib;

namespace WebKit2
{
	public class CreatedDestinationArgs : SignalArgs
	{
		public string Destination
		{
			get
			{
				// First signal argument; a non-string value throws on cast.
				return (string) Args[0];
			}
		}
	}

	public class LoadChangedArgs : SignalArgs
	{
		public LoadEvent LoadEvent
		{
			get
			{
				return (LoadEvent) Args[0];
			}
		}
	}
}
