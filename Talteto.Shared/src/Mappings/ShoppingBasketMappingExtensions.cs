/*
 * Extension methods that translate shopping-basket data from the backend weblog types into the
 * restaurant basket models. For the basket-to-customer-order update result, they then go on from
 * those models into ObservableCollection-based variants. Larger mappers build their result by
 * calling smaller ones for nested parts: delivery-date headers call date mappers, which call
 * customer-order mappers, which call line, shipping-unit, quantity-rule and customer-order-line
 * mappers. Every method returns null for a null source, so chained calls on missing children yield
 * null. The delivery-date and customer-order loops add whatever each element maps to, null
 * included, while the update-result loops drop null results.
 */
using Talteto.Backend.Weblog;
using Talteto.Models.Restaurant.ShoppingBasket;
using System.Collections.Generic;

namespace Talteto.Shared.Mappings
{
    public static class ShoppingBasketMappingExtensions
    {
        /// <summary>
        /// Copies the basket totals; LineCountWithQty is renamed to LineCountWithQuantity.
        /// </summary>
        public static BasketOrderHeader ToBasketOrderHeader(this BasketOrdHeader header)
        {
            if (header == null)
                return null;

            return new BasketOrderHeader
            {
                CurrencyKey = header.CurrencyKey,
                LineCountWithQuantity = header.LineCountWithQty,
                SumPrice = header.SumPrice,
                SumSU = header.SumSU
            };
        }

        /// <summary>
        /// Builds a new list in source order with one entry per element, so an empty list gives an
        /// empty list. Each element is read directly and must be non-null, while a null QtyRuleSet
        /// or Su on an element maps to null through its own mapper.
        /// </summary>
        public static List<BasketOrderLineVerbose> ToBasketOrderLines(this List<BasketOrdLineVerbose> lines)
        {
            if (lines == null)
                return null;

            var newBasketOrderLine = new List<BasketOrderLineVerbose>();
            foreach (var line in lines)
            {
                newBasketOrderLine.Add(new BasketOrderLineVerbose
                {
                    QuantityOrdered = line.QtyOrd,
                    QuantityRuleSet = line.QtyRuleSet.ToBasketOrderQuantityRuleSet(),
                    Su = line.Su.ToBasketOrderShippingUnit(),
                    Version = line.Version
                });
            }

            return newBasketOrderLine;
        }

        public static BasketOrderDeliveryDatesHeader ToBasketOrderDeliveryDatesHeader(this BasketOrdDeliDatesHeader header)
        {
            if (header == null)
                return null;

            // Add is called on ErrorBasketOrderLines and DeliveryDates straight after
            // construction, so a new BasketOrderDeliveryDatesHeader must already hold both
            // collections.
            var newDeliveryHeader = new BasketOrderDeliveryDatesHeader();

            // Each source list is optional, and a null list leaves the target collection as
            // constructed. A null element maps to null and is still added, so it shows up as a
            // null entry.
            if (header.ErrorBasketOrdLines != null)
                foreach (var errors in header.ErrorBasketOrdLines)
                    newDeliveryHeader.ErrorBasketOrderLines.Add(errors.ToBasketOrderLineError());
            if (header.DeliDates != null)
                foreach (var dates in header.DeliDates)
                    newDeliveryHeader.DeliveryDates.Add(dates.ToBasketOrderDeliveryDate());

            return newDeliveryHeader;
        }

        /// <summary>
        /// Like a verbose line but without the quantity rule set; the shipping unit goes through
        /// ToBasketOrderShippingUnit.
        /// </summary>
        public static BasketOrderLineError ToBasketOrderLineError(this BasketOrdLineError ordError)
        {
            if (ordError == null)
                return null;

            return new BasketOrderLineError
            {
                QuantityOrdered = ordError.QtyOrd,
                Su = ordError.Su.ToBasketOrderShippingUnit(),
                Version = ordError.Version
            };
        }

        public static BasketOrderDeliveryDate ToBasketOrderDeliveryDate(this BasketOrdDeliDate deliDate)
        {
            if (deliDate == null)
                return null;

            // CustomerOrders is added to without being created here, so it must exist on a new
            // BasketOrderDeliveryDate. Each customer order goes through
            // ToBasketOrderCustomerOrder, which in turn maps its lines.
            var newBasketOrderDate = new BasketOrderDeliveryDate();
            if (deliDate.CustOrds != null)
                foreach (var custOrd in deliDate.CustOrds)
                    newBasketOrderDate.CustomerOrders.Add(custOrd.ToBasketOrderCustomerOrder());
            // When Delidate is null, DeliveryDate keeps its default instead of being converted.
            if (deliDate.Delidate.HasValue)
                newBasketOrderDate.DeliveryDate = deliDate.Delidate.Value.ToLocalTime();

            return newBasketOrderDate;
        }

