// Stands in for Mono.Android: the Android types and members that Talteto.Shared.Droid and
// ElroVo.Droid call (Android.App, Content, OS, Runtime, Views, Widget, Graphics, Webkit, Java.*).
// There is no device: views keep their state in fields, contexts share one data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Xamarin.Forms.Platform.Android;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);
        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);
        /// <summary>
        /// Always gives true, unlike Java, whose mkdirs returns false when the folder already
        /// exists.
        /// </summary>
        public bool Mkdirs() { Directory.CreateDirectory(Path); return true; }
        public override string ToString() => Path;
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        static Locale _default, _format;
        /// <summary>
        /// Splits the tag at "-" or "_" into a language and a country, unlike Java's one-argument
        /// constructor, which takes the whole string as the language.
        /// </summary>
        public Locale(string language) { var p = (language ?? "").Replace('-', '_').Split('_'); Language = p[0].ToLowerInvariant(); Country = p.Length > 1 ? p[1].ToUpperInvariant() : ""; }
        public Locale(string language, string country) { Language = (language ?? "").ToLowerInvariant(); Country = (country ?? "").ToUpperInvariant(); }
        public string Language { get; }
        public string Country { get; }
        // The device locale: the process culture ("en-US" gives en_US).
        public static Locale Default => _default ?? FromCulture(CultureInfo.CurrentCulture);
        /// <summary>
        /// Sets only the value Default returns, so a format locale set earlier still wins in
        /// GetDefault. Java's setDefault(Locale) resets the display and format defaults as well.
        /// </summary>
        public static void SetDefault(Locale locale) => _default = locale;
        /// <summary>
        /// Setting a Display locale here also changes Default, unlike Java, where
        /// setDefault(Category.DISPLAY, ...) leaves getDefault() alone.
        /// </summary>
        public static void SetDefault(Category category, Locale locale) { if (category == Category.Format) _format = locale; else _default = locale; }
        public static Locale GetDefault(Category category) => category == Category.Format && _format != null ? _format : Default;
        static Locale FromCulture(CultureInfo c) { var parts = c.Name.Split('-'); return new Locale(parts.Length > 0 && parts[0] != "" ? parts[0] : "en", parts.Length > 1 ? parts[parts.Length - 1] : ""); }
        public override string ToString() => string.IsNullOrEmpty(Country) ? Language : Language + "_" + Country;

        public sealed class Category
        {
            public static readonly Category Display = new Category();
            public static readonly Category Format = new Category();
        }
    }
}

namespace Android
{
    public static class Resource
    {
        public static class Attribute
        {
            public const int StatePressed = 16842919;
        }
    }
}

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, DoNotRegister = 16, TransferGlobalRef = 2 }

    public static class ResourceIdManager
    {
        // Real Xamarin copies library resource ids into the app's Resource class; the stand-in
        // has no compiled resources, so the ids stay as generated.
        public static void UpdateIdValues() { }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class PreserveAttribute : System.Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)]
    public sealed class GeneratedEnumAttribute : System.Attribute { }
}

namespace Android.OS
{
    public enum BuildVersionCodes { JellyBeanMr1 = 17, Lollipop = 21, M = 23, N = 24, O = 26, P = 28, Q = 29, R = 30, S = 31, Tiramisu = 33 }

    public static class Build
    {
        /// <summary>
        /// These are fixed values in this stub, whereas a device reports its own model, maker and
        /// version.
        /// </summary>
        public static string Model => "Headless";
        public static string Manufacturer => "ElroVo stand-in";
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
            public static string Release => "13";
        }
    }

    public class Bundle : Java.Lang.Object
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public void PutString(string key, string value) => _values[key] = value;
        public string GetString(string key) => _values.TryGetValue(key, out var v) ? v as string : null;
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    [Flags] public enum ConfigChanges { Locale = 4, Orientation = 128, ScreenSize = 1024, UiMode = 512, ScreenLayout = 256, SmallestScreenSize = 2048 }
}

namespace Android.Content.Res
{
    public class DisplayMetrics : Java.Lang.Object
    {
        // A typical phone screen: 1080×2340 px at 420 dpi.
        public float Density { get; set; } = 2.625f;
        public int DensityDpi { get; set; } = 420;
        public int WidthPixels { get; set; } = 1080;
        public int HeightPixels { get; set; } = 2340;
    }

