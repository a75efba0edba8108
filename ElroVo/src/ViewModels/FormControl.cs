/*
 * Describes one field of a dynamically built form for binding: its id, data type, name and title,
 * its enabled, warning, error and required flags, a validatable string value and untyped options.
 * Each setter returns when the value has not changed. Validation of the value is left to
 * ValidatableObject; this class only holds it.
 */
using ElroVo.Validations;
using MvvmHelpers;
using Xamarin.Forms;

namespace ElroVo.ViewModels
{
    public class FormControl : ObservableObject
    {
        int _id;
        public int Id { get => _id; set { if (_id == value) return; _id = value; OnPropertyChanged(); } }

        string _dataType;
        public string DataType { get => _dataType; set { if (_dataType == value) return; _dataType = value; OnPropertyChanged(); } }

        /// <summary>
        /// Fields start enabled; the other flags start false.
        /// </summary>
        private bool _isEnabled = true;

        public bool IsEnabled { 
            get => _isEnabled; 
            set { 
                if (_isEnabled == value) return; 
                // Because of the early return, SetProperty always sees a real change here and
                // raises IsEnabled; the next call raises the same name again, so listeners get two
                // notifications per change. Value and Options behave the same way.
                SetProperty(ref _isEnabled, value); 
                OnPropertyChanged(); } }

        ValidatableObject<string> _value;
        public ValidatableObject<string> Value { get => _value; set { if (Equals(_value, value)) return; SetProperty(ref _value, value); OnPropertyChanged(); } }

        string _name;
        public string Name { get => _name; set { if (_name == value) return; _name = value; OnPropertyChanged(); } }

        string _title;
        public string Title { get => _title; set { if (_title == value) return; _title = value; OnPropertyChanged(); } }

        bool _isWarning;
        public bool IsWarning { get => _isWarning; set { if (_isWarning == value) return; _isWarning = value; OnPropertyChanged(); } }

        bool _isError;
        public bool IsError { get => _isError; set { if (_isError == value) return; _isError = value; OnPropertyChanged(); } }

        bool _isRequired;
        public bool IsRequired { get => _isRequired; set { if (_isRequired == value) return; _isRequired = value; OnPropertyChanged(); } }

        /// <summary>
        /// Options is typed object, so any consumer has to cast it to whatever shape its control
        /// expects.
        /// </summary>
        object _options;
        public object Options { get => _options; set { if (Equals(_options, value)) return; SetProperty(ref _options, value); OnPropertyChanged(); } }
    }
}
