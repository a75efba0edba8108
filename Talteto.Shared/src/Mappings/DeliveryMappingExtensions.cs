/*
 * Converts backend delivery data into the app's restaurant and driver models through static
 * extension methods, one for each source type. Each larger mapper builds its target, converts
 * present timestamps to local time, then walks each source list and hands the entries to a smaller
 * mapper. A delivery summary thereby fans out into drivers, barcodes, notes, QIP entries, promo
 * returns and freight groups. The detail path passes values downward: the mapped order group
 * supplies its view name and version to every display group and line, and each display group
 * supplies its id to its lines. No state is kept between calls, and each call builds its targets
 * from its arguments alone.
 */
using System.Collections.Generic;
using Talteto.Backend.Weblog;
using Talteto.Models.Driver;
using Talteto.Models.Restaurant.Deliveries;
using Talteto.Models.Shared.BusinessChangelogs;
using Talteto.Models.Shared.Products;
using Talteto.Shared.Mappings;
using BarcodeInfo = Talteto.Models.Restaurant.Deliveries.BarcodeInfo;
using DelayEvent = Talteto.Models.Driver.DelayEvent;
using DelayReason = Talteto.Models.Driver.DelayReason;
using FreightGroup = Talteto.Models.Restaurant.Deliveries.FreightGroup;
using Note = Talteto.Models.Restaurant.Deliveries.Note;
using NoteImage = Talteto.Models.Restaurant.Deliveries.NoteImage;
using QIPConfiguration = Talteto.Models.Restaurant.Deliveries.QIPConfiguration;
using QIPInfo = Talteto.Models.Restaurant.Deliveries.QIPInfo;
using PromoReturnDto = Talteto.Backend.Driver.PromoReturnDto;

namespace Talteto.Shared.Mappings
{
    /// <summary>
    /// Maps backend delivery types to app models. Every mapper returns null for a null source.
    /// Optional timestamps are converted with ToLocalTime only when they have a value; otherwise
    /// the target keeps its default.
    /// </summary>
    public static class DeliveryMappingExtensions
    {
        /// <summary>
        /// Shares its name with the DeliViewDeli overload. The static type of the argument decides
        /// which overload runs and whether a DeliveryItem or a Delivery comes back.
        /// </summary>
        public static DeliveryItem? ToDelivery(this CustClaimSUDeli? custClaimSUDeli)
        {
            if (custClaimSUDeli == null)
                return null;

            // Keys, the two invoiced quantities and both SU keys are copied unchanged; nothing in
            // this initializer is converted or given a fallback value.
            var returnItem = new DeliveryItem()
            {
                DeliveryKey = custClaimSUDeli.Distdelikey,
                DeliveryLineId = custClaimSUDeli.DistDeliLineId,
                InvoiceCases = custClaimSUDeli.InvoiceCases,
                InvoiceUnits = custClaimSUDeli.InvoiceUnits,
                SuKey = custClaimSUDeli.SuKey,
                DisplaySuKey = custClaimSUDeli.DisplaySuKey,
            };

            if (custClaimSUDeli.Delidate.HasValue) returnItem.DeliveryDate = custClaimSUDeli.Delidate.Value.ToLocalTime();

            return returnItem;
        }


        /// <summary>
        /// Builds a TripInfo from one customer order trip record; unlike most mappers here, it puts
        /// a value in place of a missing field instead of leaving the default.
        /// </summary>
        public static TripInfo? ToTripInfo(this CustOrdTripInfo? custOrdTripInfo)
        {
            if (custOrdTripInfo == null)
                return null;

            // A missing CustOrdId becomes 0. For example, a source id of 42 maps to 42, while null
            // maps to 0 and then cannot be told apart from a real id of 0.
            var returnItem = new TripInfo()
            {
                GroupKey = custOrdTripInfo.CustOrdGrpKey,
                OrderId = custOrdTripInfo.CustOrdId ?? 0,
            };

            // Delivery and order dates are checked separately, so a trip can end up with one date
            // converted and the other left unset.
            if (custOrdTripInfo.DeliDate != null) returnItem.DeliveryDate = custOrdTripInfo.DeliDate.Value.ToLocalTime();
            if (custOrdTripInfo.OrdDate != null) returnItem.OrderDate = custOrdTripInfo.OrdDate.Value.ToLocalTime();

            return returnItem;
        }

