/*
 * Summary section whose title, item list and error flag raise change notifications when assigned.
 * Its items take their error state from a constraint message.
 */
using System.Collections.Generic;
using Talteto.Shared.ViewModels.Interfaces;
using MvvmHelpers;

namespace Talteto.Shared.ViewModels.DeliverySummary
{
    public class DeliverySummaryQIPViewModel : ObservableObject, IDeliverySummaryViewModel
    {
        private string title = string.Empty;
        private IList<DeliverySummaryQIPItemViewModel> items = new List<DeliverySummaryQIPItemViewModel>();
        private bool hasError;

        public string Title
        {
            get => title;
            set
            {
                if (title == value) return;
                title = value;
                OnPropertyChanged();
            }
        }

        public IList<DeliverySummaryQIPItemViewModel> Items
        {
            get => items;
            set
            {
                // Compares references, so assigning a new list raises a notification but adding to
                // the current list does not.
                if (Equals(items, value)) return;
                items = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Set directly; it is not computed from the items' own HasError values.
        /// </summary>
        public bool HasError
        {
            get => hasError;
            set
            {
                if (hasError == value) return;
                hasError = value;
                OnPropertyChanged();
            }
        }
    }

    public class DeliverySummaryQIPItemViewModel
    {
        public string LongDescr { get; set; }

        public string QipConstraintMessage { get; set; }

        public double? NumVal { get; set; }

        /// <summary>
        /// Any non-empty message, even whitespace, marks the item as in error; null or empty means
        /// no error.
        /// </summary>
        public bool HasError => !string.IsNullOrEmpty(QipConstraintMessage);
    }
}
