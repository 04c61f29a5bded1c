/*
 * Checks that the binding's enums map to their native GType names and keep their member when
 * stored in a GLib.Value.
 */
using WebKit2;
using Xunit;

public class EnumTests
{
	[Fact]
	public void EnumsCarryTheirNativeGTypes ()
	{
		Assert.Equal ("WebKitInsecureContentEvent", ((GLib.GType) typeof (InsecureContentEvent)).ToString ());
		Assert.Equal ("WebKitPluginError", ((GLib.GType) typeof (PluginError)).ToString ());
		var value = new GLib.Value (PluginError.WillHandleLoad);
		Assert.Equal (PluginError.WillHandleLoad, (PluginError) value.Val);
	}
}
