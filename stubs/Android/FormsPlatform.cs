// Stands in for Xamarin.Forms.Platform.Android: Forms.Init, FormsAppCompatActivity, the renderer
// base classes that Talteto.Shared.Droid/ElroVo.Droid subclass, ExportRendererAttribute and ColorExtensions. Forms.Init installs
// headless platform services (HeadlessPlatform.cs) instead of Android ones; renderers are registered
// but the text screen (TextScreen.cs) shows pages without running them.
using System;
using System.ComponentModel;
using System.Reflection;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
        public ExportRendererAttribute(Type handler, Type target, Type[] supportedVisuals) : base(handler, target, supportedVisuals) { }
    }

    public static class Forms
    {
        public static bool IsInitialized { get; private set; }
        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static Context Context { get; private set; }
        /// <summary>
        /// Flags are ignored here, whereas Xamarin.Forms records them so that code can check for
        /// flagged experimental features.
        /// </summary>
        public static void SetFlags(params string[] flags) { }
        public static void Init(Context activity, Bundle bundle) => Init(activity, bundle, null);
        public static void Init(Context activity, Bundle bundle, Assembly resourceAssembly)
        {
            Context = activity;
            HeadlessPlatform.Install(activity?.GetType().Assembly, resourceAssembly);
            IsInitialized = true;
        }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    using global::Android.App;
    using global::Android.Views;

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            self.IsDefault ? global::Android.Graphics.Color.Transparent
                : new global::Android.Graphics.Color((int)(self.R * 255), (int)(self.G * 255), (int)(self.B * 255), (int)(self.A * 255));
        public static Color ToColor(this global::Android.Graphics.Color c) => Color.FromRgba(c.R, c.G, c.B, c.A);
    }

    public class FormsAppCompatActivity : Activity
    {
        Xamarin.Forms.Application _application;
        protected override void OnCreate(Bundle savedInstanceState) => base.OnCreate(savedInstanceState);

        // Shows the application on the text screen; its start/resume/sleep follow this activity.
        protected void LoadApplication(Xamarin.Forms.Application application)
        {
            _application = application ?? throw new ArgumentNullException(nameof(application));
            // As on a device, a new main page starts with no modal pages over it.
            application.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == nameof(Xamarin.Forms.Application.MainPage))
                    while (application.NavigationProxy.ModalStack.Count > 0) _ = application.NavigationProxy.PopModalAsync(false);
            };
            TextScreen.Current.Show(application, this);
        }
        protected override void OnStart() { base.OnStart(); _application?.SendStart(); }
        protected override void OnResume() { base.OnResume(); _application?.SendResume(); }
        protected override void OnStop() { base.OnStop(); _application?.SendSleep(); }
        public override void OnBackPressed() { if (!TextScreen.Current.GoBack()) base.OnBackPressed(); }
    }

    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement) { }
    }

    // Renderer bases: SetElement attaches a Forms element (creating the native control) and runs
    // the OnElementChanged/OnElementPropertyChanged chain, as on a device.
    public abstract class VisualElementRenderer<TElement> : ViewGroup where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { }
        public TElement Element { get; private set; }
        public void SetElement(TElement element)
        {
            var old = Element;
            if (old != null) old.PropertyChanged -= OnElementPropertyChanged;
            Element = element;
            if (element != null) element.PropertyChanged += OnElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
        }
        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) { }
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : Xamarin.Forms.View where TNativeView : global::Android.Views.View
    {
        protected ViewRenderer(Context context) : base(context) { }
        public TNativeView Control { get; private set; }
        protected void SetNativeControl(TNativeView control) { Control = control; AddView(control); }
        protected abstract TNativeView CreateNativeControl();
        protected override void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (e.NewElement != null && Control == null) SetNativeControl(CreateNativeControl());
            base.OnElementChanged(e);
        }
    }

    public class PageRenderer : VisualElementRenderer<Page> { public PageRenderer(Context context) : base(context) { } }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
        public ButtonRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.Button CreateNativeControl() => new global::Android.Widget.Button(Context);
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            bool created = Control == null;
            base.OnElementChanged(e);
            if (created && Control != null) Control.Click += (s, a) => (Element as IButtonController)?.SendClicked();
        }
    }

    /// <summary>
    /// This only creates the EditText. Xamarin.Forms also copies the editor's text and appearance
    /// to it and sends typed text back to the element, and none of that happens here.
    /// </summary>
    public class EditorRenderer : ViewRenderer<Editor, global::Android.Widget.EditText>
    {
        public EditorRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.EditText CreateNativeControl() => new global::Android.Widget.EditText(Context);
    }

    /// <summary>
    /// The SearchView is created but never filled from the SearchBar, and its queries are not
    /// passed back, unlike in Xamarin.Forms.
    /// </summary>
    public class SearchBarRenderer : ViewRenderer<SearchBar, global::Android.Widget.SearchView>
    {
        public SearchBarRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.SearchView CreateNativeControl() => new global::Android.Widget.SearchView(Context);
    }

    /// <summary>
    /// The native WebView is created but never given the element's Source, which Xamarin.Forms
    /// loads into it.
    /// </summary>
    public class WebViewRenderer : ViewRenderer<WebView, global::Android.Webkit.WebView>
    {
        public WebViewRenderer(Context context) : base(context) { }
        protected override global::Android.Webkit.WebView CreateNativeControl() => new global::Android.Webkit.WebView(Context);
    }

    public class FormsWebViewClient : global::Android.Webkit.WebViewClient
    {
        public FormsWebViewClient(WebViewRenderer renderer) { Renderer = renderer; }
        protected WebViewRenderer Renderer { get; }
        /// <summary>
        /// This only calls the Android base method, whereas Xamarin.Forms also reports the finished
        /// navigation to the WebView element.
        /// </summary>
        public override void OnPageFinished(global::Android.Webkit.WebView view, string url) => base.OnPageFinished(view, url);
    }

    /// <summary>
    /// In Xamarin.Forms this renderer is a NestedScrollView that follows the element's property
    /// changes. Here it is a plain ViewGroup, and SetElement only swaps the element and raises
    /// OnElementChanged.
    /// </summary>
    public class ScrollViewRenderer : ViewGroup
    {
        public ScrollViewRenderer(Context context) : base(context) { }
        public VisualElement Element { get; private set; }
        public void SetElement(VisualElement element)
        {
            var old = Element;
            Element = element;
            OnElementChanged(new VisualElementChangedEventArgs(old, element));
        }
        protected virtual void OnElementChanged(VisualElementChangedEventArgs e) { }
    }

    /// <summary>
    /// No native list is built and no items are shown, unlike the RecyclerView-based renderer of
    /// Xamarin.Forms.
    /// </summary>
    public class CollectionViewRenderer : ViewGroup
    {
        public CollectionViewRenderer(Context context) : base(context) { }
        public ItemsView Element { get; private set; }
        public void SetElement(ItemsView element)
        {
            var old = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<ItemsView>(old, element));
        }
        protected virtual void OnElementChanged(ElementChangedEventArgs<ItemsView> e) { }
    }
}

