/*
 * Converts the backend order views into the restaurant order models. The conversion descends
 * either from a delivery through its order headers, or from a single order through its display
 * groups and lines, down to products, quantity rules and the customer and distribution parts of
 * each header and line. Each conversion returns null for null input and calls the next level's
 * conversion, so a missing branch gives a null property rather than an exception. A nullable
 * backend timestamp is converted with DateTime.ToLocalTime only when present; otherwise the
 * model's date is left untouched.
 */
using System.Linq;
using BackendInterface = Talteto.Backend.Weblog;
using ModelsInterface = Talteto.Models.Restaurant.Orders;

namespace Talteto.Shared.Mappings
{
    public static class OrderMappingExtensions
    {
        /// <summary>
        /// Maps a delivery and its order headers. The headers are appended to the OrderHeaders
        /// collection already on the new model rather than assigned.
        /// </summary>
        public static ModelsInterface.Order ToOrder(this BackendInterface.OrdViewDeli ordViewDeli)
        {
            if (ordViewDeli == null)
            {
                return null;
            }

            var result =  new ModelsInterface.Order
            {
                Id = ordViewDeli.Id,
                CurrencyKey = ordViewDeli.CurrencyKey,
            };

            if (ordViewDeli.Delidate != null)
            {
                // ToLocalTime treats an Unspecified kind as UTC and leaves a Local kind unchanged,
                // so the result is right only when the backend value is UTC or already marked
                // local. A missing date leaves DeliveryDate at the model's default.
                result.DeliveryDate = ordViewDeli.Delidate.Value.ToLocalTime();
            }

            if (ordViewDeli.OrdHeads != null)
            {
                foreach (var orderHead in ordViewDeli.OrdHeads)
                {
                    // Header order follows the backend list; a null entry becomes a null element
                    // because ToOrderHeader returns null for null.
                    result.OrderHeaders.Add(orderHead.ToOrderHeader());
                }
            }

            result.SumLineCountWithQty = ordViewDeli.SumLineCountWithQty;
            result.SumPrice = ordViewDeli.SumPrice;
            
            return result;
        }

        /// <summary>
        /// Maps one order header, including its customer and distribution parts; the delivery date
        /// is converted only when present.
        /// </summary>
        public static ModelsInterface.OrderHeader ToOrderHeader(this BackendInterface.OrdViewOrdHead ordViewOrdHead)
        {
            if (ordViewOrdHead == null)
            {
                return null;
            }

            // The customer and distribution parts are both converted, and either one is null when
            // the backend header lacks it.
            var result = new ModelsInterface.OrderHeader
            {
                Id = ordViewOrdHead.Id,
                CurrencyKey = ordViewOrdHead.CurrencyKey,
                CustOrdGrpKey = ordViewOrdHead.CustOrdGrpKey,
                OrderId = ordViewOrdHead.OrdId,
                OrderKey = ordViewOrdHead.OrdKey,
                OrderType = ordViewOrdHead.OrdType,
                StateKey = ordViewOrdHead.StateKey,
                ViewName = ordViewOrdHead.ViewName,
                CustomerOrder = ordViewOrdHead.Custord.ToCustomerOrderHeader(),
                DistributionOrder = ordViewOrdHead.Distord.ToDistributionOrderHeader(),
                SumLineCountWithQty = ordViewOrdHead.SumLineCountWithQty,
                SumPrice = ordViewOrdHead.SumPrice,
                SumSu = ordViewOrdHead.SumSu,
                Version = ordViewOrdHead.Version
            };


            if (ordViewOrdHead.DeliDate != null)
            {
                result.DeliveryDate = ordViewOrdHead.DeliDate.Value.ToLocalTime();
            }

            return result;
        }

        public static ModelsInterface.CustomerOrderHeader ToCustomerOrderHeader(this BackendInterface.OrdViewCustOrdHead ordViewCustOrdHead)
        {
            if (ordViewCustOrdHead == null)
            {
                return null;
            }

            // CanBeConfirmedSw becomes CanBeConfirmed; OrderDate is set only when the backend date
            // is present.
            var result = new ModelsInterface.CustomerOrderHeader
            {
                CanBeConfirmed = ordViewCustOrdHead.CanBeConfirmedSw
            };

            if (ordViewCustOrdHead.OrdDate != null)
            {
                result.OrderDate = ordViewCustOrdHead.OrdDate.Value.ToLocalTime();
            }

            return result;
        }

