/*
 * Converts backend shipping units into shared product models and logistics records. The product
 * conversion copies most fields directly and defaults the weight-based switch to false when
 * missing. It also converts the layer quantity to an int and tidies the long description by
 * collapsing repeated spaces.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using BackendInterface = Talteto.Backend.Weblog;
using ModelsInterface = Talteto.Models.Shared.Products;

namespace Talteto.Shared.Mappings
{
    public static class ProductMappingExtensions
    {
        public static ModelsInterface.Product ToProduct(this BackendInterface.ActiveShippingUnit product)
        {
            if (product == null)
            {
                return null;
            }

            // For OrdLayerQty, Convert.ToInt32 gives 0 for a null value. A fractional number is
            // rounded to the nearest integer with halves going to even, so 2.5 becomes 2 and 3.5
            // becomes 4.
            var productNew = new ModelsInterface.Product
            {
                BasketOrderQuantity = product.BasketOrdQty,
                BasketVersion = product.BasketVersion,
                CanBeOrderedsw = product.CanBeOrderedSW,
                CustOrdGrpKey = product.CustOrdGrpKey,
                IsPushsw = product.IsPushSW,
                IsRopsw = product.IsROPSW,
                IsAsrtsw = product.IsAsrtSW,
                MaxIndClaimQty = product.MaxIndClaimQty,
                MaxSuClaimQty = product.MaxSUClaimQty,
                MinOrdQty = product.MinOrdQty,
                SortKey = product.SortKey,
                SuUomKey = product.SuUOMKey,
                IndUomKey = product.IndUOMKey,
                Ind2SuConv = product.Ind2SUConv,
                DistTempGrpKey = product.DistTempGrpKey,
                DetailSuGrpKey = product.DetailSUGrpKey,
                PricePerSu = product.PricePerSU,
                CurrencyKey = product.CurrencyKey,
                OrdLayerQty = Convert.ToInt32(product.OrdLayerQty),
                MainSuGrpKey = product.MainSUGrpKey,
                SubSuGrpKey = product.SubSUGrpKey,
                DistTransGrpKey = product.DistTransGrpKey,
                RemainBbdDays = product.RemainBBDDays,
                AdditionalProductInfo = product.AdditionalProductInfo,
                SuKey = product.SuKey,
                SuId = product.SuId,
                DisplaySuKey = product.DisplaySuKey,
                CustOrdAddSw = product.CustOrdAddSW,
                IsWeightBasedSW = product.IsWeightBasedSW.GetValueOrDefault(),
            };

            var titelString = product.LongDescr;
            var options = RegexOptions.None;
            // The pattern matches runs of two or more space characters only, so tabs and single
            // leading or trailing spaces survive; "Beef  Stew   5kg" becomes "Beef Stew 5kg".
            var regex = new Regex("[ ]{2,}", options);
            // A null description stays null instead of being passed to Replace, which would throw.
            productNew.LongDescr = titelString == null ? null : regex.Replace(titelString, " ");

            return productNew;
        }

        public static ModelsInterface.ProductLogistics ToProductLogistics(this BackendInterface.ActiveSULogisticsInfo infos)
        {
            if (infos == null)
            {
                return null;
            }

            // Copies head and line identification, delivery date and quantity unchanged.
            return new ModelsInterface.ProductLogistics
            {
                LineType = infos.LineType,
                HeadType = infos.HeadType,
                LineId = infos.LineId,
                HeadId = infos.HeadId,
                HeadKey = infos.HeadKey,
                DeliDate = infos.DeliDate,
                Qty = infos.Qty,
            };
        }
    }
}
