/*
 * Checks that a native view wraps as its own parent instance and becomes a window's visible child.
 */
using Xunit;

public class ContainerTests
{
	[Fact]
	public void ViewIsItsOwnParentInstanceAndShowsInAWindow ()
	{
		var view = Host.NewView ();
		Assert.Equal (view.Handle, view.ParentInstance.Handle);
		var window = new Gtk.Window ("test");
		window.Add (view);
		window.ShowAll ();
		Assert.Same (view, window.Child);
		Assert.True (view.Visible);
		window.Destroy ();
	}
}
