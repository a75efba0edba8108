/*
 * A two-option segmented toggle in which Item1 and Item2 hold the option values and SelectedItem
 * holds the chosen one. Any change to SelectedItem, whether from a binding or from a tap on
 * Item1Box or Item2Box, reaches SetStyling, which colors the matching box and label. Taps also run
 * SelectedItemChangedCommand with the new value. CompactMode switches both boxes between a fixed
 * 40-unit width with no padding and the default width with padding; the constructor sets this once
 * and the change handler sets it afterwards.
 */
using System;
using Talteto.Shared.Helpers;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Internals;

namespace Talteto.Shared.Controls
{
    public partial class TaltetoToggleView : ContentView
    {
        /// <summary>
        /// Bindable property describing the command to execute when the SelectedItem changes.
        /// </summary>
        public static readonly BindableProperty SelectedItemChangedCommandProperty =
            BindableProperty.Create(nameof(SelectedItemChangedCommand), typeof(Command), typeof(TaltetoToggleView), null, BindingMode.OneWay);

        /// <summary>
        /// Bindable property describing the value of the selected item
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty =
            BindableProperty.Create(nameof(SelectedItem), typeof(string), typeof(TaltetoToggleView), string.Empty, BindingMode.TwoWay, propertyChanged: OnSelectedItemPropertyChanged);

        /// <summary>
        /// Bindable property describing item 1
        /// </summary>
        public static readonly BindableProperty Item1Property =
            BindableProperty.Create(nameof(Item1), typeof(string), typeof(TaltetoToggleView), string.Empty, BindingMode.OneWay);

        /// <summary>
        /// Bindable property describing item 2
        /// </summary>
        public static readonly BindableProperty Item2Property =
            BindableProperty.Create(nameof(Item2), typeof(string), typeof(TaltetoToggleView), string.Empty, BindingMode.OneWay);

        /// <summary>
        /// Bindable property describing the whether or not to use the compact layout
        /// </summary>
        public static readonly BindableProperty CompactModeProperty =
            BindableProperty.Create(nameof(CompactMode), typeof(bool), typeof(TaltetoToggleView), false, BindingMode.OneWay, propertyChanged: OnCompactModePropertyChanged);

        public bool CompactMode
        {
            get => (bool)GetValue(CompactModeProperty);
            set
            {
                if (CompactMode == value)
                    return;

                SetValue(CompactModeProperty, value);
                OnPropertyChanged();
            }
        }

        public string Item1
        {
            get => (string)GetValue(Item1Property);
            set
            {
                // Ordinal comparison, so values that differ only in case count as different
                // options.
                if (string.Equals(Item1, value, System.StringComparison.Ordinal))
                    return;

                SetValue(Item1Property, value);
                OnPropertyChanged();
            }
        }

        public string Item2
        {
            get => (string)GetValue(Item2Property);
            set
            {
                if (string.Equals(Item2, value, System.StringComparison.Ordinal))
                    return;

                SetValue(Item2Property, value);
                OnPropertyChanged();
            }
        }

        public string SelectedItem
        {
            get => (string)GetValue(SelectedItemProperty);
            set
            {
                if (string.Equals(SelectedItem, value, System.StringComparison.Ordinal))
                    return;

                SetValue(SelectedItemProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Compact mode sets a 40-unit width and zero padding. Otherwise the handler restores
        /// WidthRequest's registered default, removing the fixed width, and applies 8 units of top
        /// and bottom padding through Thickness(0, 8).
        /// </summary>
        private static void OnCompactModePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is null || !(newValue is bool))
                return;

            bool compactMode = (bool)newValue;
            var item1Box = ((TaltetoToggleView)bindable).Item1Box;
            var item2Box = ((TaltetoToggleView)bindable).Item2Box;

            item1Box.WidthRequest = compactMode ? 40 : (double)Xamarin.Forms.VisualElement.WidthRequestProperty.DefaultValue;
            item1Box.Padding = compactMode ? new Thickness(0, 0) : new Thickness(0, 8);

            item2Box.WidthRequest = compactMode ? 40 : (double)Xamarin.Forms.VisualElement.WidthRequestProperty.DefaultValue;
            item2Box.Padding = compactMode ? new Thickness(0, 0) : new Thickness(0, 8);
        }

        /// <summary>
        /// Runs whenever SelectedItem actually changes, including TwoWay binding updates, so a
        /// bound change restyles the boxes without a tap. A null value is ignored and keeps the
        /// previous colors.
        /// </summary>
        private static void OnSelectedItemPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue is null || !(newValue is string))
                return;

