// Stands in for the Talteto Weblog API: customer and distribution orders, deliveries, the delivery
// check (check and swipe) and the summary of a closed delivery.
using Talteto.Backend;
using Talteto.Backend.Weblog;

namespace TaltetoApi
{
    public partial class Api
    {
        private static string OrderView(Order o) => o.DeliDate.Date >= DateTime.UtcNow.Date ? "ACTUAL" : "HISTORY";

        private OrdViewOrdHead OrdHead(Order o) => new OrdViewOrdHead
        {
            Id = o.Id.ToString(), OrdId = o.Id.ToString(), OrdKey = o.Key, OrdType = o.Type, StateKey = o.State, ViewName = OrderView(o),
            CustOrdGrpKey = o.Group, Version = o.Version, SumLineCountWithQty = o.Lines.Count(l => l.Qty > 0), SumSu = (int)o.Lines.Sum(l => l.Qty),
            SumPrice = o.Lines.Sum(l => l.Qty * P(l.SuKey).Price), CurrencyKey = Currency, DeliDate = o.DeliDate, SumWeight = Weight(o.Lines),
            ReviewedBy = o.ReviewedBy,
            Custord = o.Type == "CUSTORD" ? new OrdViewCustOrdHead { OrdDate = o.OrdDate, CanBeConfirmedSw = o.State == "OPEN" && o.OrdDate > DateTime.UtcNow } : null,
            Distord = o.Type == "DISTORD" ? new OrdViewDistOrdHead { Ponor = o.OrdDate } : null
        };

        private List<OrdViewDeli> OrdDelis(IEnumerable<Order> orders) => orders.GroupBy(o => o.DeliDate).OrderBy(g => g.Key).Select(g => new OrdViewDeli
        {
            Id = g.Key.ToString("yyyyMMdd"), Delidate = g.Key, SumLineCountWithQty = g.Sum(o => o.Lines.Count(l => l.Qty > 0)),
            SumSU = (int)g.Sum(o => o.Lines.Sum(l => l.Qty)), SumPrice = g.Sum(o => o.Lines.Sum(l => l.Qty * P(l.SuKey).Price)), CurrencyKey = Currency,
            SumWeight = Weight(g.SelectMany(o => o.Lines)), OrdHeads = List(g.Select(OrdHead))
        }).ToList();

        private OrdViewSingleOrd SingleOrder(Order o) => new OrdViewSingleOrd
        {
            OrdHead = OrdHead(o),
            CustDisplayGrps = List(o.Lines.Select((l, i) => (l, i, p: P(l.SuKey))).GroupBy(x => x.p.SubGroup).Select(g => new OrdViewCustDisplayGrp
            {
                CustDisplayGrpId = g.Key,
                OrdLines = List(g.Select(x => new OrdViewOrdLine
                {
                    OrdLineType = o.Type + "LINE", OrdLineId = x.l.Id.ToString(), Version = x.l.Version, LineNo = x.i + 1, StateKey = x.l.State,
                    Origin = "MANUAL", QtyRuleSet = Rules(x.p),
                    Su = new OrdViewSU
                    {
                        SuKey = x.p.SuKey, DisplaySuKey = x.p.SuKey, LongDescr = x.p.LongDescr, SuUOMKey = x.p.SuUom, IndUOMKey = x.p.IndUom,
                        Ind2SUConv = x.p.Ind2Su, DistTempGrpKey = x.p.Temp, PricePerSU = x.p.Price, CurrencyKey = Currency, RemainBBDDays = x.p.Bbd,
                        AdditionalProductInfo = x.p.Info, IsPushSW = false, IsROPSW = false, SortKey = x.p.SuKey, WeightPerSU = x.p.Weight
                    },
                    CustOrdLine = o.Type == "CUSTORD" ? new OrdViewCustOrdLine { QtyCloc = x.l.Qty, QtyProposed = x.l.Qty, PlanDate = o.DeliDate, UserInfoSet = List(new UserInfo[0]) } : null,
                    DistOrdLine = o.Type == "DISTORD" ? new OrdViewDistOrdLine { Ponor = o.OrdDate, OrderedAmount = x.l.Invoiced, RevisedAmount = x.l.Qty, LastRevisedAmount = x.l.Qty, TotalUpdates = x.l.Version - 1 } : null
                }))
            }))
        };

