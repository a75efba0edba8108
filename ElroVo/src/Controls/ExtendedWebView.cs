/*
 * A WebView subclass whose constructor is empty and adds no behavior.
 */
using Xamarin.Forms;

namespace ElroVo.Controls
{
    public class ExtendedWebView : WebView
    {
        public ExtendedWebView()
        {

        }
    }
}