        /// <summary>
        /// Builds a Delivery with its delay events and order groups. The Delivery object is created
        /// before its lists are filled because it is itself passed into the order group mapper.
        /// </summary>
        public static Delivery? ToDelivery(this DeliViewDeli? deliViewDeli)
        {
            if (deliViewDeli == null)
                return null;

            // Source fields ending in Sw map to properties without that suffix, for example
            // CameInLateSw to CameInLate; the block list and swipe fields are copied unchanged.
            var returnItem = new Delivery()
            {
                Id = deliViewDeli.Id,
                CameInLate = deliViewDeli.CameInLateSw,
                CanBeConfirmed = deliViewDeli.CanBeConfirmedSw,
                CountBlockList = deliViewDeli.CountBlockList,
                DeliveryId = deliViewDeli.DeliId,
                DeliveryKey = deliViewDeli.DeliKey,
                CheckSwipeState = deliViewDeli.CheckSwipeState,
                CheckSwipeUser = deliViewDeli.CheckSwipeUser,
                DeliReviewedBy = deliViewDeli.DeliReviewedBy,
                ViewName = deliViewDeli.ViewName                
            };

            // The four optional timestamps are converted independently. A source with only
            // Delidate set yields a Delivery whose other three dates stay unset.
            if (deliViewDeli.DeliReviewedAt.HasValue)
                returnItem.DeliReviewedAt = deliViewDeli.DeliReviewedAt.Value.ToLocalTime();
            if (deliViewDeli.CheckSwipeDate.HasValue)
                returnItem.CheckSwipeDate = deliViewDeli.CheckSwipeDate.Value.ToLocalTime();                
            if (deliViewDeli.Delidate.HasValue)
                returnItem.DeliveryDate = deliViewDeli.Delidate.Value.ToLocalTime();
            if (deliViewDeli.ActualArrivalDate.HasValue)
                returnItem.ActualArrivalDate = deliViewDeli.ActualArrivalDate.Value.ToLocalTime();
            // A null entry maps to null and is still added, so DelayEvents keeps the count and
            // order of the source. The same holds for every list filled below.
            if (deliViewDeli.DelayEvents != null)
                foreach (var delay in deliViewDeli.DelayEvents)
                    returnItem.DelayEvents.Add(delay.ToDelayEvent());
            // Each order group reads DeliveryId from the delivery being built. The initializer
            // above has already set it, so this loop must stay after it.
            if (deliViewDeli.OrdGrps != null)
                foreach (var ordGrp in deliViewDeli.OrdGrps)
                    returnItem.OrderGroups.Add(ordGrp.ToDeliveryOrderGroup(returnItem));

            // These two assignments are not read by the order group mapping, so their place after
            // the loops does not matter.
            returnItem.StateKey = deliViewDeli.StateKey;
            // Version is copied as received. ToDeliveryGroup and ToDeliveryLine carry their own
            // version values as DeliveryVersion and HeaderVersion, but this property is not passed
            // to them.
            returnItem.Version = deliViewDeli.Version;

            return returnItem;
        }

        /// <summary>
        /// Maps one delay event and its nested reason. A null reason leaves DelayReason null, and
        /// the event itself is still returned.
        /// </summary>
        public static DelayEvent? ToDelayEvent(this Backend.Weblog.DelayEvent? delay)
        {
            if (delay == null)
                return null;

            // DelayCreatedAt is copied as received, without the local time conversion used for the
            // other timestamps in this file.
            return new DelayEvent()
            {
                DelayCreatedAt = delay.DelayCreatedAt,
                DelayCreatedByUser = delay.DelayCreatedByUser,
                DelayEnteredInApp = delay.DelayEnteredInApp,
                DelayEventId = delay.DelayEventId,
                DelayInitiatedForThisStop = delay.DelayInitiatedForThisStop,
                DelayMinutes = delay.DelayMinutes,
                DelayReason = delay.DelayReason.ToDelayReason()
            };
        }