        public static ModelsInterface.DistributionOrderHeader ToDistributionOrderHeader(this BackendInterface.OrdViewDistOrdHead ordViewDistOrdHead)
        {
            if (ordViewDistOrdHead == null)
            {
                return null;
            }

            // Only Ponor is carried over, converted to local time when present; otherwise the
            // header keeps its defaults.
            var result = new ModelsInterface.DistributionOrderHeader();

            if (ordViewDistOrdHead.Ponor != null)
            {
                result.Ponor = ordViewDistOrdHead.Ponor.Value.ToLocalTime();
            }

            return result;
        }

        public static ModelsInterface.OrderDetail ToOrderDetail(this BackendInterface.OrdViewSingleOrd orderDetail)
        {
            if (orderDetail == null)
            {
                return null;
            }

            // The header is converted first and stored on the result so it can be handed to each
            // display group below.
            var result = new ModelsInterface.OrderDetail
            {
                OrderHeader = orderDetail.OrdHead.ToOrderHeader()
            };

            if (orderDetail.CustDisplayGrps != null)
            {
                foreach (var custDispGroup in orderDetail.CustDisplayGrps)
                {
                    // Groups are added in backend order to the model's existing DisplayGroups
                    // collection.
                    result.DisplayGroups.Add(custDispGroup.ToOrderDisplayGroup(result.OrderHeader));
                }
            }

            return result;
        }

        /// <summary>
        /// Converts one display group, passing the header argument and the group id on to every
        /// line conversion.
        /// </summary>
        public static ModelsInterface.OrderDisplayGroup ToOrderDisplayGroup(this BackendInterface.OrdViewCustDisplayGrp orderDispGroup, ModelsInterface.OrderHeader header)
        {
            if (orderDispGroup == null)
            {
                return null;
            }

            var displayGroup = new ModelsInterface.OrderDisplayGroup
            {
                DisplayGroupId = orderDispGroup.CustDisplayGrpId
            };

            if (orderDispGroup.OrdLines != null)
            {
                foreach (var orderLine in orderDispGroup.OrdLines)
                {
                    // Each line receives the group's CustDisplayGrpId so it records which group it
                    // belongs to.
                    displayGroup.OrderLines.Add(orderLine.ToOrderLine(header, orderDispGroup.CustDisplayGrpId));
                }
            }

            return displayGroup;
        }

        public static ModelsInterface.OrderLine ToOrderLine(this BackendInterface.OrdViewOrdLine orderLine, ModelsInterface.OrderHeader header, string custDisplayGrpId)
        {
            if (orderLine == null)
            {
                return null;
            }

            // The quantity rules, product, customer line and distribution line each go through
            // their own conversion and come out null when absent.
            return new ModelsInterface.OrderLine
            {
                DisplayGroupId = custDisplayGrpId,
                LineId = orderLine.OrdLineId,
                LineType = orderLine.OrdLineType,
                Origin = orderLine.Origin,
                Version = orderLine.Version,
                StateKey = orderLine.StateKey,
                LineNumber = orderLine.LineNo,
                QuantityRuleSet = orderLine.QtyRuleSet.ToQuantityRuleSet(),
                Product = orderLine.Su.ToOrderProduct(),
                CustomerOrderLine = orderLine.CustOrdLine.ToCustomerOrderLine(),
                DistributionOrderLine = orderLine.DistOrdLine.ToDistributionOrderLine()
            };
        }

        public static ModelsInterface.OrderProduct ToOrderProduct(this BackendInterface.OrdViewSU product)
        {
            if (product == null)
            {
                return null;
            }

            return new ModelsInterface.OrderProduct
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
                IsPushSW = product.IsPushSW,
                IsROPSW = product.IsROPSW,
                SortKey = product.SortKey,
                DisplaySuKey = product.DisplaySuKey
            };
        }

        public static ModelsInterface.QuantityRuleSet ToQuantityRuleSet(this BackendInterface.QtyRuleSet qtyRuleSet)
        {
            if (qtyRuleSet == null)
            {
                return null;
            }

            // MaxQty and MinQty are renamed to MaximumQty and MinimumQty. This conversion is also
            // reused for template lines and for distribution line candidates.
            return new ModelsInterface.QuantityRuleSet
            {
                AddSW = qtyRuleSet.AddSW,
                CutSW = qtyRuleSet.CutSW,
                Factor = qtyRuleSet.Factor,
                FixSW = qtyRuleSet.FixSW,
                MaximumQty = qtyRuleSet.MaxQty,
                MinimumQty = qtyRuleSet.MinQty
            };
        }
        