        private static Order FindOrder(Restaurant r, string id) => r.Orders.FirstOrDefault(o => o.Id.ToString() == id || o.Key == id);

        private void MapWeblogOrders()
        {
            // By view ("ACTUAL": delivery today or later, "HISTORY": before), or the one order asked for, or the
            // delivery group asked for by its Id (yyyyMMdd, as OrdDelis hands it out) with all its orders.
            Route("weblog", ApiRoutes.Weblog.ConnectOrdView_GetListOrdView, c =>
            {
                var orderId = c.S("orderId");
                if (!string.IsNullOrEmpty(orderId))
                    return new OrdViewDeliList { Delis = List(OrdDelis(c.Rest.Orders.Where(o => (o.Id.ToString() == orderId || o.Key == orderId)
                        && (string.IsNullOrEmpty(c.S("orderType")) || o.Type.Equals(c.S("orderType"), StringComparison.OrdinalIgnoreCase))
                        || o.Lines.Count > 0 && o.DeliDate.ToString("yyyyMMdd") == orderId))) };
                var view = (c.S("orderType") ?? "ACTUAL").ToUpperInvariant();
                return new OrdViewDeliList { Delis = List(OrdDelis(c.Rest.Orders.Where(o => o.Lines.Count > 0 && OrderView(o) == view))) };
            });
            Route("weblog", ApiRoutes.Weblog.ConnectOrdView_GetSingleOrdView, c =>
            {
                var o = FindOrder(c.Rest, c.S("orderId"));
                return o == null ? new Reply(404, new { error = "unknown order" }) : SingleOrder(o);
            });
            Route("weblog", ApiRoutes.Weblog.ConnectOrdView_ConfirmCustOrd, c =>
            {
                var o = c.Rest.Orders.FirstOrDefault(x => x.Id == c.I("custOrdId") && x.Type == "CUSTORD");
                if (o == null) return Fail("Unknown order");
                if (o.Version != c.I("version")) return Fail("The order was changed meanwhile");
                if (o.State != "OPEN" || o.OrdDate <= DateTime.UtcNow) return Fail("The order can no longer be confirmed");
                o.State = "CONFIRMED";
                o.ReviewedBy = c.User.UserName;
                o.Version++;
                return Ok(SingleOrder(o));
            });
            Route("weblog", ApiRoutes.Weblog.ConnectOrdView_PostUpdateOrdLine, c =>
            {
                var o = c.Rest.Orders.FirstOrDefault(x => x.Lines.Any(l => l.Id == c.I("ordLineId")));
                var line = o?.Lines.First(l => l.Id == c.I("ordLineId"));
                if (line == null) return Fail("Unknown order line");
                if (o.Version != c.I("version") || line.Version != c.I("lineVersion")) return Fail("The order was changed meanwhile");
                if (o.State == "CLOSED" || (o.Type == "CUSTORD" && o.OrdDate <= DateTime.UtcNow)) return Fail("The order is closed");
                var qty = c.D("quantity");
                if (qty < 0 || qty > P(line.SuKey).MaxQty) return Fail("Quantity out of range");
                LogChange(c, line.Id.ToString(), o.Type.ToLowerInvariant() + "line", "ORDERVIEW", "Qty", line.Qty, qty);
                line.Qty = qty;
                line.Version++;
                o.Version++;
                return Ok(SingleOrder(o));
            });
            Route("weblog", ApiRoutes.Weblog.ConnectCustomerOrder_PostAddCustOrdLine, c =>
            {
                var o = OpenOrders(c.Rest).FirstOrDefault(x => x.Id.ToString() == c.S("custOrdId"));
                var p = _store.Product(c.S("suKey"));
                if (o == null || p == null) return Fail(o == null ? "The order is closed or unknown" : "Unknown product");
                if (o.Lines.Any(l => l.SuKey == p.SuKey)) return Fail("The product is already in the order");
                var line = new Line { Id = _store.NewId(), SuKey = p.SuKey, Qty = c.D("quantity") };
                o.Lines.Add(line);
                o.Version++;
                return Ok(new CustOrdLine { CustOrdLineId = line.Id.ToString(), Version = line.Version, QtyOrd = line.Qty, QtyOrdPrice = line.Qty * p.Price, UserMod = c.User.UserName, DateMod = DateTime.UtcNow });
            });
            // A candidate line (RefDistOrdLineId "{order id}:{product}") added to its distribution order.
            Route("weblog", ApiRoutes.Weblog.ConnectDistOrd_PostAddDistOrdLine, c =>
            {
                var parts = (c.S("refDistOrdLineId") ?? "").Split(':');
                var o = c.Rest.Orders.FirstOrDefault(x => x.Type == "DISTORD" && x.Id.ToString() == parts[0] && x.State != "CLOSED");
                var p = _store.Product(c.S("suKey"));
                if (o == null || p == null) return Fail(o == null ? "The order is closed or unknown" : "Unknown product");
                if (o.Lines.Any(l => l.SuKey == p.SuKey)) return Fail("The product is already in the order");
                var line = new Line { Id = _store.NewId(), SuKey = p.SuKey, Qty = c.D("quantity") };
                o.Lines.Add(line);
                o.Version++;
                return Ok(new DistOrdLine { DistOrdLineId = line.Id, Version = line.Version, StateKey = line.State, LineNo = o.Lines.Count, Ponor = o.OrdDate, OrderedAmount = line.Qty, RevisedAmount = line.Qty, TotalUpdates = 0 });
            });
            // Products of the order's group that are not in the order yet.
            Route("weblog", ApiRoutes.Weblog.ConnectOrdView_LoadCustOrdActiveMaterialList, c =>
            {
                var o = c.Rest.Orders.FirstOrDefault(x => x.Id == c.I("custOrdId"));
                if (o == null) return new Reply(404, new { error = "unknown order" });
                return new ActiveSUList
                {
                    ActiveSUs = List(_store.Seed.Products.Where(p => p.Group == o.Group && o.Lines.All(l => l.SuKey != p.SuKey))
                        .Select(p => ActiveSu(c.Rest, p))),
                    NextRefreshTime = DateTime.UtcNow.Date.AddDays(1)
                };
            });
            Route("weblog", ApiRoutes.Weblog.ConnectOrdView_AddDistOrdLineCandidateList, c =>
            {
                var o = c.Rest.Orders.FirstOrDefault(x => x.Id == c.I("distOrdId") && x.Type == "DISTORD");
                if (o == null) return new Reply(404, new { error = "unknown order" });
                return new DistOrdLineCandidateList
                {
                    DistOrdLineCandidates = List(_store.Seed.Products.Where(p => (string.IsNullOrEmpty(c.S("grpKey")) || p.Group == c.S("grpKey"))
                        && o.Lines.All(l => l.SuKey != p.SuKey)).Select(p => new DistOrdLineCandidate
                        {
                            SuKey = p.SuKey, DisplaySuKey = p.SuKey, SuId = p.SuId, LongDescr = p.LongDescr, Ponor = o.OrdDate,
                            RefDistOrdLineId = o.Id + ":" + p.SuKey, QtyRuleSet = Rules(p)
                        }))
                };
            });
        }