        /// <summary>
        /// Copies the reason id, key and both descriptions into the driver-side DelayReason that
        /// the using alias at the top selects.
        /// </summary>
        public static DelayReason? ToDelayReason(this Backend.Weblog.DelayReason? reason)
        {
            if (reason == null)
                return null;
            return new DelayReason()
            {
                DelayReasonId = reason.DelayReasonId,
                DelayReasonKey = reason.DelayReasonKey,
                LongDescr = reason.LongDescr,
                ShortDescr = reason.ShortDescr
            };
        }

        /// <summary>
        /// The delivery must not be null, because its DeliveryId is read. The source group's own
        /// delivery id is not used.
        /// </summary>
        public static DeliveryOrderGroup? ToDeliveryOrderGroup(this DeliViewOrdGrp? deliViewOrdGrp, Delivery delivery)
        {
            // Only Id and CustOrdGrpKey are taken from the source group; any other fields it holds
            // are dropped.
            if (deliViewOrdGrp == null)
                return null;

            return new DeliveryOrderGroup
            {
                Id = deliViewOrdGrp.Id,                
                DeliveryId = delivery.DeliveryId, 
                CustomerOrderGroupKey = deliViewOrdGrp.CustOrdGrpKey
            };
        }

        /// <summary>
        /// Entry point of the detail chain: the order group is mapped first, then each display
        /// group, then each line with its product.
        /// </summary>
        public static DeliveryDetail? ToDeliveryDetail(this DeliViewSingleOrdGrp? deliveryDetail)
        {
            if (deliveryDetail == null)
                return null;

            // A null OrdGrp leaves DeliveryGroup null.
            var returnItem = new DeliveryDetail()
            {
                DeliveryGroup = deliveryDetail.OrdGrp.ToDeliveryGroup()
            };

            // Display groups take the view name from the mapped group. OrdGrp therefore has to be
            // present whenever CustDisplayGrps holds entries, or this line throws.
            if (deliveryDetail.CustDisplayGrps != null)
                foreach (var deliveryDisplayGroup in deliveryDetail.CustDisplayGrps)
                    returnItem.DisplayGroups.Add(deliveryDisplayGroup.ToDeliveryDisplayGroup(returnItem.DeliveryGroup, returnItem.DeliveryGroup.ViewName));

            return returnItem;
        }

        /// <summary>
        /// Maps the extended order group. Its ViewName and DeliVersion become the values that
        /// ToDeliveryDetail passes down to every display group and line.
        /// </summary>
        public static DeliveryGroup? ToDeliveryGroup(this DeliViewOrdGrpExtended? deliveryGroup)
        {
            if (deliveryGroup == null)
                return null;

            // DeliVersion lands in DeliveryVersion, which each DeliveryLine later copies as
            // HeaderVersion. For example, a group version of 7 gives every line HeaderVersion 7
            // while each line keeps its own Version.
            var returnItem = new DeliveryGroup()
            {
                CustomerOrderGroupKey = deliveryGroup.CustOrdGrpKey,
                CanBeConfirmed = deliveryGroup.DeliCanBeConfirmedSw,
                DeliveryId = deliveryGroup.DeliId,
                DeliveryKey = deliveryGroup.DeliKey,
                TimeFound = deliveryGroup.DeliTimeFoundSw,
                DeliveryVersion = deliveryGroup.DeliVersion,
                Id = deliveryGroup.Id,
                ViewName = deliveryGroup.ViewName
            };

            if (deliveryGroup.DeliDate.HasValue)
                returnItem.DeliveryDate = deliveryGroup.DeliDate.Value.ToLocalTime();

            return returnItem;
        }

        /// <summary>
        /// The group and view name are only forwarded to ToDeliveryLine. When DeliLines is null or
        /// empty, neither is read, so a null group causes no error inside this method.
        /// </summary>
        public static DeliveryDisplayGroup? ToDeliveryDisplayGroup(this DeliViewCustDisplayGrp? orderDispGroup, DeliveryGroup group, string viewName)
        {
            if (orderDispGroup == null)
                return null;

            var returnItem = new DeliveryDisplayGroup()
            {
                DisplayGroupId = orderDispGroup.CustDisplayGrpId
            };

            // Each line receives this display group's CustDisplayGrpId. A display group with three
            // lines therefore yields three DeliveryLines that share its id as DisplayGroupId.
            if (orderDispGroup.DeliLines != null)
                foreach (var deliLine in orderDispGroup.DeliLines)
                    returnItem.DeliveryLines.Add(deliLine.ToDeliveryLine(group, orderDispGroup.CustDisplayGrpId, viewName));

            return returnItem;
        }

