/*
 * Applies a language to Android contexts. LocaleManager.SetLocale builds a Java locale from the
 * given name. Depending on API level, it either returns a new context whose configuration carries
 * that locale or rewrites the resources of the given context in place. LocaleContextWrapper.Wrap
 * only wraps a context and changes no locale.
 */
using Android.App;
using Android.Content;
using Android.OS;
using System;
using Java.Util;

namespace ElroVo.Droid.Services
{
    public class LocaleContextWrapper : Android.Content.ContextWrapper
    {
        public LocaleContextWrapper(Context @base) : base(@base)
        {


        }

        protected LocaleContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public static ContextWrapper Wrap(Context @base)
        {
            return new LocaleContextWrapper(@base);
        }
    }

    public static class LocaleManager
    {
        public static Context SetLocale(Context c, string language)
        {
            return UpdateResources(c, language);
        }

        static Context UpdateResources(Context context, string language)
        {
            var locale = new Locale(language);


            // On API 24 and above, the process default used for formatting is switched as well.
            if ((int)Build.VERSION.SdkInt >= 24)
            {
                Java.Util.Locale.SetDefault(Locale.Category.Format, locale);
            }

            var resources = context.Resources;
            var configuration = new Android.Content.Res.Configuration(resources.Configuration);
            // From API 17 a copy of the configuration gets the locale and a new context is built
            // from it, leaving the original's resources untouched; older versions update the
            // shared resources directly and return the same context.
            if ((int)Build.VERSION.SdkInt >= 17)
            {
                configuration.SetLocale(locale);
                context = context.CreateConfigurationContext(configuration);

            }

            else
            {


                configuration.Locale = locale;

                resources.UpdateConfiguration(configuration, resources.DisplayMetrics);

            }
            return context;
        }
    }
}
