/*
 * Describes one culture for a language picker, deriving its display label and country code.
 */
using Xamarin.Forms;

namespace ElroVo.ViewModels
{
    public class CultureInfoViewModel
    {
        public string TwoLetterCode { get; set; }

        public string Name { get; set; }

        public string NativeName { get; set; }

        public string EnglishName { get; set; }

        public string DisplayName
        {
            get
            {
                // Uses EnglishName when NativeName is blank; otherwise it capitalizes NativeName's
                // first letter. The device default gets a translated label in brackets in front.
                var name = string.IsNullOrWhiteSpace(NativeName) ? EnglishName : NativeName.Substring(0, 1).ToUpper() + NativeName.Substring(1);
                return IsDeviceDefault
                    ? $"[{(Application.Current as App).GetTranslationForKey("picklanguage.language.defaultdevicelanguage.label")}] {name}"
                    : name;
            }

        }

        public string CountryCode
        {
            get
            {
                // For "fr-BE" this returns "be"; a null name or a name without a hyphen gives an
                // empty string.
                if (Name == null || !Name.Contains("-"))
                {
                    return string.Empty;
                }

                return Name.Split('-')[1].ToLowerInvariant();
            }
        }

        public bool IsDeviceDefault { get; set; }
    }
}
