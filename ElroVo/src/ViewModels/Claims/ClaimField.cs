/*
 * Holds one claim form field: its definition (key, data type, sequence, requirement, version), the
 * current Value, display flags and the outcome of validation. Every property raises a change
 * notification through SetProperty, so bound views follow any change. Validate runs each rule in
 * Validations against Value.
 */
using System.Collections.Generic;
using System.Linq;
using ElroVo.Validations.Interfaces;
using MvvmHelpers;

namespace ElroVo.ViewModels.Claims
{
    public class ClaimField : ObservableObject, IClaimField
    {
        int _id;
        public int Id { get => _id; set => SetProperty(ref _id, value); }

        string _key;
        public string Key { get => _key; set => SetProperty(ref _key, value); }

        string _description;
        public string Description { get => _description; set => SetProperty(ref _description, value); }

        int _sequence;
        public int Sequence { get => _sequence; set => SetProperty(ref _sequence, value); }

        bool _isRequired;
        public bool IsRequired { get => _isRequired; set => SetProperty(ref _isRequired, value); }

        int _maxAmountOfReoccurence;
        public int MaxAmountOfReoccurence { get => _maxAmountOfReoccurence; set => SetProperty(ref _maxAmountOfReoccurence, value); }

        string _dataType;
        public string DataType { get => _dataType; set => SetProperty(ref _dataType, value); }

        string _requestText;
        public string RequestText { get => _requestText; set => SetProperty(ref _requestText, value); }

        int _version;
        public int Version { get => _version; set => SetProperty(ref _version, value); }

        object _value;
        public object Value { get => _value; set => SetProperty(ref _value, value); }

        bool _isEnabled = true;
        public bool IsEnabled { get => _isEnabled; set => SetProperty(ref _isEnabled, value); }

        bool _isWarning;
        public bool IsWarning { get => _isWarning; set => SetProperty(ref _isWarning, value); }

        bool _isError;
        public bool IsError { get => _isError; set => SetProperty(ref _isError, value); }

        bool _isValid = true;
        public bool IsValid { get => _isValid; private set => SetProperty(ref _isValid, value); }

        List<string> _errors = new List<string>();
        public List<string> Errors { get => _errors; private set => SetProperty(ref _errors, value); }

        public List<IValidationRule<object>> Validations { get; } = new List<IValidationRule<object>>();

        /// <summary>
        /// Always returns whether every rule passed, but only overwrites Errors and IsValid when
        /// reportIssues is true. A silent check therefore leaves earlier messages on screen. With
        /// no rules it returns true and, when reporting, clears Errors.
        /// </summary>
        public bool Validate(bool reportIssues = false)
        {
            var errors = Validations.Where(rule => !rule.Check(Value)).Select(rule => rule.ValidationMessage).ToList();

            if (reportIssues)
            {
                // ToList gives a new list each time, so SetProperty sees a different reference and
                // raises the change even when the messages are the same.
                Errors = errors;
                IsValid = errors.Count == 0;
            }

            return errors.Count == 0;
        }
    }
}
