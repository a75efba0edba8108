/*
 * Sets the Forms element's height request to the loaded page's content height, which may still be
 * zero when loading finishes.
 */
using Xamarin.Forms.Platform.Android;

namespace ElroVo.Droid.Renderers
{
  public class ExtendedWebViewClient : FormsWebViewClient
  {
    WebViewRenderer _renderer;

    public ExtendedWebViewClient(ExtendedWebViewRenderer renderer)
        : base(renderer)
    {
      _renderer = renderer;
    }

    public override async void OnPageFinished(Android.Webkit.WebView view, string url)
    {
      if (_renderer.Element != null)
      {
        int retry = 10;
        // Waits at most ten 100 ms delays, about one second, then uses whatever height exists,
        // even zero.
        while (view.ContentHeight == 0 && retry-- > 0)
          await System.Threading.Tasks.Task.Delay(100);

        if (_renderer.Element != null)
          _renderer.Element.HeightRequest = view.ContentHeight;
      }

      base.OnPageFinished(view, url);
    }
  }
}
