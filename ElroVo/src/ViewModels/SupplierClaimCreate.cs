/*
 * Collects the input for a new supplier claim: employee key, supplier location number, trace and
 * container codes, batch, best-before date, quantities, comments, reception and an images path id.
 * Each setter compares against the stored value and returns on equality; otherwise it stores the
 * value and raises a change. Nothing here checks format, range or presence, so any validation
 * happens wherever the object is read.
 */
using System;
using MvvmHelpers;

namespace ElroVo.ViewModels
{
    public class SupplierClaimCreate : ObservableObject
    {
        private string _employeeKey;

        /// <summary>
        /// Strings are compared ordinally, so values that differ only in case count as a change and
        /// notify.
        /// </summary>
        public string EmployeeKey
        {
            get => _employeeKey;
            set
            {
                if (string.Equals(_employeeKey, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _employeeKey, value);
                OnPropertyChanged(nameof(EmployeeKey));
            }
        }

        private string _supplierGlobalLocationNumber;

        /// <summary>
        /// Kept as a plain string with no length or format check, so whatever is typed or scanned
        /// is stored as is.
        /// </summary>
        public string SupplierGlobalLocationNumber
        {
            get => _supplierGlobalLocationNumber;
            set
            {
                if (string.Equals(_supplierGlobalLocationNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _supplierGlobalLocationNumber, value);
                OnPropertyChanged(nameof(SupplierGlobalLocationNumber));
            }
        }

        private string _globalTraceIdentificationNumber;

        /// <summary>
        /// Like the location number, stored unchecked as a plain string.
        /// </summary>
        public string GlobalTraceIdentificationNumber
        {
            get => _globalTraceIdentificationNumber;
            set
            {
                if (string.Equals(_globalTraceIdentificationNumber, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _globalTraceIdentificationNumber, value);
                OnPropertyChanged(nameof(GlobalTraceIdentificationNumber));
            }
        }

        private string _serialShippingContainerCode;

        /// <summary>
        /// Stored unchecked as a plain string as well.
        /// </summary>
        public string SerialShippingContainerCode
        {
            get => _serialShippingContainerCode;
            set
            {
                if (string.Equals(_serialShippingContainerCode, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _serialShippingContainerCode, value);
                OnPropertyChanged(nameof(SerialShippingContainerCode));
            }
        }

        private string _productionBatch;

        /// <summary>
        /// Free text with no check; null and empty are different values here and both can be
        /// stored.
        /// </summary>
        public string ProductionBatch
        {
            get => _productionBatch;
            set
            {
                if (string.Equals(_productionBatch, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _productionBatch, value);
                OnPropertyChanged(nameof(ProductionBatch));
            }
        }

        /// <summary>
        /// Starts at DateTime.MinValue, so readers see that value until a date is assigned.
        /// DateTime.Equals compares ticks only, so the same instant with a different Kind raises no
        /// change.
        /// </summary>
        private DateTime _bestBeforeDate = DateTime.MinValue;

        public DateTime BestBeforeDate
        {
            get => _bestBeforeDate;
            set
            {
                if (DateTime.Equals(_bestBeforeDate, value))
                {
                    return;
                }

                SetProperty(ref _bestBeforeDate, value);
                OnPropertyChanged(nameof(BestBeforeDate));
            }
        }

        private int? _claimQuantity;

        /// <summary>
        /// Nullable, so null and 0 are distinct values. Nullable.Equals treats two nulls as equal
        /// and returns early.
        /// </summary>
        public int? ClaimQuantity
        {
            get => _claimQuantity;
            set
            {
                if (Nullable.Equals(_claimQuantity, value))
                {
                    return;
                }

                SetProperty(ref _claimQuantity, value);
                OnPropertyChanged(nameof(ClaimQuantity));
            }
        }

        private int? _palletQuantity;

        /// <summary>
        /// Same nullable rule as ClaimQuantity; no link between the two quantities is enforced
        /// here.
        /// </summary>
        public int? PalletQuantity
        {
            get => _palletQuantity;
            set
            {
                if (Nullable.Equals(_palletQuantity, value))
                {
                    return;
                }

                SetProperty(ref _palletQuantity, value);
                OnPropertyChanged(nameof(PalletQuantity));
            }
        }

        private string _userComments;

        /// <summary>
        /// Free text with no length limit set here.
        /// </summary>
        public string UserComments
        {
            get => _userComments;
            set
            {
                if (string.Equals(_userComments, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _userComments, value);
                OnPropertyChanged(nameof(UserComments));
            }
        }

        private string _reception;

        public string Reception
        {
            get => _reception;
            set
            {
                if (string.Equals(_reception, value, StringComparison.Ordinal))
                {
                    return;
                }

                SetProperty(ref _reception, value);
                OnPropertyChanged(nameof(Reception));
            }
        }

        private string _imagesPathGuid;

        /// <summary>
        /// Unlike the other properties, this setter assigns the field directly and raises the
        /// change once. Any string is accepted, and none is generated here.
        /// </summary>
        public string ImagesPathGuid
        {
            get => _imagesPathGuid;
            set
            {
                if (string.Equals(_imagesPathGuid, value, StringComparison.Ordinal))
                {
                    return;
                }

                _imagesPathGuid = value;
                OnPropertyChanged(nameof(ImagesPathGuid));
            }
        }
    }
}
