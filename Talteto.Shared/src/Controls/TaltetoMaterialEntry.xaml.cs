/*
 * Wraps an inner entry field (EntryField) in a ContentView that adds a floating title, required
 * markers, a clear icon, an upper-case unit label and error or warning styling. Each bindable
 * property's change callback copies its value onto named child views, so those children must exist
 * before any property is set. Four places write the title color and the rounded border style: the
 * IsError and IsWarning callbacks, and the focus and unfocus handlers built in the constructor.
 * Text and focus changes of the inner field are passed on through this control's own TextChanged
 * and Unfocused events.
 */
using System;
using Talteto.Models;
using Talteto.Shared.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using PhoneNumbers;
using Plugin.GoogleAnalytics;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PancakeView;
using Xamarin.Forms.Xaml;

namespace Talteto.Shared.Controls
{
    public partial class TaltetoMaterialEntry : ContentView
    {
        /// <summary>
        /// Recomputes the whole validation display when the error flag changes, reading the current
        /// IsWarning and ShowAllErrors. With ShowAllErrors off, only the single ValidationLabel is
        /// used. With it on, AllErrors or AllWarnings is shown instead, and errors take priority
        /// over warnings there.
        /// </summary>
        public static readonly BindableProperty IsErrorProperty = BindableProperty.Create(nameof(IsError), typeof(bool), typeof(TaltetoMaterialEntry), false, BindingMode.TwoWay,
        propertyChanged: (bindable, oldVal, newval) =>
        {
            var entry = (TaltetoMaterialEntry)bindable;

            var value = (bool)newval;

            // Example: IsError becomes true while IsWarning and ShowAllErrors are false.
            // ValidationLabel is shown, both lists stay hidden, the title turns tomato_red and the
            // border takes input_material_invalid.
            entry.ValidationLabel.IsVisible = (value || entry.IsWarning) && !entry.ShowAllErrors;
            entry.AllErrors.IsVisible = value && entry.ShowAllErrors;
            entry.AllWarnings.IsVisible = !value && entry.IsWarning && entry.ShowAllErrors;

            // When the error flag turns off, the warning look comes back if IsWarning is still
            // set. Otherwise the label gets a null style, which clears its explicit style, the
            // title turns dark_gray and the border uses input_material.
            entry.ValidationLabel.Style = value ? ResourceFinder.Get<Style>("validation_text_error") : entry.IsWarning ? ResourceFinder.Get<Style>("validation_text_warning") : null;
            entry.TitleLabel.TextColor = value ? ResourceFinder.Get<Color>("tomato_red") : entry.IsWarning ? ResourceFinder.Get<Color>("pumpkin") : ResourceFinder.Get<Color>("dark_gray");
            entry.RoundedView.Style = value ? ResourceFinder.Get<Style>("input_material_invalid") : entry.IsWarning ? ResourceFinder.Get<Style>("input_material_warning") : ResourceFinder.Get<Style>("input_material");
        });

        /// <summary>
        /// Mirrors the IsError callback for the warning flag. In the style choices the new warning
        /// value is tested first, so turning the warning on applies the warning look even while
        /// IsError is set.
        /// </summary>
        public static readonly BindableProperty IsWarningProperty = BindableProperty.Create(nameof(IsWarning), typeof(bool), typeof(TaltetoMaterialEntry), false, BindingMode.TwoWay,
        propertyChanged: (bindable, oldVal, newval) =>
        {
            var entry = (TaltetoMaterialEntry)bindable;

            var value = (bool)newval;

            // Visibility depends only on the three flags together, so for the same values this
            // block gives the same result as the IsError callback, with errors winning in the list
            // view.
            entry.ValidationLabel.IsVisible = (value || entry.IsError) && !entry.ShowAllErrors;
            entry.AllErrors.IsVisible = entry.IsError && entry.ShowAllErrors;
            entry.AllWarnings.IsVisible = !entry.IsError && value && entry.ShowAllErrors;

            entry.ValidationLabel.Style = value ? ResourceFinder.Get<Style>("validation_text_warning") : entry.IsError ? ResourceFinder.Get<Style>("validation_text_error") : null;
            entry.TitleLabel.TextColor = value ? ResourceFinder.Get<Color>("pumpkin") : entry.IsError ? ResourceFinder.Get<Color>("tomato_red") : ResourceFinder.Get<Color>("dark_gray");
            entry.RoundedView.Style = value ? ResourceFinder.Get<Style>("input_material_warning") : entry.IsError ? ResourceFinder.Get<Style>("input_material_invalid") : ResourceFinder.Get<Style>("input_material");
        });