    public class Configuration : Java.Lang.Object
    {
        public Configuration() { Locale = Java.Util.Locale.Default; }
        public Configuration(Configuration other) { Locale = other?.Locale ?? Java.Util.Locale.Default; }
        public Java.Util.Locale Locale { get; set; }
        public void SetLocale(Java.Util.Locale locale) => Locale = locale;
    }

    public class Resources : Java.Lang.Object
    {
        public Configuration Configuration { get; private set; } = new Configuration();
        public DisplayMetrics DisplayMetrics { get; private set; } = new DisplayMetrics();
        public void UpdateConfiguration(Configuration config, DisplayMetrics metrics) { Configuration = config; if (metrics != null) DisplayMetrics = metrics; }
        // The stand-in ships no compiled resources: every lookup is "not found" (0), as Android
        // answers for an unknown name.
        public int GetIdentifier(string name, string defType, string defPackage) => 0;
    }
}

namespace Android.Content
{
    using Android.Content.Res;

    public class Context : Java.Lang.Object
    {
        static readonly Resources SharedResources = new Resources();
        Resources _resources;
        public virtual Resources Resources => _resources ?? SharedResources;
        // No manifest: the package is named after the running application's assembly.
        public virtual string PackageName => Android.App.Application.Context.GetType().Assembly.GetName().Name.ToLowerInvariant();
        public virtual Context ApplicationContext => Android.App.Application.Context;
        public virtual Context CreateConfigurationContext(Configuration overrideConfiguration)
        {
            var res = new Resources();
            res.UpdateConfiguration(new Configuration(overrideConfiguration), Resources.DisplayMetrics);
            return new Context { _resources = res };
        }
        // App-specific external storage: <data>/external/<type>.
        public virtual Java.IO.File GetExternalFilesDir(string type) => Dir(Path.Combine("external", type ?? "files"));
        public virtual Java.IO.File FilesDir => Dir("files");
        public virtual Java.IO.File CacheDir => Dir("cache");
        static Java.IO.File Dir(string sub) { var p = Path.Combine(HeadlessHost.DataDirectory, sub); Directory.CreateDirectory(p); return new Java.IO.File(p); }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper(Context @base) { BaseContext = @base; }
        protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) { }
        public Context BaseContext { get; private set; }
        protected virtual void AttachBaseContext(Context @base) => BaseContext = @base;
        public override Resources Resources => BaseContext?.Resources ?? base.Resources;
        public override Context CreateConfigurationContext(Configuration c) => BaseContext?.CreateConfigurationContext(c) ?? base.CreateConfigurationContext(c);
    }
}

namespace Android.App
{
    using Android.Content;
    using Android.OS;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly)]
    public sealed class ApplicationAttribute : System.Attribute
    {
        public bool Debuggable { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : System.Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
    }

    public interface IActivityLifecycleCallbacks
    {
        void OnActivityCreated(Activity activity, Bundle savedInstanceState);
        void OnActivityStarted(Activity activity);
        void OnActivityResumed(Activity activity);
        void OnActivityPaused(Activity activity);
        void OnActivityStopped(Activity activity);
        void OnActivitySaveInstanceState(Activity activity, Bundle outState);
        void OnActivityDestroyed(Activity activity);
    }

    public class Application : ContextWrapper
    {
        readonly List<IActivityLifecycleCallbacks> _callbacks = new List<IActivityLifecycleCallbacks>();
        public Application() : base((Context)null) { Context = this; }
        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { Context = this; }
        // The running application (set when it is constructed), as Android's Application.Context.
        public static Context Context { get; private set; } = new Context();
        public virtual void OnCreate() { }
        public virtual void OnConfigurationChanged(Android.Content.Res.Configuration newConfig) { }
        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => _callbacks.Add(callback);
        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => _callbacks.Remove(callback);
        internal void Notify(Action<IActivityLifecycleCallbacks> call) { foreach (var c in _callbacks.ToArray()) call(c); }
    }

    public class Activity : ContextWrapper
    {
        public Activity() : base(Application.Context) { }
        protected Activity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(Application.Context) { }
        public Application Application => Application.Context as Application;
        public bool IsFinishing { get; private set; }
        /// <summary>
        /// If an override skips the base call, the lifecycle callbacks simply never fire and
        /// nothing is reported. Android throws SuperNotCalledException in that case.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState) => Application?.Notify(c => c.OnActivityCreated(this, savedInstanceState));
        protected virtual void OnStart() => Application?.Notify(c => c.OnActivityStarted(this));
        protected virtual void OnResume() => Application?.Notify(c => c.OnActivityResumed(this));
        protected virtual void OnPause() => Application?.Notify(c => c.OnActivityPaused(this));
        protected virtual void OnStop() => Application?.Notify(c => c.OnActivityStopped(this));
        protected virtual void OnDestroy() => Application?.Notify(c => c.OnActivityDestroyed(this));
        public virtual void OnBackPressed() => Finish();
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Android.Content.PM.Permission[] grantResults) { }
        /// <summary>
        /// Only sets the flag and prints a line. On Android, finishing goes on to pause, stop and
        /// destroy the activity.
        /// </summary>
        public void Finish() { IsFinishing = true; TextScreen.Current?.Print("[activity] finished"); }

        // What the Android system does to an activity; the headless host calls these.
        public void PerformCreate(Bundle savedInstanceState)
        {
            AttachBaseContext(Application.Context);
            OnCreate(savedInstanceState);
        }
        public void PerformStart() => OnStart();
        public void PerformResume() => OnResume();
        public void PerformPause() => OnPause();
        public void PerformStop() => OnStop();
        public void PerformDestroy() => OnDestroy();
    }
}