        /// <summary>
        /// The group must not be null, because its DeliveryVersion is read. The display group id
        /// and view name are passed in from the parent and are not read from the line.
        /// </summary>
        public static DeliveryLine? ToDeliveryLine(this DeliViewDeliLine? deliLine, DeliveryGroup group, string? custDisplayGrpId, string viewName)
        {
            if (deliLine == null)
                return null;

            // The null-conditional access makes FixSW null when the line has no QtyRuleSet, and a
            // null Su gives a null Product rather than an error.
            return new DeliveryLine()
            {
                DisplayGroupId = custDisplayGrpId, 
                CustomerClaimStateKey = deliLine.CustClaimStateKey,
                DeliveryLineId = deliLine.DeliLineId,
                DeliveredCases = deliLine.DeliveredCases,
                HeaderVersion = group.DeliveryVersion,
                Version = deliLine.Version,
                InvoicedCases = deliLine.InvoicedCases,
                LineNumber = deliLine.LineNo,
                FixSW = deliLine.QtyRuleSet?.FixSW,
                Product = deliLine.Su.ToDeliveryProduct(),
                StateKey = deliLine.StateKey,
                NeedsClaim = deliLine.NeedsClaim,
                DeliveredCasesVar = deliLine.DeliveredCasesVar,
                ViewName = viewName
            };
        }

        /// <summary>
        /// Copies the SU fields one to one. WeightPerSU is not set here, so a DeliveryProduct made
        /// by this mapper holds its type's default for it.
        /// </summary>
        public static DeliveryProduct? ToDeliveryProduct(this DeliViewSU? product)
        {
            if (product == null)
                return null;

            return new DeliveryProduct
            {
                SuKey = product.SuKey,
                LongDescr = product.LongDescr,
                SuUOMKey = product.SuUOMKey,
                IndUOMKey = product.IndUOMKey,
                Ind2SUConv = product.Ind2SUConv,
                DistTempGrpKey = product.DistTempGrpKey,
                PricePerSU = product.PricePerSU,
                CurrencyKey = product.CurrencyKey,
                RemainBBDDays = product.RemainBBDDays,
                AdditionalProductInfo = product.AdditionalProductInfo,
                SortKey = product.SortKey,                
                DisplaySuKey = product.DisplaySuKey
            };
        }

        /// <summary>
        /// WeightPerSU is carried over from the DeliveryProduct as it stands.
        /// </summary>
        public static Product? ToProduct(this DeliveryProduct? product)
        {
            if (product == null)
                return null;

            // The property names differ only in casing, for example SuUOMKey to SuUomKey and
            // RemainBBDDays to RemainBbdDays; the values pass through unchanged. For a
            // DeliveryProduct built by ToDeliveryProduct, WeightPerSU arrives at its default
            // unless it was set in between.
            return new Product
            {
                SuKey = product.SuKey,
                LongDescr = product.LongDescr,
                SuUomKey = product.SuUOMKey,
                IndUomKey = product.IndUOMKey,
                Ind2SuConv = product.Ind2SUConv,
                DistTempGrpKey = product.DistTempGrpKey,
                PricePerSu = product.PricePerSU,
                CurrencyKey = product.CurrencyKey,
                RemainBbdDays = product.RemainBBDDays,
                AdditionalProductInfo = product.AdditionalProductInfo,
                SortKey = product.SortKey,
                WeightPerSU = product.WeightPerSU
            };
        }

