// Stands in for the Talteto Weblog API: assortment, basket, orders, deliveries, delivery check,
// claims, templates, news, documents, calendar, returns and GDPR for one restaurant, the one named
// in the TaltetoContext header of each call.
using System.Collections.ObjectModel;
using Talteto.Backend;
using Talteto.Backend.Weblog;

namespace TaltetoApi
{
    public partial class Api
    {
        private const string Currency = "EUR";

        private static ObservableCollection<T> List<T>(IEnumerable<T> items) => new ObservableCollection<T>(items);

        private static ApiReturnInfo Info(bool ok, string text) => new ApiReturnInfo
        {
            ReturnId = Guid.NewGuid().ToString("N"), ReturnClass = ok ? "SUCCESS" : "ERROR", ReturnCode = ok ? "0" : "1",
            ReturnText = text, ReturnDgen = DateTime.UtcNow.ToString("o")
        };

        /// <summary>The ApiResponseOf... envelope: ApiReturnInfo and ApiReturnObject.</summary>
        private static object Ok(object value, string text = "OK") => new { apiReturnInfo = Info(true, text), apiReturnObject = value };
        private static object Fail(string text) => new { apiReturnInfo = Info(false, text), apiReturnObject = (object)null };

        private Product P(string suKey) => _store.Product(suKey) ?? new Product { SuKey = suKey, SuId = suKey, LongDescr = suKey };

        private static QtyRuleSet Rules(Product p) => new QtyRuleSet { MinQty = p.MinQty, MaxQty = p.MaxQty, Factor = p.Factor, FixSW = false, AddSW = true, CutSW = true };

        private ActiveShippingUnit ActiveSu(Restaurant r, Product p)
        {
            var basket = r.Basket.FirstOrDefault(l => l.SuKey == p.SuKey);
            return new ActiveShippingUnit
            {
                SuKey = p.SuKey, DisplaySuKey = p.SuKey, SuId = p.SuId, LongDescr = p.LongDescr, SuUOMKey = p.SuUom, IndUOMKey = p.IndUom,
                Ind2SUConv = p.Ind2Su, DistTempGrpKey = p.Temp, DetailSUGrpKey = p.SubGroup, PricePerSU = p.Price, CurrencyKey = Currency,
                MainSUGrpKey = p.MainGroup, SubSUGrpKey = p.SubGroup, DistTransGrpKey = p.Temp, CustOrdGrpKey = p.Group, SortKey = p.SuKey,
                RemainBBDDays = p.Bbd, AdditionalProductInfo = p.Info, WeightPerSU = p.Weight, IsAsrtSW = true, CanBeOrderedSW = true,
                CustOrdAddSW = true, MinOrdQty = p.MinQty, OrdLayerQty = p.Factor, IsPushSW = false, IsROPSW = false, IsInFreeOrder = false, IsWeightBasedSW = false,
                MaxSUClaimQty = 50, MaxIndClaimQty = 50 * p.Ind2Su, BasketOrdQty = basket?.Qty, BasketVersion = basket?.Version,
                OrdQty = OpenOrders(r).SelectMany(o => o.Lines).Where(l => l.SuKey == p.SuKey).Sum(l => l.Qty)
            };
        }

        private static IEnumerable<Order> OpenOrders(Restaurant r) =>
            r.Orders.Where(o => o.Type == "CUSTORD" && o.State == "OPEN" && o.OrdDate > DateTime.UtcNow);

        public void MapWeblog()
        {
            MapWeblogMasterData();
            MapWeblogBasket();
            MapWeblogOrders();
            MapWeblogDeliveries();
            MapWeblogClaims();
            MapWeblogContent();
            MapWeblogReturns();
        }