        // ---------------------------------------------------------------- deliveries
        private static Delivery FindDelivery(Restaurant r, string id) => r.Deliveries.FirstOrDefault(d => d.Id.ToString() == id || d.Key == id);

        private DeliViewDeli DeliView(Delivery d) => new DeliViewDeli
        {
            Id = d.Id.ToString(), DeliId = d.Id.ToString(), DeliKey = d.Key, StateKey = d.State, Delidate = d.Date, Version = d.Version,
            CountBlockList = d.Blocked.Count, CountDistRa = 0, CameInLateSw = false, DeliTimeFoundSw = true, HasBeenReopenedSw = false,
            CanBeConfirmedSw = d.State != "CLOSED", ViewName = d.State == "CLOSED" ? "HISTORY" : "ACTUAL", ActualArrivalDate = d.Date,
            DeliReviewedAt = d.ReviewedAt, DeliReviewedBy = d.ReviewedBy, OutdatedDeli = false, CheckSwipeState = d.CnsState ?? "OPEN",
            OrdGrps = List(d.Lines.Select(l => P(l.SuKey).Group).Distinct().Select(g => new DeliViewOrdGrp { Id = d.Id + "." + g, CustOrdGrpKey = g })),
            DelayEvents = List(new DelayEvent[0])
        };

