/*
 * Converts check-and-swipe delivery data between the backend Weblog shape and the app's model
 * shape. ToCheckAndSwipe copies the header and builds one CheckAndSwipeLine per incoming line. It
 * picks each line's CNSId by delivery type and numbers lines that share an SU when they are
 * flagged as multiple SSCC. ToCheckAndSwipeWrapper goes the other way: it keeps only the fields
 * the backend payload carries and sends DeliveryQuantity as RevisedDeliQty. Both keep line order
 * and need a non-null header and a non-null Su on every line.
 */
using Talteto.Models.Restaurant.Deliveries;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Talteto.Backend.Weblog;
using CheckAndSwipeHeader = Talteto.Models.Restaurant.Deliveries.CheckAndSwipeHeader;

namespace Talteto.Shared.Mappings
{
    public static class CheckAndSwipeMappingExtentions
    {
        /// <summary>
        /// These are the CnsType values compared in ToCheckAndSwipe; only the pallet value changes
        /// behaviour there, and any other type takes the distribution line id.
        /// </summary>
        public const string CNSDistDeliType = "DISTDELI";
        public const string CNSPalletDeliType = "PALLETDELI";

        public static Talteto.Models.Restaurant.Deliveries.CheckAndSwipeData ToCheckAndSwipe(this CheckAndSwipe checkAndSwipe)
        {
            Talteto.Models.Restaurant.Deliveries.CheckAndSwipeData ret = new Talteto.Models.Restaurant.Deliveries.CheckAndSwipeData();

            ret.CnsHeader = new CheckAndSwipeHeader()
            {
                CanBeSynced = checkAndSwipe.CnsHeader.CanBeSynced,
                ClocKey = checkAndSwipe.CnsHeader.ClocKey,
                CnsType = checkAndSwipe.CnsHeader.CnsType,
                DeliDate = checkAndSwipe.CnsHeader.DeliDate,
            };

            // Every run of the lambda below shares this list, which records each multiple-SSCC
            // SuKey seen so far, so its count gives a running position; the Select must therefore
            // be enumerated exactly once, which ToList does below.
            IList<string> multipleSSCCList = new List<string>();
            var lines = checkAndSwipe.CnsLines.Select(cns => {
                var multipleSSCCIndex = 0;
                var multipleSSCCTotal = 0;
                // Lines whose flag is null or false keep index and total at zero.
                if (cns.MultipleSscc.HasValue)
                {    
                    if(cns.MultipleSscc.Value)
                    {
                        multipleSSCCList.Add(cns.Su.SuKey);
                        // Example: three lines with SuKey A, all flagged true, get indexes 1, 2
                        // and 3 in input order.
                        multipleSSCCIndex = multipleSSCCList.Count(c => c == cns.Su.SuKey);
                        // The total counts every line with the same SuKey whether or not it is
                        // flagged, so if one of those three lines is unflagged, the two flagged
                        // lines get indexes 1 and 2 and a total of 3.
                        multipleSSCCTotal = checkAndSwipe.CnsLines.Count(c => c.Su.SuKey == cns.Su.SuKey);
                    }
                }

                string cnsId;
                // This reads the type from the header already copied into ret, so PALLETDELI lines
                // take PalletLineId as their id and all other types take DistDeliLineId.
                if(ret.CnsHeader.CnsType == CNSPalletDeliType)
                {
                    cnsId = cns.PalletLineId.ToString();
                }else{
                    cnsId = cns.DistDeliLineId.ToString();
                }           

                return new CheckAndSwipeLine
                {
                    CNSId = cnsId,
                    CNSLineState = cns.CnsLineState,
                    ShowInSeq = cns.ShowInSeq,
                    Sscc = cns.Sscc,
                    SsccDistTempGrpKey = cns.SsccDistTempGrpKey,
                    SumQty = cns.SumQty,
                    QtyCanBeAdjusted = cns.QtyCanBeAdjusted,
                    MultipleSscc = cns.MultipleSscc,
                    MultipleSsccIndex = multipleSSCCIndex,
                    MultipleSsccTotal = multipleSSCCTotal,
                    Bbd = cns.Bbd,
                    CntPosition = cns.CntPosition,
                    DeliveryQuantity = cns.DeliveryQuantity,
                    OrderQuantity = cns.OrderQuantity,
                    InvoicedQuantity = cns.InvoicedQuantity,
                    PalletLineId = cns.PalletLineId,
                    DistDeliId = cns.DistDeliId,
                    DistDeliLineId = cns.DistDeliLineId,
                    Lot = cns.Lot,
                    Su = new SU
                    {
                        CurrencyKey = cns.Su.CurrencyKey,
                        DisplaySuKey = cns.Su.DisplaySuKey,
                        DistTempGrpKey = cns.Su.DistTempGrpKey,
                        SortKey = cns.Su.SortKey,
                        LongDescr = cns.Su.LongDescr,
                        Ind2SUConv = cns.Su.Ind2SUConv,
                        IndUOMKey = cns.Su.IndUOMKey,
                        SuKey = cns.Su.SuKey,
                        SuUOMKey = cns.Su.SuUOMKey,
                        PricePerSU = cns.Su.PricePerSU,
                        WeightPerSU = cns.Su.WeightPerSU
                        }
                    };
                });

            // ToList runs the deferred Select here, filling multipleSSCCList in line order.
            ret.CnsLines = new ObservableCollection<CheckAndSwipeLine>(lines.ToList());

            return ret;
        }

        /// <summary>
        /// Maps the model back to the backend wrapper; per-line fields not listed below, such as
        /// order and invoiced quantities, Bbd and Lot, are not carried.
        /// </summary>
        public static CheckAndSwipeDataWrapper ToCheckAndSwipeWrapper(this Talteto.Models.Restaurant.Deliveries.CheckAndSwipeData checkAndSwipe)
        {
            var ret = new CheckAndSwipeDataWrapper();

            ret.CnsHeader = new CnsHeader()
            {
                CanBeSynced = checkAndSwipe.CnsHeader.CanBeSynced,
                ClocKey = checkAndSwipe.CnsHeader.ClocKey,
                CnsType = checkAndSwipe.CnsHeader.CnsType,
                DeliDate = checkAndSwipe.CnsHeader.DeliDate,
            };

            var lines = checkAndSwipe.CnsLines.Select(line => {
                // Su is reduced to its key alone; the display, price and weight data are dropped.
                return new Talteto.Backend.Weblog.CheckAndSwipeData
                {
                    Sscc = line.Sscc,
                    CnsLineState = line.CNSLineState,
                    DistDeliLineId = line.DistDeliLineId,
                    DistDeliId = line.DistDeliId,
                    PalletLineId = line.PalletLineId,
                    RevisedDeliQty = line.DeliveryQuantity,
                    Su = new SuKey
                    {
                        SuKey1 = line.Su.SuKey,
                    }
                };
            });

            ret.CnsLines = new ObservableCollection<Talteto.Backend.Weblog.CheckAndSwipeData>(lines.ToList());

            return ret;
        }
    }
}
