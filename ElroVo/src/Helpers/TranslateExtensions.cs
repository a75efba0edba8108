namespace ElroVo
{
    /// <summary>
    /// Translates a translation key in code, the same way the pages' TranslateExtension does in XAML.
    /// </summary>
    public static class TranslateExtensions
    {
        public static string Translate(this string key)
        {
            return (Xamarin.Forms.Application.Current as App)?.GetTranslationForKey(key) ?? key;
        }
    }
}
