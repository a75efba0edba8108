/*
 * Builds the claim wizard page in code from a field template selector, a group template and draft
 * actions supplied by the page. The selector and the two overlay menus are stored in the page's
 * resources first. A scrolling area with the heads-up message and one templated view per group
 * sits above a fixed button row. Everything is wrapped in an AppFrame whose title, secondary menu
 * and overlay are bound to the page model.
 */
using ElroVo.Controls;
using ElroVo.Helpers;
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using Talteto.Shared.Styles;
using Xamarin.Forms;

namespace ElroVo.Pages.Restaurant
{
    /// <summary>
    /// The layout both claim wizard pages (create and edit) build in code: the heads-up message,
    /// one step per field group (IsCurrentIndexBehavior shows only the current one), Back / Next /
    /// Review, and the two menus the page models show as overlays ("ImageOverlay", "DraftOverlay").
    /// </summary>
    internal static class ClaimWizardLayout
    {
        /// <summary>
        /// Text and command are set on the headsUpButton instance the page passes in, not on a new
        /// button. The draftActions become the DraftOverlay menu in the order given.
        /// </summary>
        internal static void Build(BasePage page, ClaimFieldTemplateSelector fieldTemplates, DataTemplate groupTemplate, Button headsUpButton, params (string Text, string Command)[] draftActions)
        {
            // Putting these in the page's resources makes them reachable by key from elements
            // below the page.
            page.Resources["ClaimFieldTemplateSelector"] = fieldTemplates;
            page.Resources["ImageOverlay"] = CreateMenu(("claimwizard.popup.takepicture.button", "TakePictureCommand"), ("claimwizard.popup.choosepicture.button", "ChoosePictureCommand"));
            page.Resources["DraftOverlay"] = CreateMenu(draftActions);

            var headsUp = new StackLayout { Padding = new Thickness(24, 8) };
            // Bindings without a source in this method resolve against the page's binding context.
            headsUp.SetBinding(VisualElement.IsVisibleProperty, "IsHeadsUpMessageVisible");
            headsUp.Children.Add(new Label { Text = Translate("claimwizard.form.headsup.label", false) });
            headsUpButton.Text = Translate("generic.alert.ok.button", true);
            headsUpButton.SetBinding(Button.CommandProperty, "DismissHeadsUpMessageCommand");
            headsUp.Children.Add(headsUpButton);

            var steps = new StackLayout();
            // BindableLayout creates one child per group from groupTemplate and rebuilds when
            // ClaimFieldGroups changes.
            steps.SetBinding(BindableLayout.ItemsSourceProperty, "ClaimFieldGroups");
            BindableLayout.SetItemTemplate(steps, groupTemplate);

            var content = new StackLayout { Padding = new Thickness(0, 16) };
            content.Children.Add(headsUp);
            content.Children.Add(steps);

            var buttons = new Grid { Padding = new Thickness(32, 16), ColumnDefinitions = { new ColumnDefinition(), new ColumnDefinition() } };
            buttons.Children.Add(CreateButton("generic.action.back.button", "WizardBackCommand", "IsFirstStep", true), 0, 0);
            // Next and Review sit in the same cell and hide on opposite values of IsLastStep, so
            // exactly one of them shows; Back hides on the first step.
            buttons.Children.Add(CreateButton("generic.action.next.button", "WizardNextCommand", "IsLastStep", true), 1, 0);
            buttons.Children.Add(CreateButton("claimwizard.popup.review.button", "ReviewCommand", "IsLastStep", false), 1, 0);

            // The star row gives the scroll area the remaining height, while the auto row keeps
            // the buttons pinned at the bottom.
            var root = new Grid { RowDefinitions = { new RowDefinition { Height = GridLength.Star }, new RowDefinition { Height = GridLength.Auto } } };
            root.Children.Add(new ScrollView { Content = content }, 0, 0);
            root.Children.Add(buttons, 0, 1);

            var appFrame = new AppFrame
            {
                ShowBackButton = true,
                SecondaryButtonIcon = Icons.icon_nav_more,
                Content = root
            };
            appFrame.SetBinding(AppFrame.TitleProperty, "Title");
            appFrame.SetBinding(AppFrame.ShowSecondaryButtonProperty, "ShowSecondaryOptions");
            // Overlay visibility, template and content are bound separately, so the page model
            // decides both what the overlay shows and when.
            appFrame.SetBinding(AppFrame.ShowOverlayProperty, "IsOverlayVisible");
            appFrame.SetBinding(AppFrame.OverlayControlTemplateProperty, "SelectedOverlayTemplate");
            appFrame.SetBinding(AppFrame.OverlayContentProperty, "SelectedOverlayContent");
            page.Content = appFrame;
        }

        /// <summary>A button hidden while the bound flag equals hiddenWhen.</summary>
        private static Button CreateButton(string textKey, string command, string flag, bool hiddenWhen)
        {
            var button = new Button { Text = Translate(textKey, true) };
            button.SetBinding(Button.CommandProperty, command);
            // The trigger only hides the button. When the flag differs from hiddenWhen, the button
            // returns to visible. Example: ("IsFirstStep", true) hides Back on the first step.
            button.Triggers.Add(new DataTrigger(typeof(Button))
            {
                Binding = new Binding(flag),
                Value = hiddenWhen,
                Setters = { new Setter { Property = VisualElement.IsVisibleProperty, Value = false } }
            });
            return button;
        }

        private static StackLayout CreateMenu(params (string Text, string Command)[] actions)
        {
            var menu = new StackLayout { Padding = new Thickness(24), Spacing = 8 };
            // Each tuple adds one button in order; an empty list gives an empty padded menu.
            foreach (var (text, command) in actions)
            {
                var button = new Button { Text = Translate(text, true) };
                button.SetBinding(Button.CommandProperty, command);
                menu.Children.Add(button);
            }
            return menu;
        }

        /// <summary>
        /// Calls the translation extension directly with no service provider. The as cast yields
        /// null when the provided value is not a string.
        /// </summary>
        private static string Translate(string key, bool upperCase) =>
            new TranslateExtension { Text = key, ConvertToUpperCase = upperCase }.ProvideValue(null) as string;
    }
}