        /// <summary>
        /// Converts one change log entry and spells out the short source names: BusiObj fields
        /// become BusinessObject fields, CtxRef fields become ContextReference fields and Ugen
        /// becomes UserGenerated.
        /// </summary>
        public static BusinessChangelogItem? ToBusinessChangeLogItem(this BusinessChangeLog? changeLog)
        {
            if (changeLog == null)
                return null;

            var returnItem = new BusinessChangelogItem()
            {
                Action = changeLog.Action,
                BusinessObjectAttributes = changeLog.BusiObjAttr,
                BusinessObjectId = changeLog.BusiObjId,
                BusinessObjectType = changeLog.BusiObjType,
                ContextReferenceId = changeLog.CtxRefId,
                ContextReferenceKey = changeLog.CtxRefKey,
                ContextReferenceType = changeLog.CtxRefType,
                InputValue = changeLog.InputValue,
                NewValue = changeLog.NewValue,
                OldValue = changeLog.OldValue,
                Process = changeLog.Process,
                UserGenerated = changeLog.Ugen,
                Id = changeLog.Id
            };

            // Dgen feeds DateGenerated, the only date on a change log item.
            if (changeLog.Dgen != null)
                returnItem.DateGenerated = changeLog.Dgen.Value.ToLocalTime();

            return returnItem;
        }
    
        /// <summary>
        /// The ordered, invoiced and delivered quantities are kept as separate fields; no relation
        /// between them is checked.
        /// </summary>
        public static BlockedDeliveryLine? ToBlockedDeliveryLine(this DeliViewBlockLine? line)
        {
            if (line == null)
                return null;

            var returnItem = new BlockedDeliveryLine()
            {
                BlockType = line.BlockType,
                LongDescription = line.LongDescr,
                QuantityDelivered = line.QtyDeli,
                QuantityInvoiced = line.QtyInvo,
                QuantityOrdered = line.QtyOrd,
                SuKey = line.SuKey,
                UomKey = line.UomKey,
                DisplaySuKey = line.DisplaySuKey
            };

            if (line.DeliDate.HasValue)
                returnItem.DeliveryDate = line.DeliDate.Value.ToLocalTime();

            return returnItem;
        }