        private DeliViewSingleOrdGrp DeliGroup(Delivery d, string group, string lineId)
        {
            var lines = d.Lines.Select((l, i) => (l, i, p: P(l.SuKey)))
                .Where(x => (string.IsNullOrEmpty(group) || x.p.Group == group) && (string.IsNullOrEmpty(lineId) || x.l.Id.ToString() == lineId));
            return new DeliViewSingleOrdGrp
            {
                OrdGrp = new DeliViewOrdGrpExtended
                {
                    Id = d.Id, DeliId = d.Id.ToString(), DeliDate = d.Date, CustOrdGrpKey = group, DeliKey = d.Key, DeliVersion = d.Version,
                    DeliCanBeConfirmedSw = d.State != "CLOSED", DeliTimeFoundSw = true, ViewName = d.State == "CLOSED" ? "HISTORY" : "ACTUAL",
                    DeliReviewedAt = d.ReviewedAt, DeliReviewedBy = d.ReviewedBy
                },
                CustDisplayGrps = List(lines.GroupBy(x => x.p.SubGroup).Select(g => new DeliViewCustDisplayGrp
                {
                    CustDisplayGrpId = g.Key,
                    DeliLines = List(g.Select(x => new DeliViewDeliLine
                    {
                        DeliLineId = x.l.Id.ToString(), Version = x.l.Version, LineNo = x.i + 1, StateKey = x.l.State, DeliveredCases = x.l.Delivered,
                        InvoicedCases = x.l.Invoiced, OrderedCases = x.l.Qty, DeliveredCasesVar = x.l.Delivered - x.l.Invoiced,
                        NeedsClaim = x.l.Delivered != x.l.Invoiced, CustClaimStateKey = ClaimState(x.l), QtyRuleSet = Rules(x.p), CheckSwipeState = x.l.CnsState,
                        Su = new DeliViewSU
                        {
                            SuKey = x.p.SuKey, DisplaySuKey = x.p.SuKey, LongDescr = x.p.LongDescr, SuUOMKey = x.p.SuUom, IndUOMKey = x.p.IndUom,
                            Ind2SUConv = x.p.Ind2Su, DistTempGrpKey = x.p.Temp, PricePerSU = x.p.Price, CurrencyKey = Currency, SortKey = x.p.SuKey,
                            RemainBBDDays = x.p.Bbd, AdditionalProductInfo = x.p.Info, WeightPerSU = x.p.Weight
                        }
                    }))
                }))
            };
        }

        /// <summary>The state of the last claim about the line, or its declined state.</summary>
        private string ClaimState(Line l) => _store.Seed.Restaurants.SelectMany(r => r.ClaimLines.Where(x => x.Value == l.Id)
            .Select(x => r.Claims.FirstOrDefault(cl => cl.CustClaimId == x.Key)?.StateKey)).LastOrDefault(s => s != null) ?? l.ClaimState;

