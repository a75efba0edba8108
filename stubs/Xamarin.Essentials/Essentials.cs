// Stands in for Xamarin.Essentials: the members that Talteto.Shared, ElroVo and ElroVo.Droid
// call. Preferences live in a JSON file in the data folder, MainThread is the host's main loop, and
// every OS request (browser, launcher, dialer, e-mail, settings, permission, file pick) is shown on
// the text screen; a file pick takes a path the user types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Forms.Platform.Android;

namespace Xamarin.Essentials
{
    static class Screen
    {
        public static void Show(string text) => TextScreen.Start().Print(text);
        public static Task<string> Ask(string question) => TextScreen.Start().AskAsync(question);
    }

    public static class Platform
    {
        public static void Init(Application application) { }
        /// <summary>
        /// Init does nothing in this stub, whereas Xamarin.Essentials keeps the activity here for
        /// the features that need the current activity.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle) { }
        /// <summary>
        /// Results are ignored in this stub because its permission requests finish at once; in
        /// Xamarin.Essentials this call completes the pending RequestAsync.
        /// </summary>
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Android.Content.PM.Permission[] grantResults) { }
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException() { }
        public FeatureNotSupportedException(string message) : base(message) { }
    }

    public static class Preferences
    {
        static readonly object Gate = new object();
        // A shared name keeps its preferences in a file of its own, which Clear() leaves alone.
        static string FilePath(string sharedName = null) => Path.Combine(HeadlessHost.DataDirectory, "shared_prefs", (sharedName ?? "preferences") + ".json");

        static JObject Load(string sharedName = null)
        {
            var path = FilePath(sharedName);
            return File.Exists(path) ? JObject.Parse(File.ReadAllText(path)) : new JObject();
        }

        static void Save(JObject all, string sharedName = null)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath(sharedName)));
            File.WriteAllText(FilePath(sharedName), all.ToString(Formatting.Indented));
        }

        static T GetValue<T>(string key, T defaultValue, string sharedName = null)
        {
            lock (Gate) { var v = Load(sharedName)[key]; return v == null || v.Type == JTokenType.Null ? defaultValue : v.ToObject<T>(); }
        }

        static void SetValue<T>(string key, T value, string sharedName = null)
        {
            lock (Gate)
            {
                var all = Load(sharedName);
                // As on Android, setting null removes the key.
                if (value == null) all.Remove(key); else all[key] = JToken.FromObject(value);
                Save(all, sharedName);
            }
        }

        public static bool ContainsKey(string key) { lock (Gate) return Load().ContainsKey(key); }
        public static void Remove(string key) { lock (Gate) { var all = Load(); all.Remove(key); Save(all); } }
        public static void Clear() { lock (Gate) Save(new JObject()); }
        public static string Get(string key, string defaultValue) => GetValue(key, defaultValue);
        public static string Get(string key, string defaultValue, string sharedName) => GetValue(key, defaultValue, sharedName);
        public static bool Get(string key, bool defaultValue) => GetValue(key, defaultValue);
        public static int Get(string key, int defaultValue) => GetValue(key, defaultValue);
        public static long Get(string key, long defaultValue) => GetValue(key, defaultValue);
        public static double Get(string key, double defaultValue) => GetValue(key, defaultValue);
        public static DateTime Get(string key, DateTime defaultValue) => GetValue(key, defaultValue);
        public static void Set(string key, string value) => SetValue(key, value);
        public static void Set(string key, string value, string sharedName) => SetValue(key, value, sharedName);
        public static void Set(string key, bool value) => SetValue(key, value);
        public static void Set(string key, int value) => SetValue(key, value);
        public static void Set(string key, long value) => SetValue(key, value);
        public static void Set(string key, double value) => SetValue(key, value);
        public static void Set(string key, DateTime value) => SetValue(key, value);
    }

    public static class MainThread
    {
        static MainLoop Loop => MainLoop.Current ?? MainLoop.Start();
        public static bool IsMainThread => MainLoop.Current?.IsLoopThread == true;

        public static void BeginInvokeOnMainThread(Action action)
        {
            if (IsMainThread) action(); else Loop.Post(action);
        }

        public static Task InvokeOnMainThreadAsync(Action action) => InvokeOnMainThreadAsync(() => { action(); return true; });

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<T> func)
        {
            if (IsMainThread) { try { return Task.FromResult(func()); } catch (Exception ex) { return Task.FromException<T>(ex); } }
            var tcs = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Loop.Post(() => { try { tcs.SetResult(func()); } catch (Exception ex) { tcs.SetException(ex); } });
            return tcs.Task;
        }

        public static Task InvokeOnMainThreadAsync(Func<Task> funcTask) => InvokeOnMainThreadAsync(async () => { await funcTask(); return true; });

        public static Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask)
        {
            if (IsMainThread) return funcTask();
            var tcs = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Loop.Post(async () => { try { tcs.SetResult(await funcTask()); } catch (Exception ex) { tcs.SetException(ex); } });
            return tcs.Task;
        }
    }

    public static class AppInfo
    {
        // The Forms application's assembly stands for the app package.
        static System.Reflection.Assembly App => Xamarin.Forms.Application.Current?.GetType().Assembly ?? System.Reflection.Assembly.GetEntryAssembly();
        public static string Name => App?.GetName().Name;
        public static string PackageName => Android.App.Application.Context.PackageName;
        // The app's version: ELROVO_VERSION if set, else the entry assembly's version.
        public static Version Version => Version.TryParse(Environment.GetEnvironmentVariable("ELROVO_VERSION"), out var v) ? v : App?.GetName().Version ?? new Version(1, 0, 0, 0);
        public static string VersionString => Version.ToString(3);
        public static string BuildString => Version.Revision >= 0 ? Version.Revision.ToString() : "0";
        public static void ShowSettingsUI() => Screen.Show($"[settings] the settings of {PackageName} are shown");
    }

    public static class VersionTracking
    {
        /// <summary>
        /// The history sits under a key of the default preferences, so Preferences.Clear() wipes it
        /// in this stub; Xamarin.Essentials keeps version tracking under a shared name of its own.
        /// </summary>
        const string Key = "VersionTracking.Versions";
        static List<string> _versions;

        public static void Track()
        {
            if (_versions != null) return;
            _versions = (Preferences.Get(Key, "") ?? "").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            IsFirstLaunchEver = _versions.Count == 0;
            IsFirstLaunchForCurrentVersion = !_versions.Contains(AppInfo.VersionString);
            PreviousVersion = _versions.LastOrDefault(v => v != AppInfo.VersionString);
            if (IsFirstLaunchForCurrentVersion) { _versions.Add(AppInfo.VersionString); Preferences.Set(Key, string.Join("|", _versions)); }
        }

        public static bool IsFirstLaunchEver { get; private set; }
        public static bool IsFirstLaunchForCurrentVersion { get; private set; }
        public static string CurrentVersion => AppInfo.VersionString;
        public static string PreviousVersion { get; private set; }
        public static IEnumerable<string> VersionHistory => _versions ?? Enumerable.Empty<string>();
    }

    public enum NetworkAccess { Unknown = 0, None = 1, Local = 2, ConstrainedInternet = 3, Internet = 4 }
    public enum ConnectionProfile { Unknown = 0, Bluetooth = 1, Cellular = 2, Ethernet = 3, WiFi = 4 }

    public class ConnectivityChangedEventArgs : EventArgs
    {
        public ConnectivityChangedEventArgs(NetworkAccess access, IEnumerable<ConnectionProfile> profiles) { NetworkAccess = access; ConnectionProfiles = profiles; }
        public NetworkAccess NetworkAccess { get; }
        public IEnumerable<ConnectionProfile> ConnectionProfiles { get; }
    }

    public static class Connectivity
    {
        static NetworkAccess _access = NetworkAccess.Internet;
        public static NetworkAccess NetworkAccess => _access;
        /// <summary>
        /// Always Wi-Fi, even after SetNetworkAccess(None); Xamarin.Essentials reads the device's
        /// active networks.
        /// </summary>
        public static IEnumerable<ConnectionProfile> ConnectionProfiles => new[] { ConnectionProfile.WiFi };
        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        // The host's network switch (a test or the console can take the device offline).
        public static void SetNetworkAccess(NetworkAccess access)
        {
            if (_access == access) return;
            _access = access;
            Screen.Show("[network] " + access);
            ConnectivityChanged?.Invoke(null, new ConnectivityChangedEventArgs(access, ConnectionProfiles));
        }
    }

    public enum PermissionStatus { Unknown = 0, Denied = 1, Disabled = 2, Granted = 3, Restricted = 4 }

    public static class Permissions
    {
        public abstract class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();
            public abstract Task<PermissionStatus> RequestAsync();
        }

        // The user of the stand-in device grants what is asked; a request is shown on the screen.
        public class BasePlatformPermission : BasePermission
        {
            /// <summary>
            /// CheckStatusAsync is always Granted here, whereas Xamarin.Essentials asks Android for
            /// the permission's current state.
            /// </summary>
            public override Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(PermissionStatus.Granted);
            public override Task<PermissionStatus> RequestAsync()
            {
                Screen.Show($"[permission] {GetType().Name}: granted");
                return Task.FromResult(PermissionStatus.Granted);
            }
        }

        public class Camera : BasePlatformPermission { }
        public class StorageRead : BasePlatformPermission { }
        public class StorageWrite : BasePlatformPermission { }

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().CheckStatusAsync();
        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() => new TPermission().RequestAsync();
    }

    public static class FileSystem
    {
        static string Dir(string sub) { var d = Path.Combine(HeadlessHost.DataDirectory, sub); Directory.CreateDirectory(d); return d; }
        public static string AppDataDirectory => Dir("files");
        public static string CacheDirectory => Dir("cache");
    }

    public class FileBase
    {
        public FileBase(string fullPath) { FullPath = fullPath; FileName = Path.GetFileName(fullPath); }
        public string FullPath { get; }
        public string FileName { get; set; }
        public string ContentType { get; set; }
        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public class FileResult : FileBase { public FileResult(string fullPath) : base(fullPath) { } }

    public class FilePickerFileType
    {
        public FilePickerFileType(IDictionary<DevicePlatform, IEnumerable<string>> fileTypes) { FileTypes = fileTypes; }
        public IDictionary<DevicePlatform, IEnumerable<string>> FileTypes { get; }
    }

    public class PickOptions
    {
        public static PickOptions Default => new PickOptions();
        public string PickerTitle { get; set; }
        public FilePickerFileType FileTypes { get; set; }
    }

    public static class FilePicker
    {
        // The user types the path of the file to pick; an empty answer cancels (null).
        public static async Task<FileResult> PickAsync(PickOptions options = null)
        {
            while (true)
            {
                var path = (await Screen.Ask($"{options?.PickerTitle ?? "Pick a file"}: type its path (empty cancels)"))?.Trim();
                if (string.IsNullOrEmpty(path)) return null;
                if (File.Exists(path)) return new FileResult(Path.GetFullPath(path));
                Screen.Show($"[file picker] no such file: {path}");
            }
        }
    }

    public class EmailAttachment : FileBase
    {
        public EmailAttachment(string fullPath) : base(fullPath) { }
    }

    public enum EmailBodyFormat { PlainText, Html }

    public class EmailMessage
    {
        public string Subject { get; set; }
        public string Body { get; set; }
        public EmailBodyFormat BodyFormat { get; set; }
        public List<string> To { get; set; } = new List<string>();
        public List<string> Cc { get; set; } = new List<string>();
        public List<string> Bcc { get; set; } = new List<string>();
        public List<EmailAttachment> Attachments { get; set; } = new List<EmailAttachment>();
    }

    public static class Email
    {
        public static Task ComposeAsync(EmailMessage message)
        {
            var lines = new List<string> { "[email] compose", "  to: " + string.Join(", ", message?.To ?? new List<string>()), "  subject: " + message?.Subject };
            if (!string.IsNullOrEmpty(message?.Body)) lines.Add("  body: " + message.Body);
            foreach (var a in message?.Attachments ?? new List<EmailAttachment>()) lines.Add("  attachment: " + a.FullPath);
            Screen.Show(string.Join(Environment.NewLine, lines));
            return Task.CompletedTask;
        }
    }

    public enum BrowserLaunchMode { SystemPreferred = 0, External = 1 }

    public static class Browser
    {
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri), BrowserLaunchMode.SystemPreferred);
        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode) => OpenAsync(new Uri(uri), launchMode);
        public static Task OpenAsync(Uri uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        public static Task<bool> OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            Screen.Show("[browser] " + uri);
            return Task.FromResult(true);
        }
    }

    public static class Launcher
    {
        // The stand-in device opens absolute addresses (a browser, a mail or phone app for each scheme).
        public static Task<bool> CanOpenAsync(string uri) => CanOpenAsync(new Uri(uri));
        public static Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(uri != null && uri.IsAbsoluteUri);
        public static Task OpenAsync(string uri) => OpenAsync(new Uri(uri));
        public static Task OpenAsync(Uri uri)
        {
            Screen.Show("[launch] " + uri);
            return Task.CompletedTask;
        }
    }

    public static class PhoneDialer
    {
        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number)) throw new ArgumentNullException(nameof(number));
            Screen.Show("[dial] " + number);
        }
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string _name;
        DevicePlatform(string name) { _name = name; }
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");
        public static DevicePlatform Unknown { get; } = new DevicePlatform("Unknown");
        public static DevicePlatform Create(string name) => new DevicePlatform(name);
        public bool Equals(DevicePlatform other) => _name == other._name;
        public override bool Equals(object obj) => obj is DevicePlatform p && Equals(p);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? "";
        public static bool operator ==(DevicePlatform a, DevicePlatform b) => a.Equals(b);
        public static bool operator !=(DevicePlatform a, DevicePlatform b) => !a.Equals(b);
    }

    public readonly struct DeviceIdiom : IEquatable<DeviceIdiom>
    {
        readonly string _name;
        DeviceIdiom(string name) { _name = name; }
        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");
        public static DeviceIdiom Tablet { get; } = new DeviceIdiom("Tablet");
        public static DeviceIdiom Unknown { get; } = new DeviceIdiom("Unknown");
        public bool Equals(DeviceIdiom other) => _name == other._name;
        public override bool Equals(object obj) => obj is DeviceIdiom p && Equals(p);
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
        public override string ToString() => _name ?? "";
        public static bool operator ==(DeviceIdiom a, DeviceIdiom b) => a.Equals(b);
        public static bool operator !=(DeviceIdiom a, DeviceIdiom b) => !a.Equals(b);
    }

    public enum DeviceType { Unknown = 0, Physical = 1, Virtual = 2 }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform => DevicePlatform.Android;
        public static string Model => Build.Model;
        public static string Manufacturer => Build.Manufacturer;
        public static string Name => Environment.MachineName;
        public static string VersionString => Build.VERSION.Release;
        public static Version Version => new Version(Build.VERSION.Release + ".0");
        /// <summary>
        /// Idiom is always Phone and DeviceType always Virtual in this stub; Xamarin.Essentials
        /// works both out from the device.
        /// </summary>
        public static DeviceIdiom Idiom => DeviceIdiom.Phone;
        public static DeviceType DeviceType => DeviceType.Virtual;
    }

    public enum DisplayOrientation { Unknown = 0, Portrait = 1, Landscape = 2 }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density, DisplayOrientation orientation)
        { Width = width; Height = height; Density = density; Orientation = orientation; }
        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
        public DisplayOrientation Orientation { get; }
    }

    public static class DeviceDisplay
    {
        // The Android context's display metrics, in pixels.
        public static DisplayInfo MainDisplayInfo
        {
            get
            {
                var m = Android.App.Application.Context.Resources.DisplayMetrics;
                return new DisplayInfo(m.WidthPixels, m.HeightPixels, m.Density, m.HeightPixels >= m.WidthPixels ? DisplayOrientation.Portrait : DisplayOrientation.Landscape);
            }
        }
    }
}