namespace Xamarin.Forms.Platform.Android.FastRenderers
{
    using global::Android.Widget;

    public class LabelRenderer : TextView
    {
        [Obsolete("This constructor is obsolete as of version 2.5. Please use LabelRenderer(Context) instead.")]
        public LabelRenderer() : base(global::Android.App.Application.Context) { }
        public LabelRenderer(global::Android.Content.Context context) : base(context) { }
        protected TextView Control => this;
        public Label Element { get; private set; }
        public void SetElement(Label element)
        {
            var old = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<Label>(old, element));
        }
        /// <summary>
        /// Only the text is copied, once per element. Xamarin.Forms also applies colors, fonts and
        /// formatted text and keeps them updated when the Label changes.
        /// </summary>
        protected virtual void OnElementChanged(ElementChangedEventArgs<Label> e) { if (e.NewElement != null) Text = e.NewElement.Text; }
    }

    /// <summary>
    /// In Xamarin.Forms this renderer is a CardView that draws the frame's border and background.
    /// Here it is a bare ViewGroup.
    /// </summary>
    public class FrameRenderer : global::Android.Views.ViewGroup
    {
        public FrameRenderer(global::Android.Content.Context context) : base(context) { }
        protected global::Android.Views.ViewGroup Control => this;
        public Frame Element { get; private set; }
        public void SetElement(Frame element)
        {
            var old = Element;
            Element = element;
            OnElementChanged(new ElementChangedEventArgs<Frame>(old, element));
        }
        protected virtual void OnElementChanged(ElementChangedEventArgs<Frame> e) { }
    }
}
