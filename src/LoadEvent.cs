/*
 * Lists the stages a page load reports, in the order they occur.
 */
namespace WebKit2 {

	public enum LoadEvent {
		Started,
		Redirected,
		Committed,
		Finished,
	}
}
