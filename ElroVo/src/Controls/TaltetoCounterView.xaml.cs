/*
 * A Xamarin.Forms view that pairs a title label with an entry holding a nullable whole number.
 * Title, Placeholder and Value push their new values into TypeLabel and EntryField through their
 * property-changed callbacks. Typed text flows back through a throttled Rx subscription, which
 * parses it into Value and runs UpdateValueCommand with the BindingContext. Focus and unfocus
 * switch RoundedView's style and the label color between two resource looks.
 */
using System;
using System.Reactive.Linq;
using System.Windows.Input;
using Talteto.Shared.Controls;
using Talteto.Shared.Helpers;
using Talteto.Shared.Styles;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TaltetoCounterView : ContentView
    {

        /// <summary>
        /// Each field holds an EntryField event subscription; disposing it detaches that handler.
        /// </summary>
        private IDisposable _onUnfocus;
        private IDisposable _onFocus;
        private IDisposable _onTextChanged;

        public static BindableProperty TitleProperty =
            BindableProperty.Create(
                nameof(Title),
                typeof(string),
                typeof(TaltetoCounterView), propertyChanged: TitlePropertyChanged);

        private static void PlaceholderPropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var counter = (TaltetoCounterView) bindable;
            counter.EntryField.Placeholder = newvalue?.ToString();
        }

        private static void ValuePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var counter = (TaltetoCounterView) bindable;
            // Setting Text raises EntryField.TextChanged, so the text reaches OnTextChanged again
            // after the throttle.
            counter.EntryField.Text = newvalue?.ToString();
        }


        private static void TitlePropertyChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            var counter = (TaltetoCounterView) bindable;
            counter.TypeLabel.Text = newvalue?.ToString();
        }

        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set
            {
                // Unchanged values skip SetValue and the extra PropertyChanged for Title.
                if (string.Equals(Title, value)) return;
                SetValue(TitleProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Two-way by default, so a number parsed in OnTextChanged is written back to the bound
        /// source.
        /// </summary>
        public static BindableProperty ValueProperty =
            BindableProperty.Create(
                nameof(Value),
                typeof(int?),
                typeof(TaltetoCounterView),
                null,
                BindingMode.TwoWay,
                propertyChanged: ValuePropertyChanged);

        public int? Value
        {
            get => (int?) GetValue(ValueProperty);
            set
            {
                // Object.Equals on the boxed nullables treats null as equal to null and 3 as equal
                // to 3.
                if (Equals(Value, value)) return;
                SetValue(ValueProperty, value);
                OnPropertyChanged();
            }
        }

        public static BindableProperty PlaceholderProperty =
            BindableProperty.Create(
                nameof(Placeholder),
                typeof(string),
                typeof(TaltetoCounterView),
                propertyChanged: PlaceholderPropertyChanged);

        public string Placeholder
        {
            get => (string) GetValue(PlaceholderProperty);
            set
            {
                if (string.Equals(Placeholder, value)) return;
                SetValue(PlaceholderProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// No change callback; the command is only read when OnTextChanged runs.
        /// </summary>
        public static BindableProperty UpdateValueCommandProperty =
            BindableProperty.Create(
                nameof(UpdateValueCommand),
                typeof(ICommand),
                typeof(TaltetoCounterView));

        public ICommand UpdateValueCommand
        {
            get => (ICommand) GetValue(UpdateValueCommandProperty);
            set
            {
                if (Equals(UpdateValueCommand, value)) return;
                SetValue(UpdateValueCommandProperty, value);
                OnPropertyChanged();
            }
        }

        public TaltetoCounterView()
        {
            InitializeComponent();

            // FromEventPattern adds the handler on Subscribe and removes it when the returned
            // IDisposable is disposed.
            _onFocus = Observable.FromEventPattern<FocusEventArgs>(
                    handler => EntryField.Focused += handler,
                    handler => EntryField.Focused -= handler)
                .Subscribe(pattern =>
                {
                    OnEntryFieldOnFocused(pattern.Sender, pattern.EventArgs);
                });

            _onUnfocus = Observable.FromEventPattern<FocusEventArgs>(
                    handler => EntryField.Unfocused += handler,
                    handler => EntryField.Unfocused -= handler)
                .Subscribe(pattern =>
                {
                    OnEntryFieldOnUnfocused(pattern.Sender, pattern.EventArgs);
                });

            _onTextChanged = Observable.FromEventPattern<TextChangedEventArgs>(
                    handler => EntryField.TextChanged += handler,
                    handler => EntryField.TextChanged -= handler)
                .Throttle(TimeSpan.FromMilliseconds(100))
                .Subscribe(pattern =>
                {
                    // Throttle emits on a timer thread, so the handling is moved to the main
                    // thread, where controls and bindable properties are updated.
                    Device.BeginInvokeOnMainThread(() => OnTextChanged(pattern.EventArgs?.NewTextValue));
                });
        }

        private void OnTextChanged(string eventArgsNewTextValue)
        {
            // Null or empty text clears Value to null and runs the command with the
            // BindingContext.
            if (string.IsNullOrEmpty(eventArgsNewTextValue))
            {
                Value = default;
                UpdateValueCommand?.Execute(BindingContext);
            }
            else if (int.TryParse(eventArgsNewTextValue, out var result))
            {
                // Stops the echo of an outside Value change: ValuePropertyChanged writes "5" to
                // the entry, this parses 5, finds it equal and returns without running the
                // command.
                if (Value == result) return;
                Value = result;
                UpdateValueCommand?.Execute(BindingContext);
            }
        }

        private async void OnEntryFieldOnUnfocused(object s, FocusEventArgs a)
        {
            // Looks up the unfocused style and the navy label color by resource key.
            RoundedView.Style = ResourceFinder.Get<Style>("input_material");
            TypeLabel.TextColor = ResourceFinder.Get<Color>("navy");
        }

        private async void OnEntryFieldOnFocused(object s, FocusEventArgs a)
        {
            // Looks up the focused style and the medium_blue label color by resource key.
            RoundedView.Style = ResourceFinder.Get<Style>("input_material_focused");
            TypeLabel.TextColor = ResourceFinder.Get<Color>("medium_blue");
        }

        /// <summary>
        /// The subscriptions are disposed here, so the handlers stay attached until the garbage
        /// collector finalizes the view.
        /// </summary>
        ~TaltetoCounterView()
        {
            _onFocus?.Dispose();
            _onUnfocus?.Dispose();
            _onTextChanged?.Dispose();
        }
    }
}
