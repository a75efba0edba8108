/*
 * Wraps an inner text field, EntryField, in a layout with a title label, a rounded frame and a
 * clear icon, and exposes the field's settings as bindable properties of its own. Most
 * property-changed callbacks copy the new value straight onto EntryField. Text, Title, Placeholder
 * and ChangeStyleOnFocus have no callback and are only stored; ChangeStyleOnFocus is read when the
 * field gains focus, and Placeholder when it loses focus. The constructor wires the field's focus
 * and text events. On focus the frame and title are restyled and the clear icon is shown if there
 * is text; on blur the frame style is reset, the icon is hidden and this control's Unfocused event
 * is raised. Text edits are forwarded through TextChanged, and tapping the clear icon empties the
 * field, which runs that same text-change path.
 */
using System;
using System.Runtime.CompilerServices;
using Talteto.Shared.Helpers;
using Xamarin.Forms;

namespace Talteto.Shared.Controls
{
    public partial class TaltetoMaterialEditor : StackLayout
    {
        /// <summary>
        /// Raised for each text change of EntryField; the sender passed on is the inner field, not
        /// this control.
        /// </summary>
        public event EventHandler<TextChangedEventArgs> TextChanged;
        /// <summary>
        /// Declared on this type, so subscribers holding a TaltetoMaterialEditor reference get this
        /// event rather than the inherited one of the same name; it is raised from the
        /// constructor's blur handler.
        /// </summary>
        public event EventHandler<FocusEventArgs> Unfocused;

        #region BindableProperties

        /// <summary>
        /// Defaults to two-way binding, so a binding on Text pushes changes of this property back
        /// to its source without the consumer setting the mode.
        /// </summary>
        public static BindableProperty TextProperty = BindableProperty.Create(
            propertyName: nameof(Text),
            returnType: typeof(string),
            declaringType: typeof(TaltetoMaterialEditor),
            defaultValue: null,
            defaultBindingMode: BindingMode.TwoWay);

        public static BindableProperty TitleProperty = BindableProperty.Create(
           propertyName: nameof(Title),
           returnType: typeof(string),
           declaringType: typeof(TaltetoMaterialEditor),
           defaultValue: default(string));

        public static BindableProperty PlaceholderProperty = BindableProperty.Create(
            propertyName: nameof(Placeholder),
            returnType: typeof(string),
            declaringType: typeof(TaltetoMaterialEditor),
            defaultValue: default(string));

        /// <summary>
        /// When false, focusing the field leaves the frame style and title colour unchanged, but
        /// the clear icon still updates.
        /// </summary>
        public static BindableProperty ChangeStyleOnFocusProperty = BindableProperty.Create(
            propertyName: nameof(ChangeStyleOnFocus),
            returnType: typeof(bool),
            declaringType: typeof(TaltetoMaterialEditor),
            defaultValue: true);

        /// <summary>
        /// Each callback from here down casts the new value and copies it onto EntryField, so the
        /// inner field follows this control's property.
        /// </summary>
        public static BindableProperty FontSizeProperty = BindableProperty.Create(
            propertyName: nameof(FontSize),
            returnType: typeof(double),
            declaringType: typeof(TaltetoMaterialEditor),
            defaultValue: null,
            propertyChanged: (BindableObject bindable, object oldVal, object newval) =>
            {
                ((TaltetoMaterialEditor)bindable).EntryField.FontSize = (double)newval;
            });

        public static BindableProperty MaxLengthProperty = BindableProperty.Create(
            propertyName: nameof(MaxLength),
            returnType: typeof(int),
            declaringType: typeof(TaltetoMaterialEditor),
            defaultValue: null,
            propertyChanged: (BindableObject bindable, object oldVal, object newval) =>
            {
                ((TaltetoMaterialEditor)bindable).EntryField.MaxLength = (int)newval;
            });

