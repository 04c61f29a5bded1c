/*
 * Checks that a new native view wraps as WebViewBase with GType WebKitWebViewBase.
 */
using Xunit;

public class RegistrationTests
{
	[Fact]
	public void NativeViewIsWrappedAsWebViewBase ()
	{
		Assert.IsType<WebKit2.WebViewBase> (Host.NewView ());
		Assert.Equal ("WebKitWebViewBase", WebKit2.WebViewBase.GType.ToString ());
	}
}
