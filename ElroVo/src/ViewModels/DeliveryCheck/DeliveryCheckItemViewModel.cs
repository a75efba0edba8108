/*
 * Wraps one delivery check line for display, built either from a server check-and-swipe line or
 * from the copy saved on the device. Both constructors flatten their source into the same
 * DeliveryLine and DeliveryProduct shape. Only DeliveryCheckType and IsLockedInCache change
 * afterwards, and each change also announces CheckStatus, which is derived from them and from the
 * line's quantities and lock.
 */
using MvvmHelpers;
using Talteto.Models.Enums;
using Talteto.Models.Restaurant.Deliveries;

namespace ElroVo.ViewModels.DeliveryCheck
{
    /// <summary>
    /// One line of the delivery check: the delivery line (product, quantities), its pallet (SSCC)
    /// and the section (check, issue, done) it is in. ItemID is the check-and-swipe line id.
    /// </summary>
    public class DeliveryCheckItemViewModel : ObservableObject
    {
        DeliveryCheckType deliveryCheckType = DeliveryCheckType.Check;
        bool isLockedInCache;

        /// <summary>
        /// From a server line: GOOD is done, BAD an issue, any other state still to check.
        /// </summary>
        public DeliveryCheckItemViewModel(CheckAndSwipeLine line)
        {
            ItemID = line.CNSId;
            Sscc = line.Sscc;
            // A missing ShowInSeq becomes 0.
            SequenceNumber = line.ShowInSeq ?? 0;
            MultipleSscc = line.MultipleSscc == true;
            // For a pallet split over several SSCCs the display shows position over total: index 2
            // of 3 gives "2/3". Otherwise the SSCC itself is shown.
            SSCCDisplay = MultipleSscc ? $"{line.MultipleSsccIndex}/{line.MultipleSsccTotal}" : line.Sscc;
            QtyCanBeAdjusted = line.QtyCanBeAdjusted == true;
            // ToUpperInvariant makes the match case-insensitive. A null state skips both cases
            // through ?. and keeps the default Check.
            switch (line.CNSLineState?.ToUpperInvariant())
            {
                case "GOOD":
                    deliveryCheckType = DeliveryCheckType.Done;
                    break;
                case "BAD":
                    deliveryCheckType = DeliveryCheckType.Issue;
                    break;
            }
            // A missing SU gives an empty one, so the product fields below take default values
            // instead of throwing.
            var su = line.Su ?? new SU();
            // The SSCC's own temperature group, when present, overrides the SU's. Fields the
            // server line does not carry (versions, line number, FixSW, NeedsClaim) stay at their
            // defaults.
            DeliveryLine = new DeliveryLine
            {
                DeliveryLineId = line.DistDeliLineId?.ToString(),
                DeliveredCases = line.DeliveryQuantity,
                InvoicedCases = line.InvoicedQuantity,
                QtyCanBeAdjusted = line.QtyCanBeAdjusted,
                Product = new DeliveryProduct
                {
                    SuKey = su.SuKey,
                    DisplaySuKey = su.DisplaySuKey,
                    LongDescr = su.LongDescr,
                    SuUOMKey = su.SuUOMKey,
                    IndUOMKey = su.IndUOMKey,
                    Ind2SUConv = su.Ind2SUConv,
                    DistTempGrpKey = line.SsccDistTempGrpKey ?? su.DistTempGrpKey,
                    PricePerSU = su.PricePerSU,
                    CurrencyKey = su.CurrencyKey,
                    SortKey = su.SortKey,
                    WeightPerSU = su.WeightPerSU
                }
            };
        }

        /// <summary>
        /// From the local copy written when the check was saved on the device.
        /// </summary>
        public DeliveryCheckItemViewModel(DeliveryCheckLocalStorageItem item)
        {
            ItemID = item.CNSItemID;
            Sscc = item.Sscc;
            SequenceNumber = item.SequenceNumber;
            MultipleSscc = item.MultipleSscc;
            SSCCDisplay = item.SSCCDisplay;
            deliveryCheckType = item.DeliveryCheckType;
            // A stored item without a line or product loads with empty ones, so partial saves need
            // no null checks below.
            var line = item.DeliveryLine ?? new DeliveryLineLocalStorageItem();
            var product = line.DeliveryProduct ?? new DeliveryProductLocalStorageItem();
            QtyCanBeAdjusted = line.QtyCanBeAdjusted == true;
            // DeliveredCases falls back to the item's own Quantity when the stored line has none.
            DeliveryLine = new DeliveryLine
            {
                DeliveryLineId = line.DeliveryLineId,
                HeaderVersion = line.HeaderVersion,
                Version = line.Version,
                LineNumber = line.LineNumber,
                DeliveredCases = line.DeliveredCases ?? item.Quantity,
                DeliveredCasesVar = line.DeliveredCasesVar,
                InvoicedCases = line.InvoicedCases,
                FixSW = line.FixSW,
                NeedsClaim = line.NeedsClaim,
                QtyCanBeAdjusted = line.QtyCanBeAdjusted,
                Product = new DeliveryProduct
                {
                    SuKey = product.SuKey,
                    DisplaySuKey = product.DisplaySuKey,
                    LongDescr = product.LongDescr,
                    SuUOMKey = product.SuUOMKey,
                    IndUOMKey = product.IndUOMKey,
                    Ind2SUConv = product.Ind2SUConv,
                    DistTempGrpKey = product.DistTempGrpKey,
                    PricePerSU = product.PricePerSU,
                    CurrencyKey = product.CurrencyKey,
                    SortKey = product.SortKey,
                    WeightPerSU = product.WeightPerSU
                }
            };
        }

        public string ItemID { get; }
        public string Sscc { get; }
        public int SequenceNumber { get; }
        public bool MultipleSscc { get; }
        public string SSCCDisplay { get; }
        public bool QtyCanBeAdjusted { get; }
        public DeliveryLine DeliveryLine { get; }

        public DeliveryCheckType DeliveryCheckType
        {
            get => deliveryCheckType;
            set
            {
                // SetProperty returns true only when the value actually changed, so here and in
                // IsLockedInCache, CheckStatus is announced only then.
                if (SetProperty(ref deliveryCheckType, value))
                    OnPropertyChanged(nameof(CheckStatus));
            }
        }

        public bool IsLockedInCache
        {
            get => isLockedInCache;
            set
            {
                if (SetProperty(ref isLockedInCache, value))
                    OnPropertyChanged(nameof(CheckStatus));
            }
        }

        /// <summary>
        /// True when the delivered quantity differs from the invoiced one.
        /// </summary>
        public bool ChangedQuantity => DeliveryLine.DeliveredCases != DeliveryLine.InvoicedCases;

        /// <summary>
        /// A null delivered quantity shows as 0.
        /// </summary>
        public double QuantityToShow => DeliveryLine.DeliveredCases ?? 0;

        /// <summary>
        /// Order matters: a lock wins over everything, then a quantity change, then Done. A GOOD
        /// line delivering 8 of 10 invoiced shows NeedsClaim, not Done; a null delivered quantity
        /// against 10 also counts as changed. An Issue line with matching quantities shows Default.
        /// CheckStatus is only announced from the two setters, so quantity or DeliveryLine lock
        /// changes are not signalled from here.
        /// </summary>
        public CheckStatus CheckStatus =>
            IsLockedInCache || DeliveryLine.IsLocked ? CheckStatus.Locked
            : ChangedQuantity ? CheckStatus.NeedsClaim
            : DeliveryCheckType == DeliveryCheckType.Done ? CheckStatus.Done
            : CheckStatus.Default;
    }
}