        /// <summary>
        /// Has no change callback, so switching it alone redraws nothing. The new layout appears on
        /// the next change of IsError or IsWarning.
        /// </summary>
        public static readonly BindableProperty ShowAllErrorsProperty = BindableProperty.Create(nameof(ShowAllErrors), typeof(bool), typeof(TaltetoMaterialEntry), false, BindingMode.OneWay);

        /// <summary>
        /// Swaps between the empty look and the filled look. A null or empty value shows
        /// RequiredPlaceholderLabel and hides HiddenLabel with no margin. Any text hides the
        /// marker, shows HiddenLabel and gives the field a bottom margin of 6.
        /// </summary>
        public static BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(TaltetoMaterialEntry), default(string), BindingMode.TwoWay, propertyChanged: (bindable, oldVal, newVal) =>
         {
             var entry = (TaltetoMaterialEntry)bindable;
             if (string.IsNullOrEmpty(entry.Text))
             {
                 entry.RequiredPlaceholderLabel.IsVisible = true;
                 entry.HiddenLabel.IsVisible = false;

                 entry.EntryField.Margin = new Thickness(0);
             }
             else
             {
                 entry.RequiredPlaceholderLabel.IsVisible = false;
                 entry.HiddenLabel.IsVisible = true;

                 entry.EntryField.Margin = new Thickness(0, 0, 0, 6);
             }
         });

        /// <summary>
        /// The unit is shown upper-cased with the invariant culture, so the result does not depend
        /// on the device language. A null unit stays null through the ?. operator.
        /// </summary>
        public static BindableProperty AnswerUomProperty = BindableProperty.Create(nameof(AnswerUom), typeof(string), typeof(TaltetoMaterialEntry), default(string), BindingMode.OneWay, propertyChanged: (bindable, oldVal, newval) =>
        {
            var entryField = (TaltetoMaterialEntry)bindable;
            entryField.AnswerUomField.Text = ((string)newval)?.ToUpperInvariant();
        });

