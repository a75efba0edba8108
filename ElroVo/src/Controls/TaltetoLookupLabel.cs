/*
 * A Xamarin.Forms label that fills its own Text from a lookup service, using SectionKey, SubType
 * and Key as the query. The result is wrapped in Prefix and Suffix and optionally uppercased. Each
 * property setter stores the value, then calls OnPropertyChanged with its own name. The override
 * recomputes Text only for the five properties that shape the query or the wrapping. The lookup
 * service is resolved once and shared by every instance.
 */
using System;
using System.Runtime.CompilerServices;
using Talteto.Shared.Services.Interfaces;
using Xamarin.Forms;

namespace ElroVo.Controls
{
    public class TaltetoLookupLabel : Label
    {
        public string SectionKey
        {
            get => (string)GetValue(SectionKeyProperty);

            set
            {
                // Assigning an equal value returns early, so Text is not recomputed. The
                // comparison is ordinal, so "ok" and "OK" count as different.
                if (string.Equals(SectionKey, value, StringComparison.Ordinal))
                    return;
                
                SetValue(SectionKeyProperty, value);
                OnPropertyChanged();
            }
        }

        public string SubType
        {
            get => (string)GetValue(SubTypeProperty);

            set
            {
                if (string.Equals(SubType, value, StringComparison.Ordinal))
                    return;
                
                SetValue(SubTypeProperty, value);
                OnPropertyChanged();
            }
        }

        public string Key
        {
            get => (string)GetValue(KeyProperty);

            set
            {
                if (string.Equals(Key, value, StringComparison.Ordinal))
                    return;
                
                SetValue(KeyProperty, value);
                OnPropertyChanged();
            }
        }
        
        public bool IsUppercase
        {
            get => (bool)GetValue(IsUppercaseProperty);
            set
            {
                // IsUppercase is not one of the properties that trigger a refresh, so changing it
                // alone leaves the current Text as it is.
                if (IsUppercase == value)
                    return;
                
                SetValue(IsUppercaseProperty, value);
                OnPropertyChanged();
            }
        }
        
        public bool ShowWhenEmpty
        {
            get => (bool)GetValue(ShowWhenEmptyProperty);
            set
            {
                // Like IsUppercase, changing this alone does not rebuild Text; it takes effect at
                // the next change to a key, Prefix or Suffix.
                if (ShowWhenEmpty == value)
                    return;
                
                SetValue(ShowWhenEmptyProperty, value);
                OnPropertyChanged();
            }
        }
        
        // Prefix to add to the String
        public string Prefix
        {
            get => (string)GetValue(PrefixProperty);

            set
            {
                if (string.Equals(Prefix, value, StringComparison.Ordinal))
                    return;
                
                SetValue(PrefixProperty, value);
                OnPropertyChanged();
            }
        }
        
        // Suffix to add to the String
        public string Suffix
        {
            get => (string)GetValue(SuffixProperty);

            set
            {
                if (string.Equals(Suffix, value, StringComparison.Ordinal))
                    return;
                
                SetValue(SuffixProperty, value);
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The service is resolved on the first lookup by any label, not at type load. Later
        /// lookups from every label reuse that instance.
        /// </summary>
        static readonly Lazy<ILookupService> lookupService = new(() => AppContainer.Resolve<ILookupService>(""));
        
        /// <summary>
        /// The string properties default to an empty string. Until SectionKey and Key are set to
        /// non-blank values, no lookup runs.
        /// </summary>
        public static readonly BindableProperty SectionKeyProperty = BindableProperty.Create(
            "SectionKey",
            typeof(string),
            typeof(TaltetoLookupLabel),
            string.Empty,
            BindingMode.TwoWay);

        public static readonly BindableProperty SubTypeProperty = BindableProperty.Create(
            "SubType",
            typeof(string),
            typeof(TaltetoLookupLabel),
            string.Empty,
            BindingMode.TwoWay);

        public static readonly BindableProperty KeyProperty = BindableProperty.Create(
            "Key",
            typeof(string),
            typeof(TaltetoLookupLabel),
            string.Empty,
            BindingMode.TwoWay);

        public static readonly BindableProperty IsUppercaseProperty = BindableProperty.Create(
            "IsUppercase",
            typeof(bool),
            typeof(TaltetoLookupLabel),
            false,
            BindingMode.TwoWay);

        public static readonly BindableProperty ShowWhenEmptyProperty = BindableProperty.Create(
            "ShowWhenEmpty",
            typeof(bool),
            typeof(TaltetoLookupLabel),
            false,
            BindingMode.TwoWay);

        public static readonly BindableProperty PrefixProperty = BindableProperty.Create(
            "Prefix",
            typeof(string),
            typeof(TaltetoLookupLabel),
            string.Empty,
            BindingMode.TwoWay);

        public static readonly BindableProperty SuffixProperty = BindableProperty.Create(
            "Suffix",
            typeof(string),
            typeof(TaltetoLookupLabel),
            string.Empty,
            BindingMode.TwoWay);

        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            // A lookup runs only for these five names. IsUppercase and ShowWhenEmpty are read
            // during the rebuild but never start one.
            if (propertyName is nameof(SectionKey) or nameof(SubType) or nameof(Key) or nameof(Suffix) or nameof(Prefix))
            {
                // SubType may be blank and is passed as is. If SectionKey or Key is null, empty or
                // whitespace, Text keeps its previous value.
                if (!string.IsNullOrWhiteSpace(SectionKey) && !string.IsNullOrWhiteSpace(Key))
                {
                    // The lookup runs on a thread-pool task, and .Result blocks the calling thread
                    // until it returns. Any exception thrown by the service arrives wrapped in an
                    // AggregateException.
                    var keyValue = System.Threading.Tasks.Task.Run(() => lookupService.Value.GetValueForKey(SectionKey, SubType, Key)).Result;

                    // if the translated value does not exist then show the key instead, or nothing when ShowWhenEmpty is set
                    if (string.IsNullOrWhiteSpace(keyValue))
                    {
                        if (ShowWhenEmpty)
                        {
                            // The space between the parts is always inserted. With Prefix "(" and
                            // Suffix ")" the Text is "( )". With both empty it is a single space.
                            Text = IsUppercase ? $"{Prefix} {Suffix}".ToUpperInvariant() : $"{Prefix} {Suffix}";
                        }
                        else
                        {
                            // The raw Key is shown in place of a translation. For example, Key
                            // "save" with empty Prefix and Suffix gives " save ", or " SAVE " when
                            // uppercased.
                            Text = IsUppercase ? $"{Prefix} {Key} {Suffix}".ToUpperInvariant() : $"{Prefix} {Key} {Suffix}";
                        }

                    }
                    else
                    {
                        // ToUpperInvariant ignores the current culture, so casing is the same on
                        // every device locale.
                        Text = IsUppercase ? $"{Prefix} {keyValue} {Suffix}".ToUpperInvariant() : $"{Prefix} {keyValue} {Suffix}";
                    }
                }
            }
        }
    }
}