            var selectedValue = newValue as string;

            SetStyling((TaltetoToggleView)bindable, selectedValue);
        }

        public Command SelectedItemChangedCommand
        {
            get => (Command)GetValue(SelectedItemChangedCommandProperty);
            set
            {
                if (Equals(SelectedItemChangedCommand, value))
                    return;

                SetValue(SelectedItemChangedCommandProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Each box is compared with the selection on its own. With Item1 "Day", Item2 "Week" and
        /// selected "Day", Item1Box turns medium_blue with a white label, while Item2Box stays
        /// white with a cool_gray label. If both items hold the same value, both are highlighted; a
        /// value matching neither leaves both plain.
        /// </summary>
        static void SetStyling(TaltetoToggleView view, string selected)
        {
            //set background and text colors based on which item is selected            
            ((VisualElement)view.Item1Box).BackgroundColor = selected == view.Item1 ? ResourceFinder.Get<Color>("medium_blue") : ResourceFinder.Get<Color>("white");
            ((VisualElement)view.Item2Box).BackgroundColor = selected == view.Item2 ? ResourceFinder.Get<Color>("medium_blue") : ResourceFinder.Get<Color>("white");

            view.Item1Label.TextColor = selected == view.Item1 ? ResourceFinder.Get<Color>("white") : ResourceFinder.Get<Color>("cool_gray");
            view.Item2Label.TextColor = selected == view.Item2 ? ResourceFinder.Get<Color>("white") : ResourceFinder.Get<Color>("cool_gray");
        }

        public void Item1Box_Clicked(object sender, EventArgs e)
        {
            // Tapping the option that is already selected does nothing, so the command runs only
            // on a real change.
            if (SelectedItem != Item1)
            {
                // This assignment fires OnSelectedItemPropertyChanged, which already restyles.
                // Because the mode is TwoWay, it also pushes the value to the bound source before
                // the command runs. The explicit SetStyling call that follows repeats the same
                // colors.
                SelectedItem = Item1;
                SetStyling(this, SelectedItem);

                // The command receives the newly selected value and runs only when it is set and
                // CanExecute allows it.
                if (SelectedItemChangedCommand != null && SelectedItemChangedCommand.CanExecute(SelectedItem))
                    SelectedItemChangedCommand.Execute(SelectedItem);
            }
        }

        public void Item2Box_Clicked(object sender, EventArgs e)
        {
            // Same flow as Item1Box_Clicked, for the second option.
            if (SelectedItem != Item2)
            {
                SelectedItem = Item2;
                SetStyling(this, SelectedItem);

                if (SelectedItemChangedCommand != null && SelectedItemChangedCommand.CanExecute(SelectedItem))
                    SelectedItemChangedCommand.Execute(SelectedItem);
            }
        }

        /// <summary>
        /// CompactMode still holds its default false here, so both boxes start at the default width
        /// with 8 units of left and right padding via Thickness(8, 0). The compact handler fires
        /// only on later changes.
        /// </summary>
        public TaltetoToggleView()
        {
            InitializeComponent();

            Item1Box.WidthRequest = CompactMode ? 40 : (double)Xamarin.Forms.VisualElement.WidthRequestProperty.DefaultValue;
            Item2Box.WidthRequest = CompactMode ? 40 : (double)Xamarin.Forms.VisualElement.WidthRequestProperty.DefaultValue;

            Item1Box.Padding = CompactMode ? new Thickness(0, 0) : new Thickness(8, 0);
            Item2Box.Padding = CompactMode ? new Thickness(0, 0) : new Thickness(8, 0);
        }
    }
}