        public static BindableProperty IsSpellCheckEnabledProperty = BindableProperty.Create(
        propertyName: nameof(IsSpellCheckEnabled),
        returnType: typeof(bool),
        declaringType: typeof(TaltetoMaterialEditor),
        defaultValue: false,
        propertyChanged: (BindableObject bindable, object oldVal, object newVal) =>
        {
            ((TaltetoMaterialEditor)bindable).EntryField.IsSpellCheckEnabled = (bool)newVal;
        });

        public static BindableProperty IsTextPredictionEnabledProperty = BindableProperty.Create(
           propertyName: nameof(IsTextPredictionEnabled),
           returnType: typeof(bool),
           declaringType: typeof(TaltetoMaterialEditor),
           defaultValue: false,
           propertyChanged: (BindableObject bindable, object oldVal, object newVal) =>
           {
               ((TaltetoMaterialEditor)bindable).EntryField.IsTextPredictionEnabled = (bool)newVal;
           });

        public static BindableProperty KeyboardProperty = BindableProperty.Create(
           propertyName: nameof(Keyboard),
           returnType: typeof(Keyboard),
           declaringType: typeof(TaltetoMaterialEditor),
           defaultValue: Keyboard.Default,
           propertyChanged: (BindableObject bindable, object oldVal, object newVal) =>
           {
               ((TaltetoMaterialEditor)bindable).EntryField.Keyboard = (Keyboard)newVal;
           });

        public static BindableProperty TextColorProperty = BindableProperty.Create(
          propertyName: nameof(TextColor),
          returnType: typeof(Color),
          declaringType: typeof(TaltetoMaterialEditor),
          defaultValue: Color.Default,
          propertyChanged: (BindableObject bindable, object oldVal, object newVal) =>
          {
              ((TaltetoMaterialEditor)bindable).EntryField.TextColor = (Color)newVal;
          });

        public static BindableProperty FontFamilyProperty = BindableProperty.Create(
            propertyName: nameof(FontFamily),
            returnType: typeof(string),
            declaringType: typeof(TaltetoMaterialEditor),
            defaultValue: string.Empty,
            propertyChanged: (BindableObject bindable, object oldVal, object newVal) =>
            {
                ((TaltetoMaterialEditor)bindable).EntryField.FontFamily = (string)newVal;
            });
        #endregion

        #region Properties

        /// <summary>
        /// Every wrapper setter below follows the same pattern. An equal value returns early,
        /// skipping SetValue and the notification. Otherwise the value is stored and
        /// OnPropertyChanged is called, and the compiler fills its name argument with the property
        /// name.
        /// </summary>
        public bool IsTextPredictionEnabled
        {
            get { return (bool)GetValue(IsTextPredictionEnabledProperty); }
            set
            {
                if (IsTextPredictionEnabled == value)
                    return;

                SetValue(IsTextPredictionEnabledProperty, value);
                OnPropertyChanged();
            }
        }

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set
            {
                // Ordinal comparison treats null and empty as different, so switching between them
                // still stores the value and notifies.
                if (string.Equals(Title, value, StringComparison.Ordinal))
                    return;

                SetValue(TitleProperty, value);
                OnPropertyChanged();
            }
        }

        public string FontFamily
        {
            get { return (string)GetValue(FontFamilyProperty); }
            set
            {
                if (string.Equals(FontFamily, value, StringComparison.Ordinal))
                    return;

                SetValue(FontFamilyProperty, value);
                OnPropertyChanged();
            }
        }

