/*
 * Builds in code the view for one claim group: a centered heading bound to Description above a
 * bindable list of ClaimFields drawn through a template selector. A behavior compares the group's
 * Index with the page's CurrentPosition. Resources are looked up by key in the page first, then
 * the application.
 */
using Talteto.Shared.Behaviors;
using Talteto.Shared.Pages;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    public partial class ClaimWizardCreatePage : BasePage
    {
        private object LoadClaimGroupTemplate()
        {
            var currentGroup = new StackLayout();

            var isCurrentIndexBehavior = new IsCurrentIndexBehavior();
            // With currentGroup as the source, the path reads the group item's own Index, and
            // TwoWay lets the behavior write back to it.
            isCurrentIndexBehavior.SetBinding(IsCurrentIndexBehavior.IndexProperty, new Binding("BindingContext.Index", BindingMode.TwoWay, source: currentGroup));
            // With the page as the source, CurrentPosition comes from the page's binding context.
            isCurrentIndexBehavior.SetBinding(IsCurrentIndexBehavior.CurrentIndexProperty, new Binding("BindingContext.CurrentPosition", source: this));
            currentGroup.Behaviors.Add(isCurrentIndexBehavior);

            var descriptionLabel = new Label
            {
                Margin = new Thickness(20, 0, 20, 16),
                Style = FindStaticResource("headings_h2") as Style,
                HorizontalTextAlignment = TextAlignment.Center
            };
            descriptionLabel.SetBinding(Label.TextProperty, "Description");
            currentGroup.Children.Add(descriptionLabel);

            var claimFields = new StackLayout();
            claimFields.SetBinding(BindableLayout.ItemsSourceProperty, "ClaimFields");
            // If the key is in neither dictionary, null is set here.
            claimFields.SetValue(BindableLayout.ItemTemplateSelectorProperty, FindStaticResource("ClaimFieldTemplateSelector"));
            currentGroup.Children.Add(claimFields);

            return currentGroup;
        }

        private object FindStaticResource(string key)
        {
            // A page-level entry wins over an application-level entry with the same key.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;
            // A null result makes the Style cast above yield null.
            return null;
        }
    }
}