        public static ModelsInterface.DistributionOrderLine ToDistributionOrderLine(this BackendInterface.OrdViewDistOrdLine distOrdLine)
        {
            if (distOrdLine == null)
            {
                return null;
            }

            var result = new ModelsInterface.DistributionOrderLine
            {
                LastRevisedAmount = distOrdLine.LastRevisedAmount,
                OrderedAmount = distOrdLine.OrderedAmount,
                RevisedAmount = distOrdLine.RevisedAmount,
                TotalUpdates = distOrdLine.TotalUpdates
            };

            if (distOrdLine.Ponor != null)
            {
                result.Ponor = distOrdLine.Ponor.Value.ToLocalTime();
            }

            return result;
        }

        public static ModelsInterface.CustomerOrderLine ToCustomerOrderLine(this BackendInterface.OrdViewCustOrdLine custOrdLine)
        {
            if (custOrdLine == null)
            {
                return null;
            }

            // Only the first user info entry whose category is exactly OrdException, compared
            // case-sensitively, is considered.
            var exception = custOrdLine.UserInfoSet.FirstOrDefault(x => x.InfoCategory == "OrdException");

            // OrderException is null when there is no such entry or its InfoRefKey is NONREC;
            // otherwise its category, reference key and type are copied. For example, if the first
            // matching entry has NONREC, a later matching entry with another key is ignored,
            // because only the first is looked at.
            var result = new ModelsInterface.CustomerOrderLine
            {
                QtyProposed = custOrdLine.QtyProposed,
                QtyCloc = custOrdLine.QtyCloc,
                SafetyStockCoverage = custOrdLine.SafetyStockCoverage,
                Onhand = custOrdLine.Onhand,
                Waste = custOrdLine.Waste,
                Usage7days = custOrdLine.Usage7days,
                UsagePerDay = custOrdLine.UsagePerDay,
                NRecUsageLastMonth = custOrdLine.NRecUsageLastMonth,
                NRecAvgUsage3Month = custOrdLine.NRecAvgUsage3Month,
                OpenQtyDeli = custOrdLine.OpenQtyDeli,
                OrderException = exception == null || exception.InfoRefKey == "NONREC" ? null : new ModelsInterface.UserInfoData
                {
                    InfoCategory = exception.InfoCategory,
                    InfoRefKey = exception.InfoRefKey,
                    InfoRefType = exception.InfoRefType
                }
            };

            // Each of the three dates is converted to local time on its own and only when present.
            if (custOrdLine.PlanDate != null)
            {
                result.PlanDate = custOrdLine.PlanDate.Value.ToLocalTime();
            }

            if (custOrdLine.OnhandPostDate != null)
            {
                result.OnhandPostDate = custOrdLine.OnhandPostDate.Value.ToLocalTime();
            }

            if (custOrdLine.LastDeliveryDate != null)
            {
                result.LastDeliveryDate = custOrdLine.LastDeliveryDate.Value.ToLocalTime();
            }

            return result;
        }

        /// <summary>
        /// Builds a distribution order line candidate from its description, product keys, reference
        /// line id and quantity rules, with Ponor in local time when present.
        /// </summary>
        public static ModelsInterface.DistributionOrderLineCandidate ToDistributionOrderLineCandidate(this BackendInterface.DistOrdLineCandidate distOrdLine)
        {
            if (distOrdLine == null)
            {
                return null;
            }

            var result = new ModelsInterface.DistributionOrderLineCandidate
            {
                LongDescr = distOrdLine.LongDescr,
                QtyRuleSet = distOrdLine.QtyRuleSet.ToQuantityRuleSet(),
                RefDistOrdLineId = distOrdLine.RefDistOrdLineId,
                SuKey = distOrdLine.SuKey,
                DisplaySuKey = distOrdLine.DisplaySuKey
            };

            if (distOrdLine.Ponor != null)
            {
                result.Ponor = distOrdLine.Ponor.Value.ToLocalTime();
            }

            return result;
        }
    }
}
