/*
 * Extension methods that turn promotion-questionnaire records and return-request details from the
 * backend weblog types into the restaurant returns models. ToPromoReturn builds the top-level
 * object and calls ToPromoReturnHeader for its header, and ToPromoReturnLine calls
 * ToPromoReturnProduct for its product, so a nested graph is mapped by chaining calls. Every
 * mapper except ToCustomerReturn returns null for a null source, so the chained calls pass missing
 * children through as null instead of throwing. Nullable dates are converted to local time only
 * when they have a value; otherwise the target property keeps its default.
 */
using Talteto.Backend.Weblog;
using Talteto.Models.Restaurant.Returns;
using Talteto.Models.Restaurant;
using System;

namespace Talteto.Shared.Mappings
{
    public static class ReturnsExtensions
    {
        /// <summary>
        /// Copies the identity, print-tracking, state and comment fields one to one, and takes the
        /// header from the nested PromoQuest, which may be null.
        /// </summary>
        public static PromoReturn ToPromoReturn(this PromoQuestCloc promo)
        {
            if (promo == null)
                return null;

            // Convert.ToInt64 turns PromoQuestClocid into the long the model expects and throws if
            // the value cannot be represented as a long. PromoQuest.ToPromoReturnHeader is an
            // extension call, so a null PromoQuest yields a null header rather than an exception.
            var newPromoReturn = new PromoReturn
            {
                FirstPrintDate = promo.FirstPrintDate,
                FirstPrintUserKey = promo.FirstPrintUserKey,
                LastPrintDate = promo.LastPrintDate,
                LastPrintUserKey = promo.LastPrintUserKey,
                PromoQuestClocid = Convert.ToInt64(promo.PromoQuestClocid),
                StateKey = promo.StateKey,
                UserComment = promo.UserComment,
                Version = promo.Version,
                ViewName = promo.ViewName,
                PromoReturnHeader = promo.PromoQuest.ToPromoReturnHeader()
            };

            // Only a set pickup date is converted; without one, ReqPickupDate stays at the model's
            // default.
            if (promo.ReqPickupDate.HasValue)
                newPromoReturn.ReqPickupDate = promo.ReqPickupDate.Value.ToLocalTime();

            return newPromoReturn;
        }

        /// <summary>
        /// Copies the descriptive and switch fields directly, then handles each of the six start
        /// and end dates (promotion, questionnaire, return) separately, so a missing date is
        /// skipped rather than converted.
        /// </summary>
        public static PromoReturnHeader ToPromoReturnHeader(this PromoQuestHead promoHead)
        {
            if (promoHead == null)
                return null;

            var newPromoReturnHeader = new PromoReturnHeader
            {
                AllowCommentSw = promoHead.AllowCommentSw,
                AllowPickupDateSelectSw = promoHead.AllowPickupDateSelectSw,
                DistTransGrpKeyList = promoHead.DistTransGrpKeyList,
                LongDescr = promoHead.LongDescr,
                PromoQuestId = promoHead.PromoQuestId,
                PromoQuestKey = promoHead.PromoQuestKey,
                ShortDescr = promoHead.ShortDescr
            };

            if (promoHead.EndPromoPeriod.HasValue)
                newPromoReturnHeader.EndPromoPeriod = promoHead.EndPromoPeriod.Value.ToLocalTime();
            if (promoHead.EndQuestPeriod.HasValue)
                newPromoReturnHeader.EndQuestPeriod = promoHead.EndQuestPeriod.Value.ToLocalTime();
            if (promoHead.EndRetPeriod.HasValue)
                newPromoReturnHeader.EndRetPeriod = promoHead.EndRetPeriod.Value.ToLocalTime();
            if (promoHead.StartPromoPeriod.HasValue)
                newPromoReturnHeader.StartPromoPeriod = promoHead.StartPromoPeriod.Value.ToLocalTime();
            if (promoHead.StartQuestPeriod.HasValue)
                newPromoReturnHeader.StartQuestPeriod = promoHead.StartQuestPeriod.Value.ToLocalTime();
            if (promoHead.StartRetPeriod.HasValue)
                newPromoReturnHeader.StartRetPeriod = promoHead.StartRetPeriod.Value.ToLocalTime();

            return newPromoReturnHeader;
        }

        /// <summary>
        /// Maps a questionnaire detail row to a return line and hands the nested PromoQuestMat to
        /// ToPromoReturnProduct; a missing material gives a null PromoReturnProduct.
        /// </summary>
        public static PromoReturnLine ToPromoReturnLine(this PromoQuestDet promoQuestDet)
        {
            if (promoQuestDet == null)
                return null;

            var newPromoReturnLine = new PromoReturnLine
            {
                FixSw = promoQuestDet.FixSw,
                PromoQuestDetId = promoQuestDet.PromoQuestDetId,
                PromoReturnProduct = promoQuestDet.PromoQuestMat.ToPromoReturnProduct(),
                QtyFcst = promoQuestDet.QtyFcst,
                QtyOrd = promoQuestDet.QtyOrd,
                Version = promoQuestDet.Version,
                QtyExec = promoQuestDet.QtyExec,
                QtyUOMKey = promoQuestDet.QtyUOMKey
            };

            return newPromoReturnLine;
        }

        /// <summary>
        /// Field-for-field copy of the material, including the order limits and the Ind2SUConv and
        /// IndUOMKey pair, with no value converted.
        /// </summary>
        public static PromoReturnProduct ToPromoReturnProduct(this PromoQuestMat promoQuestMat)
        {
            if (promoQuestMat == null)
                return null;

            var newPromoReturnProduct = new PromoReturnProduct
            {
                Id = promoQuestMat.Id,
                LongDescr = promoQuestMat.LongDescr,
                MaxQtyOrd = promoQuestMat.MaxQtyOrd,
                MinQtyOrd = promoQuestMat.MinQtyOrd,
                PromoDays = promoQuestMat.PromoDays,
                PromoQuestMatKey = promoQuestMat.PromoQuestMatKey,
                ShortDescr = promoQuestMat.ShortDescr,
                UomKey = promoQuestMat.UomKey,
                Ind2SUConv = promoQuestMat.Ind2SUConv,
                IndUOMKey = promoQuestMat.IndUOMKey
            };

            return newPromoReturnProduct;
        }

        /// <summary>
        /// Both request and its CustRetReqChildAid are dereferenced, so both must be non-null. The
        /// scanned key becomes Barcode, and ReturnRequestId becomes Id.
        /// </summary>
        public static CustomerReturn ToCustomerReturn(this ReturnRequestDetails request)
        {
            return new CustomerReturn
            {
                Barcode = request.CustRetReqChildAid.ScannedKey,
                Key = request.CustRetReqChildAid.Key,
                Id = request.ReturnRequestId
            };
        }
    }
}