        private void MapWeblogDeliveries()
        {
            // "ACTUAL": not yet accepted, "HISTORY": accepted (closed); or the one delivery asked for.
            Route("weblog", ApiRoutes.Weblog.ConnectDeliView_GetListOrdView, c =>
            {
                var id = c.S("deliId");
                var view = (c.S("deliType") ?? "ACTUAL").ToUpperInvariant();
                var delis = !string.IsNullOrEmpty(id) ? c.Rest.Deliveries.Where(d => d.Id.ToString() == id || d.Key == id)
                    : c.Rest.Deliveries.Where(d => (d.State == "CLOSED" ? "HISTORY" : "ACTUAL") == view);
                return new DeliViewDeliList { Delis = List(delis.OrderBy(d => d.Date).Select(DeliView)) };
            });
            Route("weblog", ApiRoutes.Weblog.ConnectDeliView_GetSingleOrdView, c =>
            {
                var d = FindDelivery(c.Rest, c.S("deliId"));
                return d == null ? new Reply(404, new { error = "unknown delivery" }) : DeliGroup(d, c.S("custOrdGrpKey"), c.S("deliLineId"));
            });
            Route("weblog", ApiRoutes.Weblog.ConnectDeliView_ConnectOrdGrpDeliView, c =>
            {
                var d = FindDelivery(c.Rest, c.S("deliId"));
                if (d == null) return new Reply(404, new { error = "unknown delivery" });
                return d.Lines.Select(l => P(l.SuKey).Group).Distinct().Select(g => DeliGroup(d, g, c.S("deliLineId")))
                    .Where(g => g.CustDisplayGrps.Count > 0).ToList();
            });
            Route("weblog", ApiRoutes.Weblog.ConnectDeliView_GetBlockedListByDeli, c =>
            {
                var d = FindDelivery(c.Rest, c.S("deliId"));
                if (d == null) return new Reply(404, new { error = "unknown delivery" });
                return d.Blocked.Select(b =>
                {
                    var p = P(b.SuKey);
                    return new DeliViewBlockLine
                    {
                        BlockType = b.State, SuKey = p.SuKey, DisplaySuKey = p.SuKey, SuId = p.SuId, LongDescr = p.LongDescr, QtyOrd = b.Qty,
                        QtyDeli = b.Delivered, QtyInvo = b.Invoiced, UomKey = p.SuUom, DeliDate = d.Date
                    };
                }).ToList();
            });
            // Accepting a delivery closes it.
            Route("weblog", ApiRoutes.Weblog.ConnectDeliView_PostConfirmDeli, c =>
            {
                var d = FindDelivery(c.Rest, c.S("deliId"));
                if (d == null) return Fail("Unknown delivery");
                if (d.Version != c.I("version")) return Fail("The delivery was changed meanwhile");
                if (d.State == "CLOSED") return Fail("The delivery is already accepted");
                d.State = "CLOSED";
                d.ReviewedAt = DateTime.UtcNow;
                d.ReviewedBy = c.User.UserName;
                d.Version++;
                return Ok(DeliView(d));
            });
            Route("weblog", ApiRoutes.Weblog.ConnectDeliView_PostUpdateOrdLine, c =>
            {
                var d = c.Rest.Deliveries.FirstOrDefault(x => x.Lines.Any(l => l.Id == c.I("deliLineId")));
                var line = d?.Lines.First(l => l.Id == c.I("deliLineId"));
                if (line == null) return Fail("Unknown delivery line");
                if (d.Version != c.I("version") || line.Version != c.I("lineVersion")) return Fail("The delivery was changed meanwhile");
                if (d.State == "CLOSED") return Fail("The delivery is already accepted");
                if (c.D("quantity") < 0) return Fail("Quantity must not be negative");
                LogChange(c, line.Id.ToString(), "distdeliline", "DELIVIEW", "DeliveredCases", line.Delivered, c.D("quantity"));
                line.Delivered = c.D("quantity");
                line.Version++;
                d.Version++;
                return Ok(DeliGroup(d, P(line.SuKey).Group, null));
            });
            Route("weblog", ApiRoutes.Weblog.ConnectDeliverySummary_ConnectLoadDeliverySummaryAggregate, c =>
            {
                var d = FindDelivery(c.Rest, c.S("deliId"));
                if (d == null) return new Reply(404, new { error = "unknown delivery" });
                // Freight: the pallets (SSCC) of each temperature zone, planned and delivered.
                var zones = d.Lines.Select(l => P(l.SuKey)).GroupBy(p => p.Temp);
                return new DeliverySummaryAggregate
                {
                    DeliKey = d.Key, DeliDate = d.Date, DisplayStateKey = d.State, ActualArrivalDate = d.ReviewedAt ?? d.Date, PlannedArrivalDate = d.Date,
                    TruckId = 40 + d.Id % 10, TrailerId = 50 + d.Id % 10, AvailableChildAidBags = c.Rest.ChildAid.Count > 0, AvailableOneWayEmpties = false,
                    Drivers = List(new DriverInfo[0]), OneWayEmpties = List(new DeliverySummaryBarcode[0]),
                    ChildAidBags = List(c.Rest.ChildAid.Select(a => new DeliverySummaryBarcode { Barcode = a.ScannedKey })),
                    Freight = List(zones.Select(z => new FreightGroup
                    {
                        TemperatureZone = z.Key, PlannedSsccs = List(new[] { Sscc(d, z.First()) }),
                        Ssccs = List(d.Lines.Where(l => P(l.SuKey).Temp == z.Key && l.Delivered > 0).Select(l => Sscc(d, z.First())).Distinct())
                    })),
                    UnloadRaHead = new DeliverySummaryUnloadRaHead { CurrencyKey = Currency, Sum = 0, UnloadRas = List(new DeliverySummaryUnloadRa[0]) },
                    PickupRaHead = new DeliverySummaryPickupRaHead { CurrencyKey = Currency, Sum = 0, PickupRas = List(new DeliverySummaryPickupRa[0]) },
                    QIP = List(new QIPInfo[0]), StoreFeedback = List(new Note[0]),
                    Signature = d.ReviewedBy == null ? null : new DeliverySummarySignature { SignedBy = d.ReviewedBy, SignDate = d.ReviewedAt }
                };
            });

            // Delivery check: every line of the day's deliveries with its pallet (SSCC).
            Route("weblog", ApiRoutes.Weblog.ConnectCheckAndSwipe_GetConnectCheckAndSwipe, c =>
            {
                var day = (c.T("date") ?? DateTime.UtcNow).Date;
                var delis = c.Rest.Deliveries.Where(d => d.Date.Date == day).ToList();
                return new CheckAndSwipe
                {
                    CnsHeader = CnsHeader(c.Rest, day, delis),
                    CnsLines = List(delis.SelectMany(d => d.Lines.Select((l, i) =>
                    {
                        var p = P(l.SuKey);
                        return new Cnsline
                        {
                            Su = new Su { SuKey = p.SuKey, DisplaySuKey = p.SuKey, LongDescr = p.LongDescr, SuUOMKey = p.SuUom, IndUOMKey = p.IndUom, Ind2SUConv = p.Ind2Su, DistTempGrpKey = p.Temp, DistTransGrpKey = p.Temp, PricePerSU = p.Price, CurrencyKey = Currency, SortKey = p.SuKey },
                            CntPosition = i + 1, SumQty = l.Invoiced, MultipleSscc = false, DistDeliLineId = l.Id, DistDeliId = d.Id, DeliveryQuantity = l.Delivered,
                            OrderQuantity = l.Qty, InvoicedQuantity = l.Invoiced, Sscc = Sscc(d, p), SsccDistTempGrpKey = p.Temp, ShowInSeq = i + 1,
                            Bbd = d.Date.AddDays(p.Bbd), Lot = "L" + d.Id, QtyCanBeAdjusted = d.State != "CLOSED", CnsLineState = l.CnsState ?? "OPEN", PalletLineId = l.Id
                        };
                    })))
                };
            });
            Route("weblog", ApiRoutes.Weblog.ConnectCheckAndSwipe_GetConnectCheckAndSwipeHeader, c =>
            {
                var day = (c.T("date") ?? DateTime.UtcNow).Date;
                return new CheckAndSwipeHeader { CnsHeader = CnsHeader(c.Rest, day, c.Rest.Deliveries.Where(d => d.Date.Date == day).ToList()) };
            });
            // The checked quantities become the delivered quantities; the day's deliveries are checked.
            Route("weblog", ApiRoutes.Weblog.ConnectCheckAndSwipe_ConnectCheckAndSwipe, c =>
            {
                var data = c.Body<CheckAndSwipeDataWrapper>();
                if (data?.CnsLines == null) return Fail("No check lines");
                var touched = new HashSet<Delivery>();
                foreach (var sent in data.CnsLines)
                {
                    var d = c.Rest.Deliveries.FirstOrDefault(x => x.Id == sent.DistDeliId);
                    var line = d?.Lines.FirstOrDefault(l => l.Id == sent.DistDeliLineId);
                    if (line == null) continue;
                    if (sent.RevisedDeliQty.HasValue && sent.RevisedDeliQty != line.Delivered)
                    {
                        LogChange(c, line.Id.ToString(), "distdeliline", "CHECKANDSWIPE", "DeliveredCases", line.Delivered, sent.RevisedDeliQty);
                        line.Delivered = sent.RevisedDeliQty.Value;
                        line.Version++;
                    }
                    line.CnsState = sent.CnsLineState ?? "CHECKED";
                    touched.Add(d);
                }
                foreach (var d in touched) d.CnsState = "COMPLETED";
                return Ok(null, $"{touched.Count} deliveries checked");
            });
        }

        private static string Sscc(Delivery d, Product p) => "0087" + d.Id.ToString().PadLeft(6, '0') + ((int)(p.Temp ?? "X")[0]).ToString().PadLeft(8, '0');

        private static CnsHeader CnsHeader(Restaurant r, DateTime day, List<Delivery> delis) => new CnsHeader
        {
            CnsType = "PALLETDELI", ClocKey = r.ClocKey, DeliDate = day, CanBeSynced = delis.Count > 0 && delis.Any(d => d.CnsState != "COMPLETED"),
            States = List(delis.Select(d => new DeliveryState { DeliId = d.Id, DeliState = d.State, DeliCnsState = d.CnsState ?? "OPEN" }))
        };
    }
}