        public bool ChangeStyleOnFocus
        {
            get { return (bool)GetValue(ChangeStyleOnFocusProperty); }
            set
            {
                if (ChangeStyleOnFocus == value)
                    return;

                SetValue(ChangeStyleOnFocusProperty, value);
                OnPropertyChanged();
            }
        }

        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set
            {
                if (TextColor == value)
                    return;

                SetValue(TextColorProperty, value);
                OnPropertyChanged();
            }
        }

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set
            {
                if (FontSize == value)
                    return;

                SetValue(FontSizeProperty, value);
                OnPropertyChanged();
            }
        }

        public int MaxLength
        {
            get { return (int)GetValue(MaxLengthProperty); }
            set
            {
                if (MaxLength == value)
                    return;

                SetValue(MaxLengthProperty, value);
                OnPropertyChanged();
            }
        }

        public Keyboard Keyboard
        {
            get { return (Keyboard)GetValue(KeyboardProperty); }
            set
            {
                // The static object.Equals handles a null on either side before it calls the
                // instance comparison.
                if (Equals(Keyboard, value))
                    return;

                SetValue(KeyboardProperty, value);
                OnPropertyChanged();
            }
        }

        public bool IsSpellCheckEnabled
        {
            get { return (bool)GetValue(IsSpellCheckEnabledProperty); }
            set
            {
                if (IsSpellCheckEnabled == value)
                    return;

                SetValue(IsSpellCheckEnabledProperty, value);
                OnPropertyChanged();
            }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set
            {
                if (string.Equals(Text, value, StringComparison.Ordinal))
                    return;

                SetValue(TextProperty, value);
                OnPropertyChanged();
            }
        }

        public string Placeholder
        {
            get { return (string)GetValue(PlaceholderProperty); }
            set
            {
                if (string.Equals(Placeholder, value, StringComparison.Ordinal))
                    return;

                SetValue(PlaceholderProperty, value);
                OnPropertyChanged();
            }
        }
        #endregion

        /// <summary>
        /// Focus and Unfocus delegate to the inner field, so they move focus into or out of
        /// EntryField and fire the focus handlers attached in the constructor.
        /// </summary>
        public bool Focus() => EntryField.Focus();

        public void Unfocus() => EntryField.Unfocus();

        public TaltetoMaterialEditor()
        {
            InitializeComponent();
            // Sets the clear icon's starting visibility from whatever text the field holds right
            // after InitializeComponent.
            ClearIcon.IsVisible = !string.IsNullOrEmpty(EntryField.Text);
            // Bindings declared on EntryField resolve against this control's properties.
            EntryField.BindingContext = this;
            EntryField.TextChanged += EntryField_TextChanged;
            EntryField.Focused += (s, a) =>
            {
                // Frame and title restyling depends on ChangeStyleOnFocus; the clear icon update
                // below runs either way.
                if (ChangeStyleOnFocus)
                {
                    RoundedView.Style = ResourceFinder.Get<Style>("input_container_frame_focused");
                    TitleLabel.TextColor = ResourceFinder.Get<Color>("medium_blue");
                }
                // Shown only when the field already has text. For example, focusing a field
                // containing "abc" shows it, while an empty field keeps it hidden.
                ClearIcon.IsVisible = !string.IsNullOrEmpty(EntryField.Text);
            };
            EntryField.Unfocused += (s, a) =>
            {
                // The frame style is reset on every blur, even when ChangeStyleOnFocus is false.
                RoundedView.Style = ResourceFinder.Get<Style>("input_container_frame");
                // Hidden on blur whatever the text.
                ClearIcon.IsVisible = false;
                Unfocused?.Invoke(this, new FocusEventArgs(this, false));
            };
        }

        private void EntryField_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only adjusts the icon while focused, so programmatic changes on an unfocused field
            // leave its visibility as it is.
            if (EntryField.IsFocused)
                ClearIcon.IsVisible = !string.IsNullOrEmpty(e.NewTextValue);
            // Forwarded with the original sender and event args.
            TextChanged?.Invoke(sender, e);
        }

        public void Handle_Tapped(object sender, EventArgs e)
        {
            // Clearing the text raises EntryField's TextChanged, which runs
            // EntryField_TextChanged. While the field is focused, the icon hides because the new
            // value is empty, and TextChanged is raised for listeners either way.
            EntryField.Text = string.Empty;
        }

        void EntryField_Focused(object sender, FocusEventArgs e)
        {
            // Clears the inner placeholder while the field has focus.
            EntryField.Placeholder = string.Empty;
        }

        void EntryField_Unfocused(object sender, FocusEventArgs e)
        {
            // Restores the placeholder from this control's Placeholder property, so a Placeholder
            // changed in the meantime is what shows after blur.
            EntryField.Placeholder = Placeholder;
        }
    }
}
