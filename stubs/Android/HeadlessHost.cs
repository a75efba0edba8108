// Stands in for the Android system that starts an app (zygote, ActivityThread): starts the main
// loop and the text screen, creates the Application and the launcher Activity and drives their
// lifecycle, and lets a console program or a test feed typed lines and read the screen.
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;

namespace Xamarin.Forms.Platform.Android
{
    public static class HeadlessHost
    {
        /// <summary>The app's data folder: $ELROVO_DATA, else &lt;temp&gt;/elrovo-data.</summary>
        public static string DataDirectory
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("ELROVO_DATA");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Path.GetTempPath(), "elrovo-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static MainLoop Loop => MainLoop.Current;
        public static TextScreen Screen => TextScreen.Current;
        public static global::Android.App.Application Application { get; private set; }
        public static Activity Activity { get; private set; }

        /// <summary>Starts the main loop and the screen and installs the Forms platform services.</summary>
        public static void Start(TextWriter output = null)
        {
            HeadlessPlatform.Install(Assembly.GetCallingAssembly());
            if (output != null) Screen.Out = output;
        }

        /// <summary>
        /// Starts the app as Android would: the Application (its OnCreate), then the launcher
        /// activity (OnCreate, OnStart, OnResume), all on the main loop; then waits for it to settle.
        /// </summary>
        public static TActivity Launch<TApplication, TActivity>() where TApplication : global::Android.App.Application where TActivity : Activity, new()
        {
            Start();
            var activity = Loop.Invoke(() =>
            {
                var ctor = typeof(TApplication).GetConstructor(new[] { typeof(IntPtr), typeof(JniHandleOwnership) });
                Application = ctor != null ? (TApplication)ctor.Invoke(new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }) : Activator.CreateInstance<TApplication>();
                Application.OnCreate();
                var a = new TActivity();
                Activity = a;
                a.PerformCreate(null);
                a.PerformStart();
                a.PerformResume();
                return a;
            });
            Settle();
            return activity;
        }

        /// <summary>Runs the action on the main loop, then waits for the screen to settle.</summary>
        public static void Run(Action action) { Loop.Invoke(() => { action(); return 0; }); Settle(); }
        public static T Run<T>(Func<T> func) { var r = Loop.Invoke(func); Settle(); return r; }
        /// <summary>Starts the async work on the main loop and waits for it to complete and settle.</summary>
        public static void RunAndWait(Func<Task> func, TimeSpan? timeout = null) => Loop.RunUntil(Loop.Invoke(func), timeout);
        public static T RunAndWait<T>(Func<Task<T>> func, TimeSpan? timeout = null) { var t = Loop.Invoke(func); Loop.RunUntil(t, timeout); return t.Result; }

        /// <summary>Acts on one typed line (tap/type/back/answer/show/quit) and returns the settled screen.</summary>
        public static string Execute(string line)
        {
            Loop.Invoke(() => { Screen.Execute(line); return 0; });
            Settle();
            return Screen.Text;
        }

        /// <summary>Waits until the main loop has been quiet for a while and the screen repainted.</summary>
        public static bool Settle(TimeSpan? quiet = null, TimeSpan? timeout = null) => Loop.Settle(quiet, timeout);

        /// <summary>Polls the condition on the main loop until it holds (work on other threads, e.g. HTTP, may take time).</summary>
        public static bool WaitFor(Func<bool> condition, TimeSpan? timeout = null)
        {
            var until = DateTime.UtcNow + (timeout ?? TimeSpan.FromSeconds(10));
            while (DateTime.UtcNow < until)
            {
                if (Loop.Invoke(condition)) { Settle(); return true; }
                System.Threading.Thread.Sleep(20);
            }
            return false;
        }

        public static bool WaitForText(string text, TimeSpan? timeout = null) => WaitFor(() => Screen.Text.Contains(text), timeout);

        /// <summary>Reads lines (stdin in a program) and acts on each until `quit` or the end of input.</summary>
        public static void RunConsole(TextReader input)
        {
            string line;
            while (!Screen.QuitRequested && (line = input.ReadLine()) != null) Execute(line);
        }
    }
}