namespace Android.Graphics
{
    public struct Color
    {
        public Color(int r, int g, int b, int a = 255) { R = (byte)r; G = (byte)g; B = (byte)b; A = (byte)a; }
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }
        public int ToArgb() => (A << 24) | (R << 16) | (G << 8) | B;
        public static Color Transparent => new Color(0, 0, 0, 0);
        public static Color Black => new Color(0, 0, 0);
        public static Color White => new Color(255, 255, 255);
        public override string ToString() => $"#{A:X2}{R:X2}{G:X2}{B:X2}";
    }

    public class Shader : Java.Lang.Object
    {
        public enum TileMode { Clamp, Mirror, Repeat }
    }

    public class LinearGradient : Shader
    {
        public LinearGradient(float x0, float y0, float x1, float y1, Color color0, Color color1, TileMode tile)
        { X0 = x0; Y0 = y0; X1 = x1; Y1 = y1; Color0 = color0; Color1 = color1; Tile = tile; }
        public float X0 { get; } public float Y0 { get; } public float X1 { get; } public float Y1 { get; }
        public Color Color0 { get; } public Color Color1 { get; } public TileMode Tile { get; }
    }

    public class Paint : Java.Lang.Object
    {
        public bool Dither { get; set; }
        public Color Color { get; set; }
        public Shader Shader { get; private set; }
        public Shader SetShader(Shader shader) { Shader = shader; return shader; }
    }

    // Records what is drawn (there are no pixels).
    public class Canvas : Java.Lang.Object
    {
        public List<Paint> Painted { get; } = new List<Paint>();
        public void DrawPaint(Paint paint) => Painted.Add(paint);
    }
}

namespace Android.Graphics.Drawables
{
    public enum ShapeType { Rectangle = 0, Oval = 1, Line = 2, Ring = 3 }

    public class Drawable : Java.Lang.Object { }

    public class GradientDrawable : Drawable
    {
        public Color Color { get; private set; }
        public int StrokeWidth { get; private set; }
        public Color StrokeColor { get; private set; }
        public float CornerRadius { get; private set; }
        public ShapeType Shape { get; private set; }
        public void SetColor(Color color) => Color = color;
        public void SetStroke(int width, Color color) { StrokeWidth = width; StrokeColor = color; }
        public void SetCornerRadius(float radius) => CornerRadius = radius;
        public void SetShape(ShapeType shape) => Shape = shape;
    }

    public class StateListDrawable : Drawable
    {
        public List<KeyValuePair<int[], Drawable>> States { get; } = new List<KeyValuePair<int[], Drawable>>();
        public void AddState(int[] stateSet, Drawable drawable) => States.Add(new KeyValuePair<int[], Drawable>(stateSet, drawable));
    }
}

namespace Android.Views
{
    using Android.Content;

