/*
 * Builds one view per claim group: a heading bound to Description, a list of ClaimFields drawn by
 * a resource-supplied selector, and a behavior given both the group's Index and the page's
 * CurrentPosition.
 */
using System;
using Talteto.Shared.Behaviors;
using Talteto.Shared.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Pages.Restaurant
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ClaimWizardEditPage : BasePage
    {
        private DataTemplate CreateClaimGroupTemplate()
        {
            // The factory runs for each item the template is applied to, so every group gets its
            // own layout, behavior and bindings.
            return new DataTemplate(() =>
            {
                var currentGroup = new StackLayout { StyleId = "currentGroup" };

                var isCurrentIndexBehavior = new IsCurrentIndexBehavior();
                // The path goes through currentGroup's BindingContext, which is the group item;
                // TwoWay lets the behavior write Index back to it.
                isCurrentIndexBehavior.SetBinding(IsCurrentIndexBehavior.IndexProperty,
                    new Binding("BindingContext.Index", BindingMode.TwoWay, source: currentGroup));
                // The source is the page, captured by the lambda, so this reads the page's view
                // model rather than the group.
                isCurrentIndexBehavior.SetBinding(IsCurrentIndexBehavior.CurrentIndexProperty,
                    new Binding("BindingContext.CurrentPosition", source: this));
                currentGroup.Behaviors.Add(isCurrentIndexBehavior);

                var descriptionLabel = new Label
                {
                    Margin = new Thickness(20, 0, 20, 16),
                    HorizontalTextAlignment = TextAlignment.Center
                };
                descriptionLabel.SetDynamicResource(VisualElement.StyleProperty, "headings_h2");
                descriptionLabel.SetBinding(Label.TextProperty, new Binding("Description"));
                currentGroup.Children.Add(descriptionLabel);

                var fieldsLayout = new StackLayout();
                fieldsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("ClaimFields"));
                // The selector is looked up by resource key and follows any later change to that
                // resource.
                fieldsLayout.SetDynamicResource(BindableLayout.ItemTemplateSelectorProperty, "ClaimFieldTemplateSelector");
                currentGroup.Children.Add(fieldsLayout);

                return currentGroup;
            });
        }
    }
}
