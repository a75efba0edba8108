/*
 * Wraps a lookup entry as a temperature zone option that can be toggled active. The constructor
 * copies Key and Value through their setters, and IsActive starts false.
 */
using System;
using Talteto.Models.Shared.Masterdata;
using MvvmHelpers;

namespace ElroVo.ViewModels
{
    public class TemperatureZoneViewModel : ObservableObject
    {
        /// <summary>
        /// lookup must not be null, since its members are read at once. Later reassignments on the
        /// lookup do not reach these properties.
        /// </summary>
        public TemperatureZoneViewModel(LookupEntry lookup)
        {
            Key = lookup.Key;
            Value = lookup.Value;
        }

        private string _key;
        public string Key
        {
            get => _key;
            set
            {
                if (string.Equals(_key, value, StringComparison.Ordinal))
                {
                    return;
                }

                _key = value;
                OnPropertyChanged(nameof(Key));
            }
        }

        private string _value;
        public string Value
        {
            get => _value;
            set
            {
                if (string.Equals(_value, value, StringComparison.Ordinal))
                {
                    return;
                }

                _value = value;
                OnPropertyChanged(nameof(Value));
            }
        }

        private bool _isActive;

        /// <summary>
        /// The constructor does not set this, so every zone starts inactive until a caller sets it.
        /// </summary>
        public bool IsActive
        {
            get => _isActive;
            set
            {
                if (_isActive == value)
                {
                    return;
                }

                _isActive = value;
                OnPropertyChanged(nameof(IsActive));
            }
        }
    }
}