    public class View : Java.Lang.Object
    {
        static int _nextId = 1;
        IOnClickListener _listener;
        public View(Context context) { Context = context ?? Android.App.Application.Context; }
        public Context Context { get; }
        public Android.Content.Res.Resources Resources => Context.Resources;
        /// <summary>
        /// Every view gets a fresh number from a shared counter, unlike Android, where a view with
        /// no assigned id has NO_ID (-1).
        /// </summary>
        public int Id { get; set; } = _nextId++;
        public bool HorizontalScrollBarEnabled { get; set; } = true;
        public bool VerticalScrollBarEnabled { get; set; } = true;
        public float Elevation { get; set; }
        public float TranslationZ { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public Android.Graphics.Drawables.Drawable Background { get; private set; }
        public void SetBackground(Android.Graphics.Drawables.Drawable background) => Background = background;
        public bool HasOnClickListeners => _listener != null;
        public void SetOnClickListener(IOnClickListener listener) => _listener = listener;
        public event EventHandler Click
        {
            add { if (_listener is ClickHandlers h) h.Handlers += value; else _listener = new ClickHandlers { Handlers = value }; }
            remove { if (_listener is ClickHandlers h) h.Handlers -= value; }
        }
        public bool PerformClick() { _listener?.OnClick(this); return _listener != null; }
        public virtual T FindViewById<T>(int id) where T : View => Id == id ? this as T : null;
        protected virtual void DispatchDraw(Android.Graphics.Canvas canvas) { }

        public interface IOnClickListener { void OnClick(View v); }
        sealed class ClickHandlers : IOnClickListener
        {
            public EventHandler Handlers;
            public void OnClick(View v) => Handlers?.Invoke(v, EventArgs.Empty);
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> _children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public int ChildCount => _children.Count;
        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;
        /// <summary>
        /// Does not check whether the child already has a parent, which Android rejects with
        /// IllegalStateException.
        /// </summary>
        public void AddView(View child) => _children.Add(child);
        public override T FindViewById<T>(int id)
        {
            var found = base.FindViewById<T>(id);
            for (int i = 0; found == null && i < _children.Count; i++) found = _children[i].FindViewById<T>(id);
            return found;
        }
    }
}

namespace Android.Widget
{
    using Android.Content;
    using Android.Views;

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public string Text { get; set; }
        public Android.Graphics.Color TextColor { get; private set; }
        public void SetTextColor(Android.Graphics.Color color) => TextColor = color;
    }

    public class Button : TextView { public Button(Context context) : base(context) { } }
    public class EditText : TextView { public EditText(Context context) : base(context) { } }
    public class ImageView : View { public ImageView(Context context) : base(context) { } }
    public class SearchView : ViewGroup { public SearchView(Context context) : base(context) { } public string Query { get; set; } }
}

namespace Android.Text
{
    [Flags] public enum InputTypes { ClassText = 1, ClassNumber = 2, ClassPhone = 3, TextVariationPassword = 128 }
}

namespace Android.Text.Method
{
    public interface ITransformationMethod { string GetTransformation(string source, Android.Views.View view); }
}

namespace Android.Webkit
{
    using Android.Content;

    public class WebView : Android.Views.ViewGroup
    {
        public WebView(Context context) : base(context) { }
        public WebViewClient Client { get; private set; }
        public string Url { get; private set; }
        public int ContentHeight { get; set; }
        public void SetWebViewClient(WebViewClient client) => Client = client;
        /// <summary>
        /// Calls OnPageFinished at once and on the same thread, passing the address as given.
        /// Android loads the page in the background and reports later.
        /// </summary>
        public void LoadUrl(string url) { Url = url; Client?.OnPageFinished(this, url); }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url) { }
    }

    // The web views' cookie jar, kept per address.
    public class CookieManager : Java.Lang.Object
    {
        readonly Dictionary<string, List<string>> _cookies = new Dictionary<string, List<string>>();
        public static CookieManager Instance { get; } = new CookieManager();
        /// <summary>
        /// Appends every value under the exact address string, so setting a cookie of the same name
        /// twice keeps both. Android parses the cookie and replaces one with the same name, domain
        /// and path.
        /// </summary>
        public void SetCookie(string url, string value) { if (!_cookies.TryGetValue(url, out var l)) _cookies[url] = l = new List<string>(); l.Add(value); }
        public string GetCookie(string url) => _cookies.TryGetValue(url, out var l) ? string.Join("; ", l) : null;
        public void RemoveAllCookie() { _cookies.Clear(); TextScreen.Current?.Print("[cookies] all removed"); }
    }
}