        // ---------------------------------------------------------------- master data, assortment
        private void MapWeblogMasterData()
        {
            Route("weblog", ApiRoutes.Weblog.ConnectLookup_GetLookupList, c => _store.Seed.Lookups);
            Route("weblog", ApiRoutes.Weblog.ConnectCustClaim_GetCustClaimMasterData, c => _store.Seed.ClaimMasterData);
            Route("weblog", ApiRoutes.Weblog.ConnectActiveMaterial_GetActiveMaterialList, c => new ActiveSUList
            {
                ActiveSUs = List(_store.Seed.Products.Select(p => ActiveSu(c.Rest, p))),
                NextRefreshTime = DateTime.UtcNow.Date.AddDays(1)
            });
            // The product with what is ordered or delivered of it in the coming days.
            Route("weblog", ApiRoutes.Weblog.ConnectProduct_GetProductBySuKey, c =>
            {
                var p = _store.Product(c.S("suKey"));
                if (p == null) return new Reply(404, new { error = "unknown product" });
                var until = DateTime.UtcNow.Date.AddDays(c.I("days") > 0 ? c.I("days") : 14);
                var infos = c.Rest.Orders.Where(o => o.DeliDate >= DateTime.UtcNow.Date && o.DeliDate <= until)
                    .SelectMany(o => o.Lines.Where(l => l.SuKey == p.SuKey && l.Qty > 0).Select(l => new ActiveSULogisticsInfo
                    {
                        LineType = o.Type + "LINE", HeadType = o.Type, LineId = l.Id.ToString(), HeadId = o.Id.ToString(), HeadKey = o.Key,
                        DeliDate = o.DeliDate, Qty = l.Qty
                    }))
                    .Concat(c.Rest.Deliveries.Where(d => d.State != "CLOSED" && d.Date <= until)
                        .SelectMany(d => d.Lines.Where(l => l.SuKey == p.SuKey).Select(l => new ActiveSULogisticsInfo
                        {
                            LineType = "DISTDELILINE", HeadType = "DISTDELI", LineId = l.Id.ToString(), HeadId = d.Id.ToString(), HeadKey = d.Key,
                            DeliDate = d.Date, Qty = l.Invoiced
                        })));
                return new ActiveSUWithLogisticsInfo { ActiveShippingUnit = ActiveSu(c.Rest, p), ActiveSULogisticsInfos = List(infos.OrderBy(i => i.DeliDate)) };
            });
            Route("weblog", ApiRoutes.Weblog.ConnectProduct_GetGetDeliveriesForProduct, c => new CustOrdTripInfoList
            {
                CustOrdTripInfoList1 = List(c.Rest.Orders.Where(o => o.Type == "CUSTORD" && o.Lines.Any(l => l.SuKey == c.S("suKey")))
                    .OrderBy(o => o.DeliDate)
                    .Select(o => new CustOrdTripInfo { CustOrdId = o.Id, DeliDate = o.DeliDate, OrdDate = o.OrdDate, CustOrdGrpKey = o.Group }))
            });
        }

        // ---------------------------------------------------------------- basket
        /// <summary>The open customer order a product of this group goes into: the first whose order deadline is still ahead.</summary>
        private static Order BasketOrder(Restaurant r, Product p) =>
            OpenOrders(r).Where(o => o.Group == p.Group).OrderBy(o => o.DeliDate).FirstOrDefault();

        private BasketOrdHeader BasketSums(Restaurant r)
        {
            var lines = r.Basket.Where(l => l.Qty > 0).ToList();
            return new BasketOrdHeader
            {
                LineCountWithQty = lines.Count, SumSU = (int)lines.Sum(l => l.Qty), SumPrice = lines.Sum(l => l.Qty * P(l.SuKey).Price),
                CurrencyKey = Currency, SumWeight = Weight(lines)
            };
        }

        private string Weight(IEnumerable<Line> lines) =>
            lines.Sum(l => l.Qty * (double.TryParse(P(l.SuKey).Weight, System.Globalization.NumberStyles.Any,
                System.Globalization.CultureInfo.InvariantCulture, out var w) ? w : 0)).ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) + " kg";

        private object BasketLineReply(Restaurant r, Line line)
        {
            var p = P(line.SuKey);
            var sums = BasketSums(r);
            return Ok(new BasketOrdHeaderWithLine
            {
                BasketOrdLine = new BasketOrdLine { SuKey = p.SuKey, DisplaySuKey = p.SuKey, SuId = p.SuId, QtyOrd = line.Qty, Version = line.Version },
                LineCountWithQty = sums.LineCountWithQty, SumSU = sums.SumSU, SumPrice = sums.SumPrice, CurrencyKey = Currency, SumWeight = sums.SumWeight
            });
        }

        private BasketOrdShipingUnit BasketSu(Product p) => new BasketOrdShipingUnit
        {
            SuId = p.SuId, SuKey = p.SuKey, DisplaySuKey = p.SuKey, LongDescr = p.LongDescr, SuUOMKey = p.SuUom, IndUOMKey = p.IndUom,
            Ind2SUConv = p.Ind2Su, DistTempGrpKey = p.Temp, DetailSUGrpKey = p.SubGroup, PricePerSU = p.Price, CurrencyKey = Currency,
            SortKey = p.SuKey, WeightPerSU = p.Weight
        };

