using System;
using MvvmHelpers;
using Talteto.Models.Enums;

namespace Talteto.Shared.Controls
{
    /// <summary>
    /// One row of a TaltetoSorter: the field it sorts on, its shown Title and its current
    /// direction (None when the list is not sorted on this field).
    /// </summary>
    public class SortOption : ObservableObject
    {
        public SortOption(Enum sortField, string title, SortDirection sortDirection)
        {
            SortField = sortField;
            Title = title;
            this.sortDirection = sortDirection;
        }

        public Enum SortField { get; }

        public string Title { get; }

        SortDirection sortDirection;
        public SortDirection SortDirection
        {
            get => sortDirection;
            set => SetProperty(ref sortDirection, value);
        }
    }
}
