/* Glue for WebKit2.WebViewBase: the offset of its GtkContainer parent field. */
#include <webkit2/webkit2.h>

guint webkit2sharp_webkit2_webviewbase_get_parentInstance_offset (void);

guint
webkit2sharp_webkit2_webviewbase_get_parentInstance_offset (void)
{
	return (guint)G_STRUCT_OFFSET (WebKitWebViewBase, parent);
}