        private void MapWeblogBasket()
        {
            Route("weblog", ApiRoutes.Weblog.ConnectBasketOrdLine_GetBasketOrdPlain, c => new ShoppingBasketPlain
            {
                BasketOrdLines = List(c.Rest.Basket.Select(l => (l, p: P(l.SuKey))).Select(x => new BasketOrdLineVerbose
                {
                    QtyOrd = x.l.Qty, Version = x.l.Version, Su = BasketSu(x.p),
                    QtyRuleSet = new BasketOrdQtyRuleSet { MinQty = x.p.MinQty, MaxQty = x.p.MaxQty, Factor = x.p.Factor, FixSW = false, AddSW = true, CutSW = true }
                }))
            });
            Route("weblog", ApiRoutes.Weblog.ConnectBasketOrdLine_BasketOrdAggregate, c => BasketSums(c.Rest));
            // The basket by delivery date and customer order; lines whose group has no open order are errors.
            Route("weblog", ApiRoutes.Weblog.ConnectBasketOrdLine_GetBasketOrder, c =>
            {
                var from = c.T("startDate") ?? DateTime.MinValue;
                var to = c.T("endDate") ?? DateTime.MaxValue;
                var placed = c.Rest.Basket.Select(l => (line: l, p: P(l.SuKey), order: BasketOrder(c.Rest, P(l.SuKey)))).ToList();
                return new BasketOrdDeliDatesHeader
                {
                    ErrorBasketOrdLines = List(placed.Where(x => x.order == null).Select(x => new BasketOrdLineError
                    {
                        QtyOrd = x.line.Qty, Version = x.line.Version, Su = BasketSu(x.p), ApiReturnInfo = Info(false, "No open order for this product group")
                    })),
                    DeliDates = List(placed.Where(x => x.order != null && x.order.DeliDate >= from && x.order.DeliDate <= to)
                        .GroupBy(x => x.order.DeliDate).OrderBy(g => g.Key).Select(g => new BasketOrdDeliDate
                        {
                            Delidate = g.Key,
                            CustOrds = List(g.GroupBy(x => x.order).Select(o => new BasketOrdCustomerOrder
                            {
                                CustOrdId = o.Key.Id, CustOrdGrpKey = o.Key.Group, OrdDate = o.Key.OrdDate,
                                BasketOrdLines = List(o.Select(x =>
                                {
                                    var inOrder = o.Key.Lines.FirstOrDefault(l => l.SuKey == x.p.SuKey);
                                    return new BasketOrdLineVerboseWithOrderLine
                                    {
                                        QtyOrd = x.line.Qty, Version = x.line.Version, Su = BasketSu(x.p),
                                        QtyRuleSet = new BasketOrdQtyRuleSet { MinQty = x.p.MinQty, MaxQty = x.p.MaxQty, Factor = x.p.Factor, FixSW = false, AddSW = true, CutSW = true },
                                        CustOrdLine = inOrder == null ? null : new BasketOrdCustOrdLine { CustOrdLineId = inOrder.Id, QtyOrd = inOrder.Qty, Version = inOrder.Version }
                                    };
                                }))
                            }))
                        }))
                };
            });
            Route("weblog", ApiRoutes.Weblog.ConnectBasketOrdLine_CreateBasketOrdLine, c =>
            {
                var p = _store.Product(c.S("suId"));
                if (p == null) return Fail("Unknown product");
                if (c.D("quantity") < 0) return Fail("Quantity must not be negative");
                var line = c.Rest.Basket.FirstOrDefault(l => l.SuKey == p.SuKey);
                if (line == null) c.Rest.Basket.Add(line = new Line { Id = _store.NewId(), SuKey = p.SuKey, Version = 0 });
                line.Qty = c.D("quantity");
                line.Version++;
                return BasketLineReply(c.Rest, line);
            });
            Route("weblog", ApiRoutes.Weblog.ConnectBasketOrdLine_UpdateBasketOrdLine, c =>
            {
                var p = _store.Product(c.S("suId"));
                var line = p == null ? null : c.Rest.Basket.FirstOrDefault(l => l.SuKey == p.SuKey);
                if (line == null) return Fail("The product is not in the basket");
                if (line.Version != c.I("version")) return Fail("The basket line was changed meanwhile");
                if (c.D("quantity") < 0) return Fail("Quantity must not be negative");
                line.Qty = c.D("quantity");
                line.Version++;
                return BasketLineReply(c.Rest, line);
            });
            Route("weblog", ApiRoutes.Weblog.ConnectBasketOrdLine_DeleteBasketOrdLine, c =>
            {
                var p = _store.Product(c.S("suId"));
                var line = p == null ? null : c.Rest.Basket.FirstOrDefault(l => l.SuKey == p.SuKey);
                if (line == null) return Fail("The product is not in the basket");
                if (line.Version != c.I("version")) return Fail("The basket line was changed meanwhile");
                c.Rest.Basket.Remove(line);
                line.Qty = 0;
                return BasketLineReply(c.Rest, line);
            });
            Route("weblog", ApiRoutes.Weblog.ConnectBasketOrdLine_DeleteBasketOrder, c =>
            {
                c.Rest.Basket.Clear();
                return Ok(BasketSums(c.Rest));
            });
            // Moves the basket lines into the customer orders named; each line reports its own outcome.
            Route("weblog", ApiRoutes.Weblog.ConnectBasketOrdLine_PostBasketOrder, c =>
            {
                var wrapper = c.Body<BasketOrderLinesToCutomerOrderWrapper>();
                if (wrapper?.CustOrds == null) return Fail("No orders in the request");
                var results = new List<BasketOrderLinesToCutomerOrderResult>();
                foreach (var custOrd in wrapper.CustOrds)
                {
                    var order = OpenOrders(c.Rest).FirstOrDefault(o => o.Id == custOrd.CustOrdId);
                    var lineResults = new List<BasketOrderLineToCutomerOrderLineResult>();
                    foreach (var sent in custOrd.BasketOrdLines ?? new ObservableCollection<BasketOrderLineToCutomerOrderLine>())
                    {
                        var basket = c.Rest.Basket.FirstOrDefault(l => l.SuKey == sent.Su?.SuKey || P(l.SuKey).SuId == sent.Su?.SuId);
                        string error = order == null ? "The order is closed or unknown"
                            : basket == null ? "The product is not in the basket"
                            : basket.Version != sent.Version ? "The basket line was changed meanwhile" : null;
                        Line orderLine = null;
                        if (error == null)
                        {
                            orderLine = order.Lines.FirstOrDefault(l => l.SuKey == basket.SuKey);
                            if (orderLine == null) order.Lines.Add(orderLine = new Line { Id = _store.NewId(), SuKey = basket.SuKey, Version = 0 });
                            LogChange(c, orderLine.Id.ToString(), "custordline", "BASKET", "QtyCloc", orderLine.Qty, basket.Qty);
                            orderLine.Qty = basket.Qty;
                            orderLine.Version++;
                            order.Version++;
                            c.Rest.Basket.Remove(basket);
                        }
                        lineResults.Add(new BasketOrderLineToCutomerOrderLineResult
                        {
                            QtyOrd = sent.QtyOrd, Version = sent.Version, Su = sent.Su,
                            CustOrdLine = orderLine == null ? sent.CustOrdLine : new CustomerOrderLineBasic { CustOrdLineId = orderLine.Id, QtyOrd = orderLine.Qty, Version = orderLine.Version },
                            ApiReturnLineInfo = new ResultBasketOrderLineInfo { ReturnClass = error == null ? "SUCCESS" : "ERROR", ReturnCode = error == null ? "0" : "1", ReturnText = error ?? "OK" }
                        });
                    }
                    results.Add(new BasketOrderLinesToCutomerOrderResult { CustOrdId = custOrd.CustOrdId, BasketOrdLines = List(lineResults) });
                }
                return Ok(new UpdateCustomerOrderWithBasketLinesResult { BasketOrd = BasketSums(c.Rest), CustOrds = List(results) });
            });
            // A template's lines go into the basket with their default quantities.
            Route("weblog", ApiRoutes.Weblog.ConnectBasketOrdLine_CopyLinesFromCustTemplateToBasketLines, c =>
            {
                var t = c.Rest.Templates.FirstOrDefault(x => x.Id == c.I("copyKey"));
                if (t == null) return new Reply(404, new { error = "unknown template" });
                foreach (var tl in t.Lines.Where(l => l.Qty > 0))
                {
                    var line = c.Rest.Basket.FirstOrDefault(l => l.SuKey == tl.SuKey);
                    if (line == null) c.Rest.Basket.Add(line = new Line { Id = _store.NewId(), SuKey = tl.SuKey, Version = 0 });
                    line.Qty = tl.Qty;
                    line.Version++;
                }
                t.LastOrdDate = DateTime.UtcNow;
                return TemplateView(c.Rest, t);
            });
            Route("weblog", ApiRoutes.Weblog.ConnectCustOrdTempl_GetCustOrdTemplHeaderList, c => new CustOrdTemplList
            {
                CustOrdTemplates = List(c.Rest.Templates.Select(t => new CustOrdTempl { CustOrdTemplHeader = TemplateView(c.Rest, t).CustOrdTemplHeader }))
            });
            Route("weblog", ApiRoutes.Weblog.ConnectCustOrdTempl_GetCustOrdTempl, c =>
            {
                var t = c.Rest.Templates.FirstOrDefault(x => x.Id == c.I("custOrdTemplId"));
                return t == null ? new Reply(404, new { error = "unknown template" }) : TemplateView(c.Rest, t);
            });
        }

