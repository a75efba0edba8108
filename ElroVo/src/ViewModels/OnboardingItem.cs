/*
 * Content for one onboarding page: image source, title, description and background colour, all
 * held as strings.
 */
namespace ElroVo.ViewModels
{
    public class OnboardingItem
    {
        public string ImageSource { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string BackgroundColor { get; set; }
    }
}
