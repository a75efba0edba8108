/*
 * Android web view renderer that, on first attachment, hides the native scroll bars and installs
 * ExtendedWebViewClient so the element grows to fit its page.
 */
using Android.Content;
using Android.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace ElroVo.Droid.Renderers
{
  public class ExtendedWebViewRenderer : WebViewRenderer
  {
    /// <summary>
    /// Static, so it holds the element of whichever renderer changed most recently.
    /// </summary>
    static ElroVo.Controls.ExtendedWebView _xwebView;
    Android.Webkit.WebView _webView;

    public ExtendedWebViewRenderer(Context context)
        : base(context)
    {
    }

    protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
    {
      base.OnElementChanged(e);
      _xwebView = e.NewElement as ElroVo.Controls.ExtendedWebView;
      _webView = Control;

      // Only on first attachment, so a later element swap keeps the existing client.
      if (e.OldElement == null)
      {
        _webView.HorizontalScrollBarEnabled = false;
        _webView.VerticalScrollBarEnabled = false;

        _webView.SetWebViewClient(new ExtendedWebViewClient(this));
      }
    }
  }
}
