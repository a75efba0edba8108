/*
 * Holds an editable user profile with change notification and required-field checks. Setting
 * FirstName, LastName or Email recomputes that field's validity flag as non-empty. Each flag
 * setter raises IsValid, so IsValid refreshes as the user types. ImageData and ImageType combine
 * into a data URI in Image, and the remaining fields are stored and notified without checks.
 */
using System;
using MvvmHelpers;

namespace ElroVo.ViewModels
{
    public class ProfileViewModel : ObservableObject
    {
        private string _email;

        private string _firstName;
        
        public string FirstName
        {
            get => _firstName;
            set
            {
                if (string.Equals(_firstName, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _firstName, value);
                // Whitespace-only text counts as valid, because only null or empty strings fail
                // IsNullOrEmpty.
                IsFirstNameValid = !string.IsNullOrEmpty(_firstName);
                OnPropertyChanged(nameof(FirstName));
            }
        }

        private string _lastName;

        public string LastName
        {
            get => _lastName;
            set
            {
                if (string.Equals(_lastName, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _lastName, value);
                IsLastNameValid = !string.IsNullOrEmpty(_lastName);
                OnPropertyChanged(nameof(LastName));
            }
        }
        
        public string Email
        {
            get => _email;
            set
            {
                if (string.Equals(_email, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _email, value);
                IsEmailValid = !string.IsNullOrEmpty(_email);
                OnPropertyChanged(nameof(Email));
            }
        }

        private string _loginEmail;
        /// <summary>
        /// Kept apart from Email and has no validity flag, so it never affects IsValid.
        /// </summary>
        public string LoginEmail
        {
            get => _loginEmail;
            set
            {
                if (string.Equals(_loginEmail, value, StringComparison.Ordinal))
                {
                    return;
                }

                _loginEmail = value;
                OnPropertyChanged(nameof(LoginEmail));
            }
        }

        private string _imageData;
        public string ImageData
        {
            get => _imageData;
            set
            {
                if (string.Equals(_imageData, value, StringComparison.Ordinal))
                {
                    return;
                }

                _imageData = value;
                // Image is derived from both ImageData and ImageType, so each of their setters
                // raises it.
                OnPropertyChanged(nameof(Image));
                OnPropertyChanged(nameof(ImageData));
            }
        }

        private string _imageType;
        public string ImageType
        {
            get => _imageType;
            set
            {
                if (string.Equals(_imageType, value, StringComparison.Ordinal))
                {
                    return;
                }

                _imageType = value;
                OnPropertyChanged(nameof(Image));
                OnPropertyChanged(nameof(ImageType));
            }
        }

        private string _mobilePhoneNumber;
        public string MobilePhoneNumber
        {
            get => _mobilePhoneNumber;
            set
            {
                if (string.Equals(_mobilePhoneNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _mobilePhoneNumber = value;
                OnPropertyChanged(nameof(MobilePhoneNumber));
            }
        }

        private string _phoneNumber;
        public string PhoneNumber
        {
            get => _phoneNumber;
            set
            {
                if (string.Equals(_phoneNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                _phoneNumber = value;
                OnPropertyChanged(nameof(PhoneNumber));
            }
        }

        /// <summary>
        /// Example: ImageType "PNG" and ImageData "abc" give "data:png;base64,abc". A null
        /// ImageType gives "data:;base64,abc", and a null ImageData gives null whatever the type.
        /// </summary>
        public string Image => ImageData == null ? null : $"data:{ImageType?.ToLowerInvariant()};base64,{ImageData}";

        private string _fullName;
        /// <summary>
        /// Stored on its own: no setter here builds it from FirstName or LastName, so it must be
        /// assigned separately.
        /// </summary>
        public string FullName
        {
            get => _fullName;
            set
            {
                if (string.Equals(_fullName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _fullName = value;
                OnPropertyChanged(nameof(FullName));
            }
        }

        /// <summary>
        /// Each flag starts false, so IsValid stays false until all three fields have received
        /// non-empty values.
        /// </summary>
        private bool _isFirstNameValid;
        public bool IsFirstNameValid
        {
            get => _isFirstNameValid;
            set
            {
                if (_isFirstNameValid == value)
                {
                    return;
                }

                _isFirstNameValid = value;
                OnPropertyChanged(nameof(IsValid));
                OnPropertyChanged(nameof(IsFirstNameValid));
            }
        }

        private bool _isLastNameValid;
        public bool IsLastNameValid
        {
            get => _isLastNameValid;
            set
            {
                if (_isLastNameValid == value)
                {
                    return;
                }

                _isLastNameValid = value;
                OnPropertyChanged(nameof(IsValid));
                OnPropertyChanged(nameof(IsLastNameValid));
            }
        }

        private bool _isEmailValid;
        public bool IsEmailValid
        {
            get => _isEmailValid;
            set
            {
                if (_isEmailValid == value)
                {
                    return;
                }

                _isEmailValid = value;
                OnPropertyChanged(nameof(IsValid));
                OnPropertyChanged(nameof(IsEmailValid));
            }
        }

        /// <summary>
        /// Example: FirstName "A" and LastName "B" with an empty Email give false; setting Email to
        /// "x" raises IsValid, which is now true.
        /// </summary>
        public bool IsValid => IsFirstNameValid && IsLastNameValid && IsEmailValid;
    }
}