        /// <summary>
        /// Assembles the delivery summary in a fixed sequence: scalar fields and configuration,
        /// then the three dates, then each optional list or head object. Each part has its own null
        /// check, so a missing part leaves only that part empty.
        /// </summary>
        public static DeliverySummary? ToDeliverySummary(this DeliverySummaryAggregate? aggregate)
        {
            if (aggregate == null)
                return null;

            // A null QIPConfiguration on the aggregate gives a null configuration here.
            var ds = new DeliverySummary
            {
                AvailableChildAidBags = aggregate.AvailableChildAidBags,
                AvailableOneWayEmpties = aggregate.AvailableOneWayEmpties,
                DeliKey = aggregate.DeliKey,
                DisplayStateKey = aggregate.DisplayStateKey,
                QIPConfiguration = aggregate.QIPConfiguration.ToQIPConfiguration(),
                SuppDCClaimId = aggregate.SuppDCClaimId,
                TrailerId = aggregate.TrailerId,
                TruckId = aggregate.TruckId
            };

            // The three dates are independent. For example, a summary with only PlannedArrivalDate
            // set has DeliDate and ActualArrivalDate left unset.
            if (aggregate.DeliDate != null) ds.DeliDate = aggregate.DeliDate.Value.ToLocalTime();
            if (aggregate.ActualArrivalDate != null) ds.ActualArrivalDate = aggregate.ActualArrivalDate.Value.ToLocalTime();
            if (aggregate.PlannedArrivalDate != null) ds.PlannedArrivalDate = aggregate.PlannedArrivalDate.Value.ToLocalTime();

            // Driver entries are converted with ToDriver and added in source order.
            if (aggregate.Drivers != null)
                foreach (var item in aggregate.Drivers)
                    ds.Drivers.Add(item.ToDriver());

            // Only the Barcode of each empty is kept. The entry is read directly, so a null entry
            // here throws, unlike the lists mapped through null-checking mappers.
            // AvailableOneWayEmpties above is copied as given and is not derived from this list's
            // count.
            if (aggregate.OneWayEmpties != null)
                foreach (var item in aggregate.OneWayEmpties)
                    ds.OneWayEmpties.Add(new BarcodeInfo() { Barcode = item.Barcode });

            // Child aid bags follow the same rule: only the Barcode is kept, entries must not be
            // null, and AvailableChildAidBags is not computed from them.
            if (aggregate.ChildAidBags != null)
                foreach (var item in aggregate.ChildAidBags)
                    ds.ChildAidBags.Add(new BarcodeInfo() { Barcode = item.Barcode });

            // The head's Sum is copied from the source and not recomputed from the Sums of its
            // lines, so a head Sum of 50 stays 50 whatever the lines add up to.
            if (aggregate.UnloadRaHead != null)
            {
                var unloadRaHead = new UnloadRaHead()
                {
                    CurrencyKey = aggregate.UnloadRaHead.CurrencyKey,
                    Sum = aggregate.UnloadRaHead.Sum
                };

                // UnloadRas must not be null once UnloadRaHead is present; a null list throws
                // here.
                foreach (var unloadRa in aggregate.UnloadRaHead.UnloadRas)
                    unloadRaHead.UnloadRas.Add(new UnloadRa()
                    {
                        CurrencyKey = unloadRa.CurrencyKey,
                        DistRaId = unloadRa.DistRaId,
                        DistRaKey = unloadRa.DistRaKey,
                        DistRaLongDescr = unloadRa.DistRaLongDescr,
                        PicturePath = unloadRa.PicturePath,
                        PlannedQtyUnload = unloadRa.PlannedQtyUnload,
                        Price = unloadRa.Price,
                        QtyUnload = unloadRa.QtyUnload,
                        Sum = unloadRa.Sum,
                        UomKey = unloadRa.UomKey
                    });

                // The head is attached only after all its lines are added. When UnloadRaHead is
                // null, the summary's property is not touched.
                ds.UnloadRaHead = unloadRaHead;
            }

            // The pickup head follows the unload head: currency and Sum are copied as given, and
            // the lines are added before the head is attached.
            if (aggregate.PickupRaHead != null)
            {
                var pickupRaHead = new PickupRaHead()
                {
                    CurrencyKey = aggregate.PickupRaHead.CurrencyKey,
                    Sum = aggregate.PickupRaHead.Sum
                };

                // PickupRas must not be null once PickupRaHead is present. Pickups have no planned
                // quantity, so only QtyUnload is copied.
                foreach (var pickupRa in aggregate.PickupRaHead.PickupRas)
                    pickupRaHead.PickupRas.Add(new PickupRa()
                    {
                        CurrencyKey = pickupRa.CurrencyKey,
                        DistRaId = pickupRa.DistRaId,
                        DistRaKey = pickupRa.DistRaKey,
                        DistRaLongDescr = pickupRa.DistRaLongDescr,
                        PicturePath = pickupRa.PicturePath,
                        Price = pickupRa.Price,
                        QtyUnload = pickupRa.QtyUnload,
                        Sum = pickupRa.Sum,
                        UomKey = pickupRa.UomKey
                    });

                ds.PickupRaHead = pickupRaHead;
            }

            // Store feedback notes go through ToNote, so each note needs a non-null NoteImageUrls
            // list.
            if (aggregate.StoreFeedback != null)
                foreach (var note in aggregate.StoreFeedback)
                    ds.StoreFeedback.Add(note.ToNote());

            // Promo returns are mapped one by one through ToPromoReturn, so a null entry adds a
            // null.
            if (aggregate.PromoReturns != null)
                foreach (var pr in aggregate.PromoReturns)
                    ds.PromoReturns.Add(pr.ToPromoReturn());

            // Each QIP entry goes through ToQIPInfo, so its QipNotes list and each note's image
            // list must be present.
            if (aggregate.QIP != null)
                foreach (var qip in aggregate.QIP)
                    ds.QIP.Add(qip.ToQIPInfo());

            if (aggregate.Signature != null)
            {
                // The signature image is kept as the Base64 string received; it is not decoded or
                // checked here.
                ds.Signature = new SignatureInfo()
                {
                    SignatureBase64 = aggregate.Signature.SignatureBase64,
                    SignatureComment = aggregate.Signature.SignatureComment,
                    SignedBy = aggregate.Signature.SignedBy
                };

                // The sign date is set after the object is created and stays at its default when
                // absent.
                if (aggregate.Signature.SignDate != null)
                    ds.Signature.SignDate = aggregate.Signature.SignDate.Value.ToLocalTime();
            }

            // Freight groups go through ToFreightGroup, whose casts require each group's SSCC
            // collections to implement IList<string>.
            if (aggregate.Freight != null)
                foreach (var freightGroup in aggregate.Freight)
                    ds.Freight.Add(freightGroup.ToFreightGroup());

            return ds;
        }

