/*
 * Describes one counted product: name, PosRefId, warehouse, quantities and a not-found flag, each
 * raising PropertyChanged only when given a different value. Warehouse and Quantity are plain data
 * classes without change notification, so edits to their fields reach bound views only when the
 * Warehouse or Quantities property itself is replaced.
 */
using System;
using System.Collections.Generic;
using Talteto.Shared.Extensions;
using MvvmHelpers;

namespace ElroVo.ViewModels.MIT.CountingInfo
{
    public class CountingProductModel : ObservableObject, ICountingInfo
    {

        string name;

        int posRefId;

        Warehouse warehouse;

        IList<Quantity> quantities;

        bool notFound;

        public string Name
        {
            get { return name; }
            set
            {
                if (string.Equals(name, value, StringComparison.Ordinal))
                    return;

                name = value;
                OnPropertyChanged();
            }
        }

        public int PosRefId
        {
            get { return posRefId; }
            set
            {
                if (posRefId == value)
                    return;

                posRefId = value;
                OnPropertyChanged();
            }
        }

        public Warehouse Warehouse
        {
            get { return warehouse; }
            set
            {
                // Warehouse does not override Equals, so this compares references: a new Warehouse
                // with the same Id and Name still raises PropertyChanged.
                if (Equals(warehouse, value))
                    return;

                warehouse = value;
                OnPropertyChanged();
            }
        }

        public IList<Quantity> Quantities
        {
            get { return quantities; }
            set
            {
                // References are compared again, so editing an item inside the current list, such
                // as a Quantity's Value, raises nothing here.
                if (Equals(quantities, value))
                    return;

                quantities = value;
                OnPropertyChanged();
            }
        }

        public bool NotFound
        {
            get { return notFound; }
            set
            {
                if (notFound == value)
                    return;

                notFound = value;
                OnPropertyChanged();
            }
        }

    }

    public class Warehouse
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }

    public class Quantity
    {
        /// <summary>
        /// Nullable, so null stays distinct from 0.
        /// </summary>
        public double? Value { get; set; }

        public string DisplayableName { get; set; }

        public string MeasureCode { get; set; }

        public QuantityType QuantityType { get; set; }

        public bool IsCompleted { get; set; }
    }
}
