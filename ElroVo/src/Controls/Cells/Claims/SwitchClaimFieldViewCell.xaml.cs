/*
 * Shows a two-option pill switch, where the bindable Value decides which box and label get the
 * selected style. Every change to Value, from a binding or a tap, goes through
 * OnValuePropertyChanged, which restyles all four elements. The constructor applies the same
 * styling once for the default value. Each tap sets Value before running SwitchValueChangedCommand
 * with the cell's BindingContext, so the command sees the new choice.
 */
using System;
using Talteto.Shared.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells.Claims
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SwitchClaimFieldViewCell : BaseClaimFieldViewCell
    {
        #region binding properties
        public static readonly BindableProperty SwitchValueChangedCommandProperty = BindableProperty.Create("SwitchValueChangedCommand", typeof(Command), typeof(SwitchClaimFieldViewCell), null, BindingMode.TwoWay);

        public Command SwitchValueChangedCommand
        {
            get
            {
                return (Command)GetValue(SwitchValueChangedCommandProperty);
            }
            set
            {
                if (Equals(SwitchValueChangedCommand, value)) return;
                SetValue(SwitchValueChangedCommandProperty, value);
                OnPropertyChanged();
            }
        }


        /// <summary>
        /// The binding is two-way, so the tapped choice is written back to the source; the default
        /// false means the False pill starts selected.
        /// </summary>
        public static readonly BindableProperty ValueProperty = BindableProperty.Create("Value", typeof(bool), typeof(SwitchClaimFieldViewCell), false, BindingMode.TwoWay, propertyChanged: OnValuePropertyChanged);

        public bool Value
        {
            get
            {
                return (bool)GetValue(ValueProperty);
            }
            set
            {
                // An equal value skips both SetValue and the extra PropertyChanged notification.
                if (Value == value) return;
                SetValue(ValueProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The new modifier hides the base member of the same name. For true, TrueBox and TrueLabel
        /// get the selected styles and the False pair the plain ones; false reverses this.
        /// </summary>
        private static new void OnValuePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null && newValue is bool)
            {
                var newBoolValue = (bool)newValue;
                (bindable as SwitchClaimFieldViewCell).TrueBox.Style = newBoolValue ? ResourceFinder.Get<Style>("input_pill_selected") : ResourceFinder.Get<Style>("input_pill");
                (bindable as SwitchClaimFieldViewCell).FalseBox.Style = !newBoolValue ? ResourceFinder.Get<Style>("input_pill_selected") : ResourceFinder.Get<Style>("input_pill");
                (bindable as SwitchClaimFieldViewCell).TrueLabel.Style = newBoolValue ? ResourceFinder.Get<Style>("input_pill_label_selected") : ResourceFinder.Get<Style>("input_pill_label");
                (bindable as SwitchClaimFieldViewCell).FalseLabel.Style = !newBoolValue ? ResourceFinder.Get<Style>("input_pill_label_selected") : ResourceFinder.Get<Style>("input_pill_label");
            }
        }
        #endregion

        public SwitchClaimFieldViewCell()
        {
            InitializeComponent();

            // The propertyChanged callback does not fire for the default value, so the styles are
            // set here; with Value false, the False pair starts selected.
            TrueBox.Style = Value ? ResourceFinder.Get<Style>("input_pill_selected") : ResourceFinder.Get<Style>("input_pill");
            FalseBox.Style = !Value ? ResourceFinder.Get<Style>("input_pill_selected") : ResourceFinder.Get<Style>("input_pill");
            TrueLabel.Style = Value ? ResourceFinder.Get<Style>("input_pill_label_selected") : ResourceFinder.Get<Style>("input_pill_label");
            FalseLabel.Style = !Value ? ResourceFinder.Get<Style>("input_pill_label_selected") : ResourceFinder.Get<Style>("input_pill_label");
        }

        public void TrueBox_Clicked(object sender, EventArgs e)
        {
            Value = true;
            // Runs even when Value was already true, because only the setter skips equal values.
            SwitchValueChangedCommand?.Execute(this.BindingContext);
        }

        public void FalseBox_Clicked(object sender, EventArgs e)
        {
            Value = false;
            SwitchValueChangedCommand?.Execute(this.BindingContext);
        }
    }
}
