using System.Collections.Generic;
using System.Linq;
using ElroVo.Validations.Interfaces;
using MvvmHelpers;

namespace ElroVo.Validations
{
    /// <summary>
    /// A value with its validation rules: Validate keeps the messages of the rules it fails in
    /// Errors and sets IsValid.
    /// </summary>
    public class ValidatableObject<T> : ObservableObject
    {
        T _value;
        public T Value { get => _value; set => SetProperty(ref _value, value); }

        List<string> _errors = new List<string>();
        public List<string> Errors { get => _errors; set => SetProperty(ref _errors, value); }

        bool _isValid = true;
        public bool IsValid { get => _isValid; set => SetProperty(ref _isValid, value); }

        public List<IValidationRule<T>> Validations { get; } = new List<IValidationRule<T>>();

        public bool Validate()
        {
            Errors = Validations.Where(rule => !rule.Check(Value)).Select(rule => rule.ValidationMessage).ToList();
            IsValid = !Errors.Any();
            return IsValid;
        }
    }
}