        /// <summary>
        /// Field-for-field copy with renames, such as DetailSUGrpKey to DetailSUGroupKey and
        /// DistTempGrpKey to DistributionTemperatureGroupKey; no value is converted.
        /// </summary>
        public static BasketOrderShippingUnit ToBasketOrderShippingUnit(this BasketOrdShipingUnit shipUnit)
        {
            if (shipUnit == null)
                return null;

            return new BasketOrderShippingUnit
            {
                CurrencyKey = shipUnit.CurrencyKey,
                DetailSUGroupKey = shipUnit.DetailSUGrpKey,
                DistributionTemperatureGroupKey = shipUnit.DistTempGrpKey,
                Ind2SUConv = shipUnit.Ind2SUConv,
                IndUomKey = shipUnit.IndUOMKey,
                LongDescr = shipUnit.LongDescr,
                PricePerSU = shipUnit.PricePerSU,
                SortKey = shipUnit.SortKey,
                SuId = shipUnit.SuId,
                SuKey = shipUnit.SuKey,
                SuUomKey = shipUnit.SuUOMKey,
                DisplaySuKey = shipUnit.DisplaySuKey
            };
        }

        public static BasketOrderCustomerOrder ToBasketOrderCustomerOrder(this BasketOrdCustomerOrder custOrd)
        {
            if (custOrd == null)
                return null;

            var newBasketOrderCustOrder = new BasketOrderCustomerOrder
            {
                CustomerOrderGroupKey = custOrd.CustOrdGrpKey,
                CustomerOrderId = custOrd.CustOrdId
            };

            // These lines are the WithOrderLine variant, so ToBasketOrderLineVerbose also fills
            // CustomerOrderLine, which ToBasketOrderLines never sets.
            if (custOrd.BasketOrdLines != null)
                foreach (var line in custOrd.BasketOrdLines)
                    newBasketOrderCustOrder.BasketOrderLines.Add(line.ToBasketOrderLineVerbose());
            if (custOrd.OrdDate.HasValue)
                newBasketOrderCustOrder.OrderDate = custOrd.OrdDate.Value.ToLocalTime();

            return newBasketOrderCustOrder;
        }

        /// <summary>
        /// Sets the same fields as the list mapping in ToBasketOrderLines plus the linked customer
        /// order line; each nested part maps to null when it is missing.
        /// </summary>
        public static BasketOrderLineVerbose ToBasketOrderLineVerbose(this BasketOrdLineVerboseWithOrderLine ordLine)
        {
            if (ordLine == null)
                return null;

            return new BasketOrderLineVerbose
            {
                QuantityOrdered = ordLine.QtyOrd,
                Su = ordLine.Su.ToBasketOrderShippingUnit(),
                Version = ordLine.Version,
                QuantityRuleSet = ordLine.QtyRuleSet.ToBasketOrderQuantityRuleSet(),
                CustomerOrderLine = ordLine.CustOrdLine.ToBasketOrderCustomerOrderLine()
            };
        }

        public static BasketOrderHeaderWithLine ToBasketOrderHeaderWithLine(this BasketOrdHeaderWithLine basketOrdLine)
        {
            if (basketOrdLine == null)
                return null;

            var newOrdHeader = new BasketOrderHeaderWithLine();

            // Flattens the nested basket line into the header object. Its display key, quantity,
            // shipping-unit id and key, and version are copied only when BasketOrdLine is present;
            // otherwise those properties keep their defaults.
            if (basketOrdLine.BasketOrdLine != null)
            {
                newOrdHeader.DisplaySuKey = basketOrdLine.BasketOrdLine.DisplaySuKey;
                newOrdHeader.QtyOrd = basketOrdLine.BasketOrdLine.QtyOrd;
                newOrdHeader.SuId = basketOrdLine.BasketOrdLine.SuId;
                newOrdHeader.SuKey = basketOrdLine.BasketOrdLine.SuKey;
                newOrdHeader.Version = basketOrdLine.BasketOrdLine.Version;
            }

            // The totals are copied whether or not a nested line was present.
            newOrdHeader.CurrencyKey = basketOrdLine.CurrencyKey;
            newOrdHeader.LineCountWithQuantity = basketOrdLine.LineCountWithQty;
            newOrdHeader.SumPrice = basketOrdLine.SumPrice;
            newOrdHeader.SumSU = basketOrdLine.SumSU;

            return newOrdHeader;
        }