        private CustOrdTempl TemplateView(Restaurant r, Template t)
        {
            var lines = t.Lines.Select((l, i) =>
            {
                var p = P(l.SuKey);
                var basket = r.Basket.FirstOrDefault(b => b.SuKey == p.SuKey);
                return new CustOrdTemplLine
                {
                    CustOrdTemplLineId = l.Id, CustOrdTemplId = t.Id, Version = l.Version, Seq = i + 1, DefaultQtyOrd = l.Qty, ActQtyOrd = l.Qty,
                    BasketOrdQty = basket?.Qty, BasketVersion = basket?.Version, LongDescr = p.LongDescr, SuUOMKey = p.SuUom, PricePerSU = p.Price,
                    CurrencyKey = Currency, IsAsrtSW = true, IsRopSw = false, IsImportantSw = false, DistTempGrpKey = p.Temp, DetailSUGrpKey = p.SubGroup,
                    WeightPerSU = p.Weight, QtyRuleSet = Rules(p),
                    Su = new ShippingUnitBase { SuKey = p.SuKey, DisplaySuKey = p.SuKey, SuId = p.SuId, LongDescr = p.LongDescr },
                    DeliDate = BasketOrder(r, p)?.DeliDate
                };
            }).ToList();
            var first = lines.FirstOrDefault();
            return new CustOrdTempl
            {
                CustOrdTemplHeader = new CustOrdTemplHeader
                {
                    CustOrdTemplId = t.Id, LineCount = lines.Count, ShortDescr = t.ShortDescr, LongDescr = t.LongDescr, Version = t.Version,
                    LastOrdDate = t.LastOrdDate, SumLineCountWithQty = lines.Count(l => l.DefaultQtyOrd > 0), SumSU = (int)t.Lines.Sum(l => l.Qty),
                    SumPrice = t.Lines.Sum(l => l.Qty * P(l.SuKey).Price), DefaultSumPrice = t.Lines.Sum(l => l.Qty * P(l.SuKey).Price),
                    SumLineCountWithDefaultQty = lines.Count(l => l.DefaultQtyOrd > 0), DefaultSumSu = t.Lines.Sum(l => l.Qty), CurrencyKey = Currency,
                    CopyKey = t.Id.ToString(), PrivacyLevel = "CLOC", FirstSUKey = first?.Su.SuKey, FirstDisplaySUKey = first?.Su.DisplaySuKey,
                    FirstSUId = first?.Su.SuId, SumWeight = Weight(t.Lines)
                },
                CustOrdTemplLines = List(lines)
            };
        }

        private void LogChange(Call c, string objId, string objType, string process, string attr, object oldValue, object newValue)
        {
            c.Rest.ChangeLogs.Add(new BusinessChangeLog
            {
                Id = _store.NewId(), Dgen = DateTime.UtcNow, Ugen = c.User.UserName, Process = process, Action = "UPDATE", BusiObjId = objId,
                BusiObjType = objType, BusiObjAttr = attr, OldValue = Convert.ToString(oldValue, System.Globalization.CultureInfo.InvariantCulture),
                NewValue = Convert.ToString(newValue, System.Globalization.CultureInfo.InvariantCulture),
                InputValue = Convert.ToString(newValue, System.Globalization.CultureInfo.InvariantCulture)
            });
        }
    }
}
