// Stands in for the Android main thread (Looper) and for Xamarin.Forms.Platform.Android's
// platform services: one loop thread runs all UI work; Device.PlatformServices and the system
// resources provider are installed by Forms.Init.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The main thread: a dedicated thread running posted work in order, installed as its
    /// SynchronizationContext so awaits come back to it. <see cref="Idle"/> runs on it when the
    /// queue has drained after some work (the text screen repaints then).
    /// </summary>
    public sealed class MainLoop : SynchronizationContext
    {
        static readonly object StartGate = new object();
        readonly Queue<(SendOrPostCallback cb, object state, bool background)> _queue = new Queue<(SendOrPostCallback, object, bool)>();
        readonly Stopwatch _clock = Stopwatch.StartNew();
        long _lastWorkMs, _lastAnswerMs;
        // HTTP requests in flight; after the last answer the app may still be reading it on another
        // thread, or asking its next request from there, for a while.
        int _requests;
        const int AnswerQuietMs = 500;
        bool _dirty, _running;

        public static MainLoop Current { get; private set; }
        public Thread Thread { get; private set; }
        public bool IsLoopThread => Thread.CurrentThread == Thread;
        /// <summary>Runs on the loop when it has been quiet for <see cref="IdleDelay"/> after work and no HTTP answer is awaited.</summary>
        public event Action Idle;
        public TimeSpan IdleDelay { get; set; } = TimeSpan.FromMilliseconds(20);
        /// <summary>Exceptions that escaped posted work (an Android app would have crashed).</summary>
        public List<Exception> Crashes { get; } = new List<Exception>();

        MainLoop() { }

        /// <summary>Starts the loop thread once; later calls return the running loop.</summary>
        public static MainLoop Start()
        {
            lock (StartGate)
            {
                if (Current != null) return Current;
                var loop = new MainLoop();
                var ready = new ManualResetEventSlim();
                loop.Thread = new Thread(() => { SetSynchronizationContext(loop); ready.Set(); loop.RunForever(); }) { IsBackground = true, Name = "main" };
                loop.Thread.Start();
                ready.Wait();
                DiagnosticListener.AllListeners.Subscribe(new HttpWatch(loop));
                return Current = loop;
            }
        }

        public override SynchronizationContext CreateCopy() => this;
        public override void Post(SendOrPostCallback d, object state) => Enqueue(d, state, false);
        public override void Send(SendOrPostCallback d, object state) => Invoke(() => { d(state); return 0; });
        public void Post(Action action) => Enqueue(_ => action(), null, false);
        /// <summary>Posts work that does not count as activity (animation frames).</summary>
        public void PostBackground(Action action) => Enqueue(_ => action(), null, true);

        void Enqueue(SendOrPostCallback d, object state, bool background)
        {
            lock (_queue) { _queue.Enqueue((d, state, background)); Monitor.PulseAll(_queue); }
        }

        void RunForever() { while (true) RunOne(TimeSpan.FromMilliseconds(10)); }

        // Runs one queued item, or waits for one; raises Idle after a quiet spell following work.
        bool RunOne(TimeSpan wait)
        {
            (SendOrPostCallback cb, object state, bool background) item;
            lock (_queue)
            {
                if (_queue.Count == 0)
                {
                    if (_dirty && _clock.ElapsedMilliseconds - _lastWorkMs >= IdleDelay.TotalMilliseconds && HttpQuiet)
                        item = (_ => { _dirty = false; Idle?.Invoke(); }, null, true);
                    else { Monitor.Wait(_queue, wait); return false; }
                }
                else item = _queue.Dequeue();
                _running = true;
            }
            try { item.cb(item.state); }
            catch (Exception ex) { Crashes.Add(ex); TextScreen.Current?.Print("[crash] " + ex); }
            finally
            {
                lock (_queue)
                {
                    _running = false;
                    if (!item.background) { _dirty = true; _lastWorkMs = _clock.ElapsedMilliseconds; }
                }
            }
            return true;
        }

        /// <summary>On the loop: runs queued work until the queue is empty.</summary>
        public void Drain()
        {
            if (!IsLoopThread) { Settle(); return; }
            while (true) { lock (_queue) if (_queue.Count == 0) return; RunOne(TimeSpan.Zero); }
        }

        /// <summary>Runs the loop until the task completes (nested on the loop thread, waiting elsewhere).</summary>
        public void RunUntil(Task task, TimeSpan? timeout = null)
        {
            var limit = _clock.Elapsed + (timeout ?? TimeSpan.FromSeconds(30));
            if (IsLoopThread)
                while (!task.IsCompleted) { if (_clock.Elapsed > limit) throw new TimeoutException("The task did not complete on the main loop."); RunOne(TimeSpan.FromMilliseconds(5)); }
            else if (!task.Wait(timeout ?? TimeSpan.FromSeconds(30))) throw new TimeoutException("The task did not complete.");
            task.GetAwaiter().GetResult();
            if (!IsLoopThread) Settle();
        }

        /// <summary>Runs the function on the loop and returns its result (inline when already on it).</summary>
        public T Invoke<T>(Func<T> func)
        {
            if (IsLoopThread) return func();
            T result = default; Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                Post(() => { try { result = func(); } catch (Exception ex) { error = ex; } finally { done.Set(); } });
                done.Wait();
            }
            if (error != null) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            return result;
        }

        /// <summary>
        /// From another thread: waits until the process's HTTP requests have answered and the loop
        /// has then had no work for <paramref name="quiet"/> and has repainted. Returns false if it
        /// never got quiet within the timeout.
        /// </summary>
        public bool Settle(TimeSpan? quiet = null, TimeSpan? timeout = null)
        {
            if (IsLoopThread) { Drain(); return true; }
            var q = (quiet ?? TimeSpan.FromMilliseconds(100)).TotalMilliseconds;
            var limit = _clock.ElapsedMilliseconds + (timeout ?? TimeSpan.FromSeconds(10)).TotalMilliseconds;
            while (_clock.ElapsedMilliseconds < limit)
            {
                lock (_queue)
                    if (!_running && !_dirty && _queue.All(i => i.background) && _clock.ElapsedMilliseconds - _lastWorkMs >= q && HttpQuiet
                        && (!LoopTicker.Animating || _clock.ElapsedMilliseconds - _lastWorkMs >= AnimationMs)) return true;
                Thread.Sleep(5);
            }
            return false;
        }

        /// <summary>How long at most a line waits for running animations to end.</summary>
        const int AnimationMs = 3000;

        bool HttpQuiet => _requests == 0 && _clock.ElapsedMilliseconds - _lastAnswerMs >= AnswerQuietMs;

        /// <summary>Counts the requests of every HttpClient in the process from HttpClient's diagnostic events.</summary>
        sealed class HttpWatch : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            readonly MainLoop _loop;
            public HttpWatch(MainLoop loop) { _loop = loop; }

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                    listener.Subscribe(this, name => name == "System.Net.Http.Request" || name == "System.Net.Http.Response");
            }

            public void OnNext(KeyValuePair<string, object> e)
            {
                lock (_loop._queue)
                {
                    if (e.Key == "System.Net.Http.Request") _loop._requests++;
                    else { _loop._requests--; _loop._lastAnswerMs = _loop._clock.ElapsedMilliseconds; }
                }
            }

            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }
    }

    sealed class LoopTicker : Ticker
    {
        static readonly FieldInfo Animations = typeof(AnimationExtensions).GetField("s_animations", BindingFlags.NonPublic | BindingFlags.Static);
        static readonly FieldInfo Repeat = typeof(AnimationExtensions).GetNestedType("Info", BindingFlags.NonPublic)?.GetField("Repeat");
        Timer _timer;

        /// <summary>True while an animation that ends runs (a repeating one never does): a line waits for it as eyes would.</summary>
        public static bool Animating { get; private set; }

        protected override void EnableTimer() => _timer = new Timer(_ => MainLoop.Current.PostBackground(Frame), null, 0, 16);

        // An animation that ended counts as work: what its awaiter does next gets a quiet spell too.
        void Frame()
        {
            var was = Animating;
            SendSignals();
            Animating = Ending();
            if (was && !Animating) MainLoop.Current.Post(() => { });
        }
        protected override void DisableTimer() { _timer?.Dispose(); _timer = null; Animating = false; }

        static bool Ending() => Animations?.GetValue(null) is IDictionary running
            && running.Values.Cast<object>().Any(info => Repeat?.GetValue(info) == null);
    }

    sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Device.PlatformServices for the headless host (sizes as Xamarin.Forms on Android).</summary>
    /// <summary>The app's isolated storage (UriImageSource's image cache): a folder under the data directory.</summary>
    sealed class FolderStorage : IIsolatedStorageFile
    {
        readonly string _root;
        public FolderStorage(string root) { _root = root; Directory.CreateDirectory(root); }
        string Full(string path) => Path.Combine(_root, path);
        public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(Full(path), mode, access));
        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(Full(path), mode, access, share));
    }

    public sealed class HeadlessPlatform : IPlatformServices
    {
        static readonly HttpClient Http = new HttpClient();
        static readonly object Installed = new object();
        static HeadlessPlatform _platform;
        readonly List<Assembly> _assemblies = new List<Assembly>();

        public static void Install(params Assembly[] appAssemblies)
        {
            MainLoop.Start();
            lock (Installed)
            {
                if (_platform == null) Device.PlatformServices = _platform = new HeadlessPlatform();
                foreach (var a in appAssemblies.Concat(new[] { Assembly.GetEntryAssembly() })) _platform.Add(a, 2);
            }
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            TextScreen.Start();
        }

        // The app assemblies and what they reference (two levels), skipping the framework.
        void Add(Assembly a, int depth)
        {
            if (a == null || _assemblies.Contains(a) || IsFramework(a.GetName())) return;
            _assemblies.Add(a);
            if (depth == 0) return;
            foreach (var r in a.GetReferencedAssemblies().Where(n => !IsFramework(n)))
                try { Add(Assembly.Load(r), depth - 1); } catch (Exception) { }
        }
        static bool IsFramework(AssemblyName n) => n.Name.StartsWith("System") || n.Name.StartsWith("Microsoft.") || n.Name == "netstandard" || n.Name == "mscorlib" || n.Name.StartsWith("xunit");

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Union(_assemblies).ToArray();
        public bool IsInvokeRequired => !MainLoop.Current.IsLoopThread;
        public void BeginInvokeOnMainThread(Action action) => MainLoop.Current.Post(action);
        public Ticker CreateTicker() => new LoopTicker();
        public string RuntimePlatform => Device.Android;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public void OpenUriAction(Uri uri) => TextScreen.Current.Print("[open] " + uri);
        public void QuitApplication() => TextScreen.Current.Print("[quit] the application asked to close");
        public Color GetNamedColor(string name) => Color.Default;
        public string GetHash(string input) => GetMD5Hash(input);
        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create()) return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => Http.GetStreamAsync(uri);
        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStorage(Path.Combine(HeadlessHost.DataDirectory, "isolated"));
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException("No native views in the headless host.");

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => MainLoop.Current.Post(() =>
            {
                if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan); else timer.Dispose();
            }), null, interval, Timeout.InfiniteTimeSpan);
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Caption: return 12;
                case NamedSize.Header: return 96;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Title: return 24;
                default: return 14;
            }
        }
    }
}