        /// <summary>
        /// Renames the backend switches: AddSW to CanBeAdded, CutSW to CanBeCut and FixSW to
        /// IsFixed. Factor, MaxQty and MinQty are copied as they are.
        /// </summary>
        public static BasketOrderQuantityRuleSet ToBasketOrderQuantityRuleSet(this BasketOrdQtyRuleSet qtyRuleSet)
        {
            if (qtyRuleSet == null)
                return null;

            return new BasketOrderQuantityRuleSet
            {
                CanBeAdded = qtyRuleSet.AddSW,
                CanBeCut = qtyRuleSet.CutSW,
                IsFixed = qtyRuleSet.FixSW,
                Factor = qtyRuleSet.Factor,
                MaximumQuantity = qtyRuleSet.MaxQty,
                MinimumQuantity = qtyRuleSet.MinQty
            };
        }

        public static BasketOrderCustomerOrderLine ToBasketOrderCustomerOrderLine(this BasketOrdCustOrdLine custOrd)
        {
            if (custOrd == null)
                return null;

            return new BasketOrderCustomerOrderLine
            {
                CustomerOrderLineId = custOrd.CustOrdLineId,
                QuantityOrdered = custOrd.QtyOrd,
                Version = custOrd.Version
            };
        }

        /// <summary>
        /// Maps the update result into the basket model: the basket header via ToBasketOrderHeader
        /// and each customer order via ToBasketOrderLinesToCustomerOrder.
        /// </summary>
        public static BasketOrderLinesToCustomerOrderWrapper ToBasketOrderLinesToCustomerOrderWrapper(this UpdateCustomerOrderWithBasketLinesResult wrapper)
        {
            if (wrapper == null)
                return null;

            var returnObject = new BasketOrderLinesToCustomerOrderWrapper
            {
                BasketOrderHeader = wrapper.BasketOrd.ToBasketOrderHeader(),
                CustOrds = new List<BasketOrderLinesToCustomerOrder>()
            };

            // CustOrds is iterated without a check, so it must be non-null. An order maps to null
            // only when its element is null, and such an order is left out rather than added.
            foreach (var ord in wrapper.CustOrds)
            {
                var newOrd = ord.ToBasketOrderLinesToCustomerOrder();
                if (newOrd != null)
                    returnObject.CustOrds.Add(newOrd);
            }

            return returnObject;
        }

        /// <summary>
        /// Second stage, which turns the basket-model wrapper into the variant whose orders live in
        /// an ObservableCollection. The source CustOrds must be non-null, and null mapped orders
        /// are skipped as in the first stage.
        /// </summary>
        public static BasketOrderLinesToCutomerOrderWrapper ToBasketOrderLinesToCutomerOrderWrapper(this BasketOrderLinesToCustomerOrderWrapper wrapper)
        {
            if (wrapper == null)
                return null;
            var returnObject = new BasketOrderLinesToCutomerOrderWrapper
            {
                CustOrds = new System.Collections.ObjectModel.ObservableCollection<BasketOrderLinesToCutomerOrder>()
            };

            foreach (var ord in wrapper.CustOrds)
            {
                var newOrd = ord.ToBasketOrderLinesToCutomerOrder();
                if (newOrd != null)
                    returnObject.CustOrds.Add(newOrd);
            }

            return returnObject;
        }

        /// <summary>
        /// Copies CustOrdId and maps each basket line. BasketOrdLines must be non-null, and null
        /// lines are dropped, so the result can hold fewer lines than the source.
        /// </summary>
        public static BasketOrderLinesToCustomerOrder ToBasketOrderLinesToCustomerOrder(this BasketOrderLinesToCutomerOrderResult order)
        {
            if (order == null)
                return null;
            var returnOrder = new BasketOrderLinesToCustomerOrder
            {
                CustOrdId = order.CustOrdId,
                BasketOrdLines = new List<BasketOrderLineToCustomerOrderLine>()
            };

            foreach (var line in order.BasketOrdLines)
            {
                var newLine = line.ToBasketOrderLineToCustomerOrderLine();
                if (newLine != null)
                    returnOrder.BasketOrdLines.Add(newLine);
            }

            return returnOrder;
        }

