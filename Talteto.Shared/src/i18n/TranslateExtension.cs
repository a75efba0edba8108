/*
 * XAML markup extension that looks up a translation for its Text, lowercased as the key, in the
 * current context's culture, falling back to Text itself when no translation is found, and
 * optionally changing the case of the result. Services are resolved from the container once per
 * instance, in the constructor.
 */
#region

using System;
using Talteto.Shared.Services.Interfaces;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

#endregion

namespace Talteto.Shared.i18n
{
    [ContentProperty(nameof(Text))]
    public class TranslateExtension : IMarkupExtension
    {
        private readonly System.Globalization.CultureInfo ci;
        private readonly ITranslationService _translationService;

        public TranslateExtension()
        {

            IContextService contextService = FreshTinyIoC.FreshTinyIoCContainer.Current.Resolve<IContextService>();

            // Culture is only set on iOS and Android; elsewhere ci stays null and lookups use an
            // empty culture name.
            if (Device.RuntimePlatform == Device.iOS ||
                Device.RuntimePlatform == Device.Android)
            {
                ci = DependencyService.Get<ILocalizationService>().GetCurrentCultureInfo(contextService.GetCurrentContext()?.ContextData?.Locale ?? string.Empty);
            }

            _translationService = FreshTinyIoC.FreshTinyIoCContainer.Current.Resolve<ITranslationService>();
        }

        public string Text { get; set; }
        public bool ConvertToUpperCase { get; set; }
        public bool ConvertToLowerCase { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Text == null)
                return string.Empty;

            string translation = _translationService.GetTranslationForKey(Text.ToLowerInvariant(), ci?.Name ?? string.Empty);

            if (translation == null || string.IsNullOrEmpty(translation))
            {
                translation = Text;
            }

            // Upper case wins when both case flags are set.
            if (ConvertToUpperCase)
                return translation.ToUpperInvariant();

            return ConvertToLowerCase
                       ? translation.ToLowerInvariant()
                       : translation;
        }
    }
}
