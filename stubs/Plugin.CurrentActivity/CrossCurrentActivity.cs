// Stands in for Plugin.CurrentActivity: follows the application's activity lifecycle (on the
// Android stand-in) to know the activity in front.
using Android.App;
using Android.OS;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
        Application Application { get; }
        void Init(Application application);
        void Init(Activity activity, Bundle bundle);
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivityImplementation();
    }

    public class CurrentActivityImplementation : ICurrentActivity, IActivityLifecycleCallbacks
    {
        bool _registered;
        /// <summary>
        /// The stub holds the activity as a plain reference and clears it only when that activity
        /// is destroyed, unlike Plugin.CurrentActivity, which keeps it through a WeakReference.
        /// </summary>
        public Activity Activity { get; set; }
        public Application Application { get; private set; }

        public void Init(Application application)
        {
            Application = application;
            if (_registered) return;
            application.RegisterActivityLifecycleCallbacks(this);
            _registered = true;
        }

        public void Init(Activity activity, Bundle bundle)
        {
            Init(activity.Application);
            Activity = activity;
        }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState) => Activity = activity;
        public void OnActivityStarted(Activity activity) => Activity = activity;
        public void OnActivityResumed(Activity activity) => Activity = activity;
        public void OnActivityPaused(Activity activity) { }
        public void OnActivityStopped(Activity activity) { }
        public void OnActivitySaveInstanceState(Activity activity, Bundle outState) { }
        public void OnActivityDestroyed(Activity activity) { if (Activity == activity) Activity = null; }
    }
}
