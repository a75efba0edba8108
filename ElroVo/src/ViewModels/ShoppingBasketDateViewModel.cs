/*
 * Groups the customer orders of one delivery date for the shopping basket view, with selection and
 * error-grouping flags. CustomerOrders holds the groupings, and FirstGroupItemCount reports the
 * size of the first one.
 */
using System;
using System.Linq;
using MvvmHelpers;

namespace ElroVo.ViewModels
{
    public class ShoppingBasketDateViewModel : ObservableObject
    {
        private DateTime _deliveryDate;

        public DateTime DeliveryDate
        {
            get => _deliveryDate;
            set
            {
                if (DateTime.Equals(_deliveryDate, value))
                {
                    return;
                }

                _deliveryDate = value;
                OnPropertyChanged(nameof(DeliveryDate));
            }
        }

        private bool _isErrorGrouping;

        public bool IsErrorGrouping
        {
            get => _isErrorGrouping;
            set
            {
                if (_isErrorGrouping == value)
                {
                    return;
                }

                _isErrorGrouping = value;
                OnPropertyChanged(nameof(IsErrorGrouping));
            }
        }

        /// <summary>
        /// Counts the items in the first grouping, or gives 0 when the collection is null or empty.
        /// It is raised only when CustomerOrders is replaced, so adding to or editing the existing
        /// collection does not notify it.
        /// </summary>
        public int FirstGroupItemCount =>
            CustomerOrders?.FirstOrDefault()?.Count ?? 0;

        /// <summary>
        /// Starts as an empty collection, so the view can bind before any groups are loaded.
        /// </summary>
        private ObservableRangeCollection<ShoppingBasketGrouping> _customerOrders = new ObservableRangeCollection<ShoppingBasketGrouping>();

        public ObservableRangeCollection<ShoppingBasketGrouping> CustomerOrders
        {
            get => _customerOrders;
            set
            {
                if (Equals(_customerOrders, value))
                {
                    return;
                }

                _customerOrders = value;
                OnPropertyChanged(nameof(FirstGroupItemCount));
                OnPropertyChanged(nameof(CustomerOrders));
            }
        }
        private bool _isSelected;

        public bool IsSelected
        {
            get => _isSelected;
            set
            {
                if (_isSelected == value)
                {
                    return;
                }

                SetProperty(ref _isSelected, value);
                OnPropertyChanged(nameof(IsSelected));
            }
        }
    }
}
