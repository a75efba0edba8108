/*
 * Converts backend order templates, a header plus its lines, into the restaurant template models,
 * and each line carries its quantity rules and a basic shipping unit. Nullable backend numbers and
 * switches are collapsed with GetValueOrDefault. A missing value therefore arrives as 0 or false
 * and cannot be told apart from a real zero. Quantity rules reuse the conversion from the order
 * mappings, and the shipping unit goes through ToSu here.
 */
using System.Collections.Generic;
using System.Linq;
using BackendInterface = Talteto.Backend.Weblog;
using ModelsInterface = Talteto.Models.Restaurant.OrderTemplates;

namespace Talteto.Shared.Mappings
{
    public static class OrderTemplatesMappingExtensions
    {
        public static ModelsInterface.OrderTemplate ToOrderTemplate(this BackendInterface.CustOrdTempl templ) 
        {
            if (templ == null) 
            {
                return null;
            } 

            // The line list is always created, so a template without lines gets an empty list,
            // never null; a null line in the source becomes a null element.
            List<ModelsInterface.OrderTemplateLine> lines = new List<ModelsInterface.OrderTemplateLine>();

            if (templ.CustOrdTemplLines != null && templ.CustOrdTemplLines.Any()) 
            {
                foreach (var line in templ.CustOrdTemplLines) 
                {
                    lines.Add(line.ToOrderTemplateLine());
                }
            }

            var result = new ModelsInterface.OrderTemplate
            {
                CustOrdTemplHeader = templ.CustOrdTemplHeader.ToOrderTemplateHeader(), 
                CustOrdTemplLines = lines 
            };

            return result;
        }

        public static ModelsInterface.OrderTemplateHeader ToOrderTemplateHeader(this BackendInterface.CustOrdTemplHeader custOrdTemplHeader)
        {
            if (custOrdTemplHeader == null)
            {
                return null;
            }

            // For example, a header with no SumPrice gets SumPrice 0, and a missing template id
            // becomes 0. Text fields, LastOrdDate, SumWeight and Version are copied without
            // defaulting.
            var result = new ModelsInterface.OrderTemplateHeader
            {
                CopyKey = custOrdTemplHeader.CopyKey,
                CurrencyKey = custOrdTemplHeader.CurrencyKey,
                CustOrdTemplId = custOrdTemplHeader.CustOrdTemplId.GetValueOrDefault(),
                DefaultSumPrice = custOrdTemplHeader.DefaultSumPrice.GetValueOrDefault(),
                FirstDisplaySUKey = custOrdTemplHeader.FirstDisplaySUKey,
                FirstSUId = custOrdTemplHeader.FirstSUId,
                FirstSUKey = custOrdTemplHeader.FirstSUKey,
                LastOrdDate = custOrdTemplHeader.LastOrdDate,
                LineCount = custOrdTemplHeader.LineCount.GetValueOrDefault(),
                LongDescr = custOrdTemplHeader.LongDescr,
                PrivacyLevel = custOrdTemplHeader.PrivacyLevel,
                ShortDescr = custOrdTemplHeader.ShortDescr,
                SumLineCountWithQty = custOrdTemplHeader.SumLineCountWithQty.GetValueOrDefault(),
                SumPrice = custOrdTemplHeader.SumPrice.GetValueOrDefault(),
                SumSU = custOrdTemplHeader.SumSU.GetValueOrDefault(),
                SumWeight = custOrdTemplHeader.SumWeight,
                Version = custOrdTemplHeader.Version
            };

            return result;
        }

        public static ModelsInterface.OrderTemplateLine ToOrderTemplateLine(this BackendInterface.CustOrdTemplLine custOrdTemplLine)
        {
            if (custOrdTemplLine == null)
            {
                return null;
            }

            // Ids, quantities, prices and switches default to 0 or false, so a missing
            // PredCustOrdTemplLineId and a stored 0 both arrive as 0. QtyRuleSet and Su use their
            // own conversions and stay null when absent. WeightPerSU, the dates and IsRopSw are
            // copied without defaulting.
            var result = new ModelsInterface.OrderTemplateLine
            {
                ActQtyOrd = custOrdTemplLine.ActQtyOrd.GetValueOrDefault(),
                BasketOrdQty = custOrdTemplLine.BasketOrdQty.GetValueOrDefault(),
                BasketVersion = custOrdTemplLine.BasketVersion,
                CurrencyKey = custOrdTemplLine.CurrencyKey,
                CustOrdTemplId = custOrdTemplLine.CustOrdTemplId.GetValueOrDefault(),
                CustOrdTemplLineId = custOrdTemplLine.CustOrdTemplLineId.GetValueOrDefault(),
                DateMod = custOrdTemplLine.DateMod,
                DefaultQtyOrd = custOrdTemplLine.DefaultQtyOrd.GetValueOrDefault(),
                DeliDate = custOrdTemplLine.DeliDate,
                DetailSUGrpKey = custOrdTemplLine.DetailSUGrpKey,
                DistTempGrpKey = custOrdTemplLine.DistTempGrpKey,
                IsAsrtSW = custOrdTemplLine.IsAsrtSW.GetValueOrDefault(),
                IsImportantSw = custOrdTemplLine.IsImportantSw.GetValueOrDefault(),
                LongDescr = custOrdTemplLine.LongDescr,
                PredCustOrdTemplLineId = custOrdTemplLine.PredCustOrdTemplLineId.GetValueOrDefault(),
                PricePerSU = custOrdTemplLine.PricePerSU.GetValueOrDefault(),
                QtyRuleSet = custOrdTemplLine.QtyRuleSet.ToQuantityRuleSet(), 
                Seq = custOrdTemplLine.Seq.GetValueOrDefault(),
                Su = custOrdTemplLine.Su.ToSu(),
                SuUOMKey = custOrdTemplLine.SuUOMKey,
                UserMod = custOrdTemplLine.UserMod,
                Version = custOrdTemplLine.Version,
                WeightPerSU = custOrdTemplLine.WeightPerSU,
                IsRopSw = custOrdTemplLine.IsRopSw
            };

            return result;
        }

        /// <summary>
        /// Reduces a backend shipping unit to the four fields the basket model keeps: display key,
        /// description, id and key.
        /// </summary>
        public static Talteto.Models.Restaurant.ShoppingBasket.BasketOrderBasicShippingUnit ToSu(this BackendInterface.ShippingUnitBase unit)
        {
            if (unit == null)
            {
                return null;
            }

            return new Talteto.Models.Restaurant.ShoppingBasket.BasketOrderBasicShippingUnit
            {
                DisplaySuKey = unit.DisplaySuKey,
                LongDescr = unit.LongDescr,
                SuId = unit.SuId,
                SuKey = unit.SuKey
            };
        }
    }
}