        /// <summary>
        /// One value feeds two children: the inner field's placeholder as given, and the title
        /// label in upper case.
        /// </summary>
        public static BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(TaltetoMaterialEntry), default(string), BindingMode.OneWay, propertyChanged: (bindable, oldVal, newval) =>
        {
            var entryField = (TaltetoMaterialEntry)bindable;
            entryField.EntryField.Placeholder = (string)newval;
            entryField.TitleLabel.Text = ((string)newval)?.ToUpperInvariant();
        });

        public static BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(TaltetoMaterialEntry), null, BindingMode.OneWay, propertyChanged: (bindable, oldVal, newval) =>
        {
            var entryField = (TaltetoMaterialEntry)bindable;
            entryField.EntryField.FontSize = (double)newval;
        });

        public static BindableProperty MaxLengthProperty = BindableProperty.Create(nameof(MaxLength), typeof(int), typeof(TaltetoMaterialEntry), null, BindingMode.OneWay, propertyChanged: (bindable, oldVal, newval) =>
        {
            var entryField = (TaltetoMaterialEntry)bindable;
            entryField.EntryField.MaxLength = (int)newval;
        });

        public static BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(TaltetoMaterialEntry), null, BindingMode.OneWay, propertyChanged: (bindable, oldVal, newval) =>
        {
            var entryField = (TaltetoMaterialEntry)bindable;
            entryField.EntryField.HorizontalTextAlignment = (TextAlignment)newval;
        });

        public static BindableProperty IsPasswordProperty = BindableProperty.Create(nameof(IsPassword), typeof(bool), typeof(TaltetoMaterialEntry), false, BindingMode.OneWay, propertyChanged: (bindable, oldVal, newVal) =>
        {
            var entry = (TaltetoMaterialEntry)bindable;
            entry.EntryField.IsPassword = (bool)newVal;
        });

        /// <summary>
        /// RequiredLabel follows the flag directly. The placeholder marker is only changed while
        /// HiddenLabel is hidden, which the Text callback and the unfocus handler do only for an
        /// empty field, so the marker does not reappear over a filled or focused field.
        /// </summary>
        public static BindableProperty IsRequiredProperty = BindableProperty.Create(nameof(IsRequired), typeof(bool), typeof(TaltetoMaterialEntry), false, BindingMode.OneWay, propertyChanged: (bindable, oldVal, newVal) =>
        {
            var entry = (TaltetoMaterialEntry)bindable;
            entry.RequiredLabel.IsVisible = (bool)newVal;

            if (!entry.HiddenLabel.IsVisible)
            {
                entry.RequiredPlaceholderLabel.IsVisible = (bool)newVal;
            }
        });

        public static BindableProperty IsSpellCheckEnabledProperty = BindableProperty.Create(nameof(IsSpellCheckEnabled), typeof(bool), typeof(TaltetoMaterialEntry), false, BindingMode.OneWay, propertyChanged: (bindable, oldVal, newVal) =>
        {
            var entry = (TaltetoMaterialEntry)bindable;
            entry.EntryField.IsSpellCheckEnabled = (bool)newVal;
        });

        public static BindableProperty IsTextPredictionEnabledProperty = BindableProperty.Create(nameof(IsTextPredictionEnabled), typeof(bool), typeof(TaltetoMaterialEntry), false, BindingMode.OneWay, propertyChanged: (bindable, oldVal, newVal) =>
        {
            var entry = (TaltetoMaterialEntry)bindable;
            entry.EntryField.IsTextPredictionEnabled = (bool)newVal;
        });

        /// <summary>
        /// Callbacks like this one run only when the value changes. If the property is never set,
        /// the inner field keeps its own keyboard setting.
        /// </summary>
        public static BindableProperty KeyboardProperty = BindableProperty.Create(nameof(Keyboard), typeof(Keyboard), typeof(TaltetoMaterialEntry), Keyboard.Default, BindingMode.OneWay, propertyChanged: (bindable, oldVal, newVal) =>
        {
            var entry = (TaltetoMaterialEntry)bindable;
            entry.EntryField.Keyboard = (Keyboard)newVal;
        });

        /// <summary>
        /// Like ValidationText, this has no change callback. The value is only held on the bindable
        /// property for bindings to read.
        /// </summary>
        public static BindableProperty AccentColorProperty = BindableProperty.Create(nameof(AccentColor), typeof(Color), typeof(TaltetoMaterialEntry), Color.Accent, BindingMode.OneWay);

        public static BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(TaltetoMaterialEntry), Color.Default, BindingMode.OneWay, propertyChanged: (bindable, oldVal, newVal) =>
        {
            var entry = (TaltetoMaterialEntry)bindable;
            entry.EntryField.TextColor = (Color)newVal;
        });

        public static BindableProperty FontFamilyProperty = BindableProperty.Create(nameof(FontFamily), typeof(string), typeof(TaltetoMaterialEntry), string.Empty, BindingMode.OneWay, propertyChanged: (bindable, oldVal, newVal) =>
        {
            var entry = (TaltetoMaterialEntry)bindable;
            entry.EntryField.FontFamily = (string)newVal;
        });

        public static BindableProperty ValidationTextProperty = BindableProperty.Create(nameof(ValidationText), typeof(string), typeof(TaltetoMaterialEntry), null, BindingMode.OneWay);

        public static void Init() { }

        public event EventHandler<TextChangedEventArgs> TextChanged;
        public event EventHandler<FocusEventArgs> Unfocused;

        /// <summary>
        /// Every CLR wrapper in this class returns early on an equal value before calling SetValue
        /// (ordinal comparison for strings, Equals for Keyboard). Bindings and styles call SetValue
        /// on the bindable property directly and skip these setters, so logic that must always run
        /// belongs in the property callbacks above.
        /// </summary>
        public bool IsTextPredictionEnabled
        {
            get => (bool)GetValue(IsTextPredictionEnabledProperty);
            set
            {
                if (IsTextPredictionEnabled == value)
                    return;

                SetValue(IsTextPredictionEnabledProperty, value);
                OnPropertyChanged(nameof(IsTextPredictionEnabled));
            }
        }

        public string FontFamily
        {
            get => (string)GetValue(FontFamilyProperty);
            set
            {
                if (string.Equals(FontFamily, value, StringComparison.Ordinal))
                    return;

                SetValue(FontFamilyProperty, value);
                OnPropertyChanged(nameof(FontFamily));
            }
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set
            {
                if (TextColor == value)
                    return;

                SetValue(TextColorProperty, value);
                OnPropertyChanged(nameof(TextColor));
            }
        }

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set
            {
                if (FontSize == value)
                    return;

                SetValue(FontSizeProperty, value);
                OnPropertyChanged(nameof(FontSize));
            }
        }

        public TextAlignment HorizontalTextAlignment
        {
            get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty);
            set
            {
                if (HorizontalTextAlignment == value)
                    return;

                SetValue(HorizontalTextAlignmentProperty, value);
                OnPropertyChanged(nameof(HorizontalTextAlignment));
            }
        }

        public int MaxLength
        {
            get => (int)GetValue(MaxLengthProperty);
            set
            {
                if (MaxLength == value)
                    return;

                SetValue(MaxLengthProperty, value);
                OnPropertyChanged(nameof(MaxLength));
            }
        }

        public Color AccentColor
        {
            get => (Color)GetValue(AccentColorProperty);
            set
            {
                if (AccentColor == value)
                    return;

                SetValue(AccentColorProperty, value);
                OnPropertyChanged(nameof(AccentColor));
            }
        }

        public Keyboard Keyboard
        {
            get => (Keyboard)GetValue(KeyboardProperty);
            set
            {
                if (Equals(Keyboard, value))
                    return;

                SetValue(KeyboardProperty, value);
                OnPropertyChanged(nameof(Keyboard));
            }
        }

        public bool IsSpellCheckEnabled
        {
            get => (bool)GetValue(IsSpellCheckEnabledProperty);
            set
            {
                if (IsSpellCheckEnabled == value)
                    return;

                SetValue(IsSpellCheckEnabledProperty, value);
                OnPropertyChanged(nameof(IsSpellCheckEnabled));
            }
        }

        public bool IsRequired
        {
            get => (bool)GetValue(IsRequiredProperty);
            set
            {
                if (IsRequired == value)
                    return;

                SetValue(IsRequiredProperty, value);
                OnPropertyChanged(nameof(IsRequired));
            }
        }

        public bool IsPassword
        {
            get => (bool)GetValue(IsPasswordProperty);
            set
            {
                if (IsPassword == value)
                    return;

                SetValue(IsPasswordProperty, value);
                OnPropertyChanged(nameof(IsPassword));
            }
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set
            {
                if (string.Equals(Text, value, StringComparison.Ordinal))
                    return;

                SetValue(TextProperty, value);
                OnPropertyChanged(nameof(Text));
            }
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set
            {
                if (string.Equals(Placeholder, value, StringComparison.Ordinal))
                    return;


                SetValue(PlaceholderProperty, value);
                OnPropertyChanged(nameof(Placeholder));
            }
        }

        public string AnswerUom
        {
            get => (string)GetValue(AnswerUomProperty);
            set
            {
                if (string.Equals(AnswerUom, value, StringComparison.Ordinal))
                    return;

                SetValue(AnswerUomProperty, value);
                OnPropertyChanged(nameof(AnswerUom));
            }
        }

        public bool IsError
        {
            get => (bool)GetValue(IsErrorProperty);
            set
            {
                if (IsError == value)
                    return;

                SetValue(IsErrorProperty, value);
                OnPropertyChanged(nameof(IsError));
            }
        }

        public bool IsWarning
        {
            get => (bool)GetValue(IsWarningProperty);
            set
            {
                if (IsWarning == value)
                    return;

                SetValue(IsWarningProperty, value);
                OnPropertyChanged(nameof(IsWarning));
            }
        }

        public bool ShowAllErrors
        {
            get => (bool)GetValue(ShowAllErrorsProperty);
            set
            {
                if (ShowAllErrors == value)
                    return;

                SetValue(ShowAllErrorsProperty, value);
                OnPropertyChanged(nameof(ShowAllErrors));
            }
        }

        public string ValidationText
        {
            get => (string)GetValue(ValidationTextProperty);
            set
            {
                if (string.Equals(ValidationText, value, StringComparison.Ordinal))
                    return;

                SetValue(ValidationTextProperty, value);
                OnPropertyChanged(nameof(ValidationText));
            }
        }

        /// <summary>
        /// Focus and Unfocus act on the inner field, so the handlers wired in the constructor also
        /// run for focus changes made in code. Focus returns the inner field's result.
        /// </summary>
        public bool Focus()
        {
            return EntryField.Focus();
        }

        public void Unfocus()
        {
            EntryField.Unfocus();
        }

        public TaltetoMaterialEntry()
        {
            // Must come first: every later line and every property callback uses named children
            // that exist only after the XAML has loaded.
            InitializeComponent();

            // Sets the clear icon to match any text the XAML gave the inner field. After this, the
            // focus and text handlers keep it updated.
            ClearIcon.IsVisible = !string.IsNullOrEmpty(EntryField.Text);

            // Needed for set of properties that refers to another properties (e.g. Text -> IsPassword)
            EntryField.BindingContext = this;

            // Subscribed once here. The handler runs both for typing and for text set in code.
            EntryField.TextChanged += EntryField_TextChanged;

            // Focus moves the title up and applies the focused style and medium_blue title. These
            // replace any error or warning colors until the field loses focus.
            EntryField.Focused += async (s, a) =>
            {
                HiddenLabel.IsVisible = true;

                RequiredPlaceholderLabel.IsVisible = false;

                RoundedView.Style = ResourceFinder.Get<Style>("input_material_focused");

                TitleLabel.TextColor = ResourceFinder.Get<Color>("medium_blue");

                ClearIcon.IsVisible = !string.IsNullOrEmpty(EntryField.Text);

                // Only an empty field fades the title in, over 60 ms with no margin. A field that
                // has text already shows its title, so no fade runs.
                if (string.IsNullOrEmpty(EntryField.Text))
                {
                    EntryField.Margin = new Thickness(0);
                    await HiddenLabel.FadeTo(1, 60);
                }
            };

            // Because Entry has default style, and material entry has custom animations for styles,
            // Them this event handler is overriden here.
            EntryField.Unfocused += async (s, a) =>
            {
                // An empty field drops back to the placeholder look, showing the required marker
                // only when IsRequired, and fades the title out over 180 ms. A field with text
                // keeps its floated title.
                if (string.IsNullOrEmpty(EntryField.Text))
                {
                    HiddenLabel.IsVisible = false;
                    RequiredPlaceholderLabel.IsVisible = IsRequired;
                    EntryField.Margin = new Thickness(0);
                    await HiddenLabel.FadeTo(0, 180);
                }

                // Here the error flag is tested before the warning flag. With both set, the field
                // leaves focus with the error look: tomato_red title and input_material_invalid
                // border.
                ValidationLabel.Style = IsError ? ResourceFinder.Get<Style>("validation_text_error") : IsWarning ? ResourceFinder.Get<Style>("validation_text_warning") : null;

                TitleLabel.TextColor = IsError ? ResourceFinder.Get<Color>("tomato_red") : IsWarning ? ResourceFinder.Get<Color>("pumpkin") : ResourceFinder.Get<Color>("dark_gray");

                RoundedView.Style = IsError ? ResourceFinder.Get<Style>("input_material_invalid") : IsWarning ? ResourceFinder.Get<Style>("input_material_warning") : ResourceFinder.Get<Style>("input_material");

                // The clear icon is only offered while the field is focused, so it is hidden
                // whenever focus is lost.
                ClearIcon.IsVisible = false;

                // Raised after the awaited fade, so for an empty field subscribers learn of the
                // unfocus only once the 180 ms animation has finished. The event args name this
                // control, not the inner field.
                Unfocused?.Invoke(this, new FocusEventArgs(this, false));
            };
        }

        private void EntryField_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only a focused field updates the icon, so text set in code while unfocused does not
            // reveal it. This matches the unfocus handler, which keeps the icon hidden.
            if (this.EntryField.IsFocused)
            {
                ClearIcon.IsVisible = !string.IsNullOrEmpty(e.NewTextValue);
            }

            // Passes on the inner field's sender and args unchanged, so subscribers see EntryField
            // as the sender, not this control.
            TextChanged?.Invoke(sender, e);
        }

        public void Handle_Tapped(object sender, EventArgs e)
        {
            // Clearing the text raises EntryField.TextChanged. That handler hides the clear icon
            // if the field is focused and passes the change on through TextChanged.
            EntryField.Text = string.Empty;
        }
    }
}