        /// <summary>
        /// Mirrors ToBasketOrderLinesToCustomerOrder for the ObservableCollection-based model, with
        /// the same non-null requirement on BasketOrdLines and the same dropping of null lines.
        /// </summary>
        public static BasketOrderLinesToCutomerOrder ToBasketOrderLinesToCutomerOrder(this BasketOrderLinesToCustomerOrder order)
        {
            if (order == null)
                return null;
            var returnOrder = new BasketOrderLinesToCutomerOrder
            {
                CustOrdId = order.CustOrdId,
                BasketOrdLines = new System.Collections.ObjectModel.ObservableCollection<BasketOrderLineToCutomerOrderLine>()
            };

            foreach (var line in order.BasketOrdLines)
            {
                var newLine = line.ToBasketOrderLineToCutomerOrderLine();
                if (newLine != null)
                    returnOrder.BasketOrdLines.Add(newLine);
            }

            return returnOrder;
        }

        /// <summary>
        /// Turns one result line into the basket model, converting the shipping unit and customer
        /// order line to their basic basket types.
        /// </summary>
        public static BasketOrderLineToCustomerOrderLine ToBasketOrderLineToCustomerOrderLine(this BasketOrderLineToCutomerOrderLineResult line)
        {
            if (line == null)
                return null;
            // HasErrors is true for any ReturnClass other than SUCCESS in any letter case, so
            // 'Success' gives false and 'WARNING' gives true. ApiReturnLineInfo and its
            // ReturnClass must be non-null for ToUpperInvariant to run. ReturnText becomes
            // ErrorText whatever the class is.
            return new BasketOrderLineToCustomerOrderLine
            {
                QtyOrd = line.QtyOrd,
                Su = line.Su.ToBasketOrderBasicShippingUnit(),
                CustOrdLine = line.CustOrdLine.ToBasketOrderBasicCustomerOrderLine(),
                Version = line.Version,
                HasErrors = line.ApiReturnLineInfo.ReturnClass.ToUpperInvariant() != "SUCCESS",
                ErrorText = line.ApiReturnLineInfo.ReturnText
            };
        }

        /// <summary>
        /// Converts the shipping unit and customer order line back to ShippingUnitBasic and
        /// CustomerOrderLineBasic; only quantity, those two parts and version are set on the
        /// result.
        /// </summary>
        public static BasketOrderLineToCutomerOrderLine ToBasketOrderLineToCutomerOrderLine(this BasketOrderLineToCustomerOrderLine line)
        {
            if (line == null)
                return null;
            return new BasketOrderLineToCutomerOrderLine
            {
                QtyOrd = line.QtyOrd,
                Su = line.Su.ToShippingUnitBasic(),
                CustOrdLine = line.CustOrdLine.ToCustomerOrderLineBasic(),
                Version = line.Version
            };
        }

        /// <summary>
        /// This method and ToShippingUnitBasic copy the same four fields in opposite directions, so
        /// a shipping unit passed through both comes back with those fields unchanged.
        /// </summary>
        public static BasketOrderBasicShippingUnit ToBasketOrderBasicShippingUnit(this ShippingUnitBasic su)
        {
            if (su == null)
                return null;

            return new BasketOrderBasicShippingUnit
            {
                DisplaySuKey = su.DisplaySuKey,
                LongDescr = su.LongDescr,
                SuId = su.SuId,
                SuKey = su.SuKey
            };
        }

        /// <summary>
        /// Inverse of ToBasketOrderBasicCustomerOrderLine: the id, ordered quantity and version
        /// pass through unchanged in both directions.
        /// </summary>
        public static CustomerOrderLineBasic ToCustomerOrderLineBasic(this BasketOrderBasicCustomerOrderLine line)
        {
            if (line == null)
                return null;

            return new CustomerOrderLineBasic
            {
                CustOrdLineId = line.CustOrdLineId,
                QtyOrd = line.QtyOrd,
                Version = line.Version
            };
        }

        public static ShippingUnitBasic ToShippingUnitBasic(this BasketOrderBasicShippingUnit su)
        {
            if (su == null)
                return null;
            return new ShippingUnitBasic
            {
                DisplaySuKey = su.DisplaySuKey,
                LongDescr = su.LongDescr,
                SuId = su.SuId,
                SuKey = su.SuKey
            };
        }

        /// <summary>
        /// Used by ToBasketOrderLineToCustomerOrderLine on each result line's CustOrdLine.
        /// </summary>
        public static BasketOrderBasicCustomerOrderLine ToBasketOrderBasicCustomerOrderLine(this CustomerOrderLineBasic line)
        {
            if (line == null)
                return null;

            return new BasketOrderBasicCustomerOrderLine
            {
                CustOrdLineId = line.CustOrdLineId,
                QtyOrd = line.QtyOrd,
                Version = line.Version
            };
        }
    }
}
