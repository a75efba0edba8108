/*
 * Android application object that attaches the current-activity plugin at startup and reapplies
 * the saved culture whenever the device configuration changes.
 */
using System;
using Android.App;
using Android.Runtime;
using ElroVo.Droid.Services;
using Talteto.Shared;
using Plugin.CurrentActivity;

namespace ElroVo.Droid
{
    //You can specify additional application information in this attribute
    [Application(Debuggable = false)]
    public class MainApplication : Application
    {
        public MainApplication(IntPtr handle, JniHandleOwnership transer)
          : base(handle, transer)
        {
        }
        public override void OnCreate()
        {
            base.OnCreate();

            CrossCurrentActivity.Current.Init(this);
        }

        public override void OnConfigurationChanged(Android.Content.Res.Configuration newConfig)
        {
            base.OnConfigurationChanged(newConfig);

            // The context SetLocale returns is not kept, so only the changes it makes to the
            // default locale or, below API 17, to the shared resources last.
            LocaleManager.SetLocale(this, Settings.CurrentCulture);

        }


    }
}