        public static PromoReturn? ToPromoReturn(this PromoReturnDto? pr)
        {
            if (pr == null)
                return null;

            // StartRetPeriod and EndRetPeriod are copied as received, with no local time
            // conversion.
            var promoReturn = new PromoReturn
            {
                EndRetPeriod = pr.EndRetPeriod,
                LongDescr = pr.LongDescr,
                QuestId = pr.QuestId,
                ShortDescr = pr.ShortDescr,
                StartRetPeriod = pr.StartRetPeriod
            };

            // ReturnableGoods must not be null. Only the outer PromoReturnDto is checked for null.
            foreach (var item in pr.ReturnableGoods)
                promoReturn.ReturnableGoods.Add(new ReturnableGood()
                {
                    Ind2suConv = item.Ind2suConv,
                    IndUomKey = item.IndUomKey,
                    LongDescr = item.LongDescr,
                    MatKey = item.MatKey,
                    PromoQuestDetId = item.PromoQuestDetId,
                    PromoQuestMatId = item.PromoQuestMatId,
                    QtyOrd = item.QtyOrd,
                    QtyReturned = item.QtyReturned,
                    ShortDescr = item.ShortDescr,
                    QtyUomKey = item.QtyUomKey,
                    UomKey = item.UomKey
                });

            return promoReturn;
        }

        /// <summary>
        /// The SSCC lists are not copied.
        /// </summary>
        public static FreightGroup? ToFreightGroup(this Backend.Weblog.FreightGroup? freight)
        {
            if (freight == null)
                return null;

            // The explicit casts succeed when a source collection implements IList<string> or is
            // null. Any other collection type throws InvalidCastException here.
            return new FreightGroup()
            {
                TemperatureZone = freight.TemperatureZone,
                PlannedSsccs = (IList<string>)freight.PlannedSsccs,
                Ssccs = (IList<string>)freight.Ssccs
            };
        }

        /// <summary>
        /// Maps one QIP answer with its notes. NumVal and the constraint message are copied as
        /// given.
        /// </summary>
        public static QIPInfo? ToQIPInfo(this Backend.Weblog.QIPInfo? qip)
        {
            if (qip == null)
                return null;

            var returnItem = new QIPInfo()
            {
                LongDescr = qip.LongDescr,
                NumVal = qip.NumVal,
                QipConstraintMessage = qip.QipConstraintMessage,
                TrxCfgQuestKey = qip.TrxCfgQuestKey,
                TrxCfgTaskType = qip.TrxCfgTaskType,
                TrxQuestId = qip.TrxQuestId
            };

            // QipNotes must not be null. Each note is mapped through ToNote, which has the same
            // rule for its image list.
            foreach (var note in qip.QipNotes)
                returnItem.QipNotes.Add(note.ToNote());

            return returnItem;
        }

        public static Models.Restaurant.Deliveries.Note? ToNote(this Backend.Weblog.Note? note)
        {
            if (note == null)
                return null;

            // Only the comment text and the image list are carried over to the new note.
            var returnItem = new Note()
            {
                NoteComment = note.NoteComment
            };

            // NoteImageUrls must not be null. Every image entry is copied into a new NoteImage, so
            // no image object is shared with the backend object.
            foreach (var url in note.NoteImageUrls)
            {
                returnItem.NoteImageUrls.Add(new NoteImage()
                {
                    Description = url.Description,
                    Extension = url.Extension,
                    SasUrl = url.SasUrl,
                    Url = url.Url
                });
            }

            return returnItem;
        }

        /// <summary>
        /// Only the list of available QIP types is transferred. A source with an empty list gives a
        /// non-null configuration with an empty AvailableQIPTypes, which differs from the null
        /// returned for a null source.
        /// </summary>
        public static QIPConfiguration? ToQIPConfiguration(this Backend.Weblog.QIPConfiguration? qip)
        {
            if (qip == null)
                return null;

            var returnItem = new QIPConfiguration();
            // AvailableQIPTypes must not be null. The items are added one by one to the model's
            // own collection, so later changes to either list do not affect the other.
            foreach (var item in qip.AvailableQIPTypes)
                returnItem.AvailableQIPTypes.Add(item);

            return returnItem;
        }
    }
}
