/*
 * Builds a two-button unit chooser under the field's bound Description. Any change to the bound
 * keys, the flag or the selection re-renders the button texts and the SU button's visibility. A
 * click goes through Pick, which changes SelectedValue, and that property's change handler moves
 * the bracket marking.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace ElroVo.Controls.Cells.Claims
{
    /// <summary>
    /// Picks the unit of a product claim: the product's SU unit (shown unless ShowSuUomKey is
    /// false) or its individual unit. A pick sets SelectedValue, writes it to the bound field's
    /// Value and reports the unit through UomValueChangedCommand.
    /// </summary>
    public class UomClaimFieldViewCell : BaseClaimFieldViewCell
    {
        public static readonly BindableProperty UomValueChangedCommandProperty =
            BindableProperty.Create(nameof(UomValueChangedCommand), typeof(ICommand), typeof(UomClaimFieldViewCell));

        /// <summary>
        /// Changing SelectedValue runs Refresh, so both a click and an outside binding update the
        /// bracket marking.
        /// </summary>
        public static readonly BindableProperty SelectedValueProperty =
            BindableProperty.Create(nameof(SelectedValue), typeof(object), typeof(UomClaimFieldViewCell), propertyChanged: (b, o, n) => ((UomClaimFieldViewCell)b).Refresh());

        /// <summary>
        /// Defaults to true, so the SU button is visible until a binding sets the flag to false.
        /// </summary>
        public static readonly BindableProperty ShowSuUomKeyProperty =
            BindableProperty.Create(nameof(ShowSuUomKey), typeof(bool), typeof(UomClaimFieldViewCell), true, propertyChanged: (b, o, n) => ((UomClaimFieldViewCell)b).Refresh());

        public static readonly BindableProperty SuUomKeyProperty =
            BindableProperty.Create(nameof(SuUomKey), typeof(string), typeof(UomClaimFieldViewCell), propertyChanged: (b, o, n) => ((UomClaimFieldViewCell)b).Refresh());

        public static readonly BindableProperty IndUomKeyProperty =
            BindableProperty.Create(nameof(IndUomKey), typeof(string), typeof(UomClaimFieldViewCell), propertyChanged: (b, o, n) => ((UomClaimFieldViewCell)b).Refresh());

        private readonly Button _suButton = new Button();
        private readonly Button _indButton = new Button();

        public ICommand UomValueChangedCommand { get => (ICommand)GetValue(UomValueChangedCommandProperty); set => SetValue(UomValueChangedCommandProperty, value); }
        public object SelectedValue { get => GetValue(SelectedValueProperty); set => SetValue(SelectedValueProperty, value); }
        public bool ShowSuUomKey { get => (bool)GetValue(ShowSuUomKeyProperty); set => SetValue(ShowSuUomKeyProperty, value); }
        public string SuUomKey { get => (string)GetValue(SuUomKeyProperty); set => SetValue(SuUomKeyProperty, value); }
        public string IndUomKey { get => (string)GetValue(IndUomKeyProperty); set => SetValue(IndUomKeyProperty, value); }

        public UomClaimFieldViewCell()
        {
            Margin = new Thickness(0, 0, 0, 24);

            var description = new Label();
            description.SetBinding(Label.TextProperty, "Description");
            Children.Add(description);

            var choices = new StackLayout { Orientation = StackOrientation.Horizontal };
            choices.Children.Add(_suButton);
            choices.Children.Add(_indButton);
            Children.Add(choices);

            // The handlers read the key at click time, so a later change to SuUomKey or IndUomKey
            // takes effect without rewiring.
            _suButton.Clicked += (s, e) => Pick(SuUomKey);
            _indButton.Clicked += (s, e) => Pick(IndUomKey);
        }

        private void Pick(string key)
        {
            // Setting SelectedValue first refreshes the buttons before the field and the command
            // hear of the pick. Picking the same key again raises no property change, but the
            // field and the command are still updated.
            SelectedValue = key;

            // Only a binding context that implements IClaimField receives the value; any other
            // context is skipped silently.
            if (BindingContext is ViewModels.Claims.IClaimField field)
                field.Value = key;

            // With no command bound, the pick is still stored in SelectedValue and the field.
            UomValueChangedCommand?.Execute(key);
        }

        private void Refresh()
        {
            _suButton.Text = Mark(SuUomKey);
            _suButton.IsVisible = ShowSuUomKey;
            // The individual-unit button is always visible; only the SU button depends on
            // ShowSuUomKey.
            _indButton.Text = Mark(IndUomKey);
        }

        /// <summary>
        /// Equals compares values. Example: with SelectedValue "KG", the key "KG" shows as "[KG]"
        /// and the other button shows its bare key.
        /// </summary>
        private string Mark(string key) => Equals(SelectedValue, key) ? $"[{key}]" : key;
    }
}
