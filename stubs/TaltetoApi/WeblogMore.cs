// Stands in for the Talteto Weblog API: claims, change logs, news and documents, the trading
// calendar and local events, promotion returns, child-aid return requests and GDPR acknowledgements.
using System.Collections.ObjectModel;
using Talteto.Backend;
using Talteto.Backend.Weblog;

namespace TaltetoApi
{
    public partial class Api
    {
        /// <summary>
        /// Answers the weblog routes from in-memory restaurant state and seeded master data,
        /// comparing the version a caller sends before most changes and raising it afterwards. A
        /// claim starts as DRAFT or OPEN. The reason's mandatory specifications are enforced only
        /// when a claim starts OPEN or is updated with DIRECT_TRANSFER. Only drafts can be edited
        /// or deleted, and deleting one also drops its delivery-line link and images. Claim images
        /// are kept as base64 and served by a plain GET route that locks the store. News
        /// acknowledgements live in ListAck as "user:TYPE". Calendar events come from customer
        /// orders grouped by order and delivery date, plus local events.
        /// </summary>
        private CustClaimReason Reason(int? reasonId) => _store.Seed.ClaimMasterData?.CustClaimChars?
            .SelectMany(ch => ch.CustClaimTypes ?? new ObservableCollection<CustClaimType>())
            .SelectMany(t => t.CustClaimReasons ?? new ObservableCollection<CustClaimReason>())
            .FirstOrDefault(r => r.CustClaimReasonId == reasonId);

        /// <summary>The reason's specification groups, with the values the user gave filled in.</summary>
        private static ObservableCollection<CustClaimSpecificationGroup> Specs(CustClaimReason reason, int claimId,
            IEnumerable<(int? id, string key, string value)> given) => List((reason?.CustClaimSpecGrps ?? new ObservableCollection<CustClaimSpecificationGroup>()).Select(g => new CustClaimSpecificationGroup
            {
                CustClaimSpecGrpId = g.CustClaimSpecGrpId, CustClaimSpecGrpKey = g.CustClaimSpecGrpKey, LongDescr = g.LongDescr, InfoText = g.InfoText, Sequence = g.Sequence,
                CustClaimSpecs = List((g.CustClaimSpecs ?? new ObservableCollection<CustClaimSpecification>()).Select(s => new CustClaimSpecification
                {
                    CustClaimSpecId = s.CustClaimSpecId, CustClaimId = claimId, CustClaimSpecKey = s.CustClaimSpecKey, LongDescr = s.LongDescr, Sequence = s.Sequence,
                    IsMandatorySW = s.IsMandatorySW, MaxNoReoccurence = s.MaxNoReoccurence, DataType = s.DataType, RequestText = s.RequestText, Version = 1,
                    SpecificationValue = given.FirstOrDefault(v => v.key == s.CustClaimSpecKey || (v.id != null && v.id == s.CustClaimSpecId)).value
                }))
            }));

        private object CreateClaim(Call c, string state)
        {
            var req = c.Body<CustClaimCreate>();
            var reason = Reason(req?.CustClaimReasonId);
            if (req == null || reason == null) return Fail("Unknown claim reason");
            // The app always sends Su; a service claim sends it without keys.
            var su = req.Su?.SuKey ?? req.Su?.SuId;
            if (su != null && _store.Product(su) == null) return Fail("Unknown product");
            var id = _store.NewId();
            var missing = state == "OPEN" ? MissingMandatory(reason, req.CustClaimSpecifications?.Select(s => (s.CustClaimSpecId, s.CustClaimSpecKey, s.SpecificationValue)),
                !string.IsNullOrEmpty(req.DistDeliLineId), req.ClaimQty != null, !string.IsNullOrEmpty(req.ClaimUOMKey)) : null;
            if (missing != null) return Fail("Missing: " + missing);
            Delivery deli = null;
            if (int.TryParse(req.DistDeliLineId, out var lineId))
            {
                deli = c.Rest.Deliveries.FirstOrDefault(d => d.Lines.Any(l => l.Id == lineId));
                if (deli == null) return Fail("Unknown delivery line");
                c.Rest.ClaimLines[id] = lineId;
            }
            var p = su == null ? null : _store.Product(su);
            var claim = new CustClaim
            {
                CustClaimId = id, CustClaimCharacterKey = req.CustClaimCharacterKey, StateKey = state, DeliveryDate = deli?.Date, DistDeliKey = deli?.Key,
                CustClaimTypeId = req.CustClaimTypeId, CustClaimReasonId = req.CustClaimReasonId, ClaimQty = req.ClaimQty, ClaimUOMKey = req.ClaimUOMKey,
                Su = p == null ? null : new ShippingUnitBase { SuKey = p.SuKey, DisplaySuKey = p.SuKey, SuId = p.SuId, LongDescr = p.LongDescr },
                CreditOrDebit = reason.CreditOrDebit, Version = 1, UserGen = c.User.UserName, UserMod = c.User.UserName, DateGen = DateTime.UtcNow,
                DateMod = DateTime.UtcNow, CreateDate = DateTime.UtcNow, TransferDate = state == "OPEN" ? DateTime.UtcNow : (DateTime?)null,
                ProdClaimType = p == null ? "SERVICE" : "PRODUCT",
                CustClaimSpecGrps = Specs(reason, id, (req.CustClaimSpecifications ?? new ObservableCollection<CustClaimSpecCreate>()).Select(s => (s.CustClaimSpecId, s.CustClaimSpecKey, s.SpecificationValue)))
            };
            c.Rest.Claims.Add(claim);
            LogChange(c, id.ToString(), "custclaim", "CLAIM", "StateKey", null, state);
            return Ok(claim);
        }

        /// <summary>The mandatory fields left empty; delivery, quantity and unit may come as the claim's own fields.</summary>
        private static string MissingMandatory(CustClaimReason reason, IEnumerable<(int?, string, string)> given, bool hasDelivery, bool hasQty, bool hasUom)
        {
            var values = (given ?? Enumerable.Empty<(int?, string, string)>()).ToList();
            var missing = (reason.CustClaimSpecGrps ?? new ObservableCollection<CustClaimSpecificationGroup>())
                .SelectMany(g => g.CustClaimSpecs ?? new ObservableCollection<CustClaimSpecification>())
                .Where(s => s.IsMandatorySW == true)
                .Where(s => !(s.DataType == "DELIVERY" && hasDelivery) && !(s.DataType == "QUANTITY" && hasQty) && !(s.DataType == "UOM" && hasUom))
                .Where(s => !values.Any(v => (v.Item2 == s.CustClaimSpecKey || (v.Item1 != null && v.Item1 == s.CustClaimSpecId)) && !string.IsNullOrWhiteSpace(v.Item3)))
                .Select(s => s.LongDescr ?? s.CustClaimSpecKey).ToList();
            return missing.Count == 0 ? null : string.Join(", ", missing);
        }

        private void MapWeblogClaims()
        {
            Route("weblog", ApiRoutes.Weblog.ConnectCustClaim_GetOpenCustClaimList, c => new CustClaimList
            {
                CustClaims = List(c.Rest.Claims.Where(x => x.StateKey != "DELETED").OrderByDescending(x => x.DateMod))
            });
            Route("weblog", ApiRoutes.Weblog.ConnectCustClaim_GetCustClaimWithDetailsById, c =>
                (object)c.Rest.Claims.FirstOrDefault(x => x.CustClaimId == c.I("custClaimId")) ?? new Reply(404, new { error = "unknown claim" }));
            Route("weblog", ApiRoutes.Weblog.ConnectCustClaim_CreateCustClaimStateDraft, c => CreateClaim(c, "DRAFT"));
            Route("weblog", ApiRoutes.Weblog.ConnectCustClaim_CreateCustClaimStateOpen, c => CreateClaim(c, "OPEN"));
            // New specification values; "DIRECT_TRANSFER" also sends a draft off (state OPEN).
            Route("weblog", ApiRoutes.Weblog.ConnectCustClaim_UpdateCustClaim, c =>
            {
                var req = c.Body<CustClaimUpdate>();
                var claim = c.Rest.Claims.FirstOrDefault(x => x.CustClaimId == req?.CustClaimId);
                if (claim == null) return Fail("Unknown claim");
                if (claim.Version != req.Version) return Fail("The claim was changed meanwhile");
                if (claim.StateKey != "DRAFT") return Fail("Only a draft claim can be changed");
                foreach (var given in req.CustClaimSpecifications ?? new ObservableCollection<CustClaimSpecUpdate>())
                    foreach (var spec in claim.CustClaimSpecGrps.SelectMany(g => g.CustClaimSpecs)
                        .Where(s => s.CustClaimSpecKey == given.CustClaimSpecKey || (given.CustClaimSpecId != null && s.CustClaimSpecId == given.CustClaimSpecId)))
                    {
                        spec.SpecificationValue = given.SpecificationValue;
                        spec.Version++;
                    }
                if (c.S("transfer") == "DIRECT_TRANSFER")
                {
                    var missing = MissingMandatory(Reason(claim.CustClaimReasonId), claim.CustClaimSpecGrps.SelectMany(g => g.CustClaimSpecs)
                        .Select(s => (s.CustClaimSpecId, s.CustClaimSpecKey, s.SpecificationValue)),
                        claim.DistDeliKey != null, claim.ClaimQty != null, claim.ClaimUOMKey != null);
                    if (missing != null) return Fail("Missing: " + missing);
                    LogChange(c, claim.CustClaimId.ToString(), "custclaim", "CLAIM", "StateKey", claim.StateKey, "OPEN");
                    claim.StateKey = "OPEN";
                    claim.TransferDate = DateTime.UtcNow;
                }
                claim.Version++;
                claim.UserMod = c.User.UserName;
                claim.DateMod = DateTime.UtcNow;
                return Ok(claim);
            });
            Route("weblog", ApiRoutes.Weblog.ConnectCustClaim_DeleteDraftCustClaim, c =>
            {
                var claim = c.Rest.Claims.FirstOrDefault(x => x.CustClaimId == c.I("custClaimId"));
                if (claim == null) return Fail("Unknown claim");
                if (claim.StateKey != "DRAFT") return Fail("Only a draft claim can be deleted");
                if (claim.Version != c.I("version")) return Fail("The claim was changed meanwhile");
                c.Rest.Claims.Remove(claim);
                c.Rest.ClaimLines.Remove(claim.CustClaimId.Value);
                c.Rest.ClaimImages.Remove(claim.CustClaimId.Value);
                return Ok(null);
            });
            // The claims made on a delivery line are withdrawn.
            Route("weblog", ApiRoutes.Weblog.ConnectCustClaim_CreateCancelCustClaimDeliLine, c =>
            {
                var ids = c.Rest.ClaimLines.Where(x => x.Value.ToString() == c.S("distDeliLineId")).Select(x => x.Key).ToList();
                var claims = c.Rest.Claims.Where(x => ids.Contains(x.CustClaimId.Value) && x.StateKey != "CANCELLED").ToList();
                var line = c.Rest.Deliveries.Where(d => d.State != "CLOSED").SelectMany(d => d.Lines).FirstOrDefault(l => l.Id.ToString() == c.S("distDeliLineId"));
                // No claim yet: the difference is declined, the line needs no claim any more.
                if (claims.Count == 0 && line != null) { line.ClaimState = "CANCELLED"; return Ok(null, "no claim for this line"); }
                if (claims.Count == 0) return Fail("No claim on this delivery line");
                foreach (var claim in claims)
                {
                    LogChange(c, claim.CustClaimId.ToString(), "custclaim", "CLAIM", "StateKey", claim.StateKey, "CANCELLED");
                    claim.StateKey = "CANCELLED";
                    claim.Version++;
                    claim.DateMod = DateTime.UtcNow;
                }
                return Ok(null, $"{claims.Count} claims cancelled");
            });
            Route("weblog", ApiRoutes.Weblog.ConnectCustClaim_UploadCustClaimImageBase64, c =>
            {
                var image = c.Body<ImageData>();
                var id = c.I("custClaimId");
                if (c.Rest.Claims.All(x => x.CustClaimId != id)) return new Reply(404, Fail("Unknown claim"));
                if (string.IsNullOrEmpty(image?.Base64Image)) return new Reply(400, Fail("No image"));
                Convert.FromBase64String(image.Base64Image);
                if (!c.Rest.ClaimImages.TryGetValue(id, out var images)) c.Rest.ClaimImages[id] = images = new List<ImageData>();
                images.Add(image);
                return Ok(null, $"image {images.Count} stored");
            });
            // Links to the claim's images, served by this server under /blob/claims/.
            Route("weblog", ApiRoutes.Weblog.ConnectCustClaim_GetCustClaimImageURLs, c =>
            {
                var id = c.I("custClaimId");
                var images = c.Rest.ClaimImages.TryGetValue(id, out var list) ? list : new List<ImageData>();
                var request = c.Http.Request;
                return images.Select((img, i) => new Blob
                {
                    FileName = $"{id}-{i + 1}.{(img.Extension ?? "jpg").TrimStart('.')}",
                    SasUrl = $"{request.Scheme}://{request.Host}/blob/claims/{c.Rest.ClocKey}/{id}/{i + 1}?size={c.S("size")}"
                }).ToList();
            });
            _app.MapGet("/blob/claims/{clocKey}/{id:int}/{n:int}", (string clocKey, int id, int n) =>
            {
                lock (_store)
                {
                    var images = _store.Restaurant(clocKey)?.ClaimImages.GetValueOrDefault(id);
                    if (images == null || n < 1 || n > images.Count) return Results.NotFound();
                    var ext = (images[n - 1].Extension ?? "jpg").TrimStart('.').ToLowerInvariant();
                    return Results.Bytes(Convert.FromBase64String(images[n - 1].Base64Image), ext == "png" ? "image/png" : "image/jpeg");
                }
            });
            // The deliveries a product came with, for a product claim.
            Route("weblog", ApiRoutes.Weblog.ConnectCustClaim_GetSUDeliList, c => new CustClaimSUDeliList
            {
                CustClaimSUDelis = List(c.Rest.Deliveries.OrderByDescending(d => d.Date).SelectMany(d => d.Lines.Where(l => l.SuKey == c.S("suKey")).Select(l => new CustClaimSUDeli
                {
                    DistDeliLineId = l.Id.ToString(), Distdelikey = d.Key, Delidate = d.Date, SuKey = l.SuKey, DisplaySuKey = l.SuKey,
                    InvoiceCases = l.Invoiced, InvoiceUnits = l.Invoiced * P(l.SuKey).Ind2Su
                })))
            });
            Route("weblog", ApiRoutes.Weblog.ConnectBusinessChangeLog_GetBusinessChangeLogByBusiObjId, c => c.Rest.ChangeLogs
                .Where(l => l.BusiObjId == c.S("busiObjId") && string.Equals(l.BusiObjType, c.S("busiObjType"), StringComparison.OrdinalIgnoreCase))
                .OrderByDescending(l => l.Dgen).ToList());
        }

        // ---------------------------------------------------------------- news, documents, calendar, GDPR
        private void MapWeblogContent()
        {
            // News of the period, by month ("yyyy.MM"), each with the current user's acknowledgements.
            Route("weblog", ApiRoutes.Weblog.ConnectStaticContent_ConnectStaticContentOverview, c =>
            {
                var from = c.T("startDate") ?? DateTime.MinValue;
                var to = c.T("endDate") ?? DateTime.MaxValue;
                var news = c.Rest.News.Where(n => n.PostDate >= from && n.PostDate <= to);
                news = c.S("sort") == "Severity" ? news.OrderBy(n => n.Severity).ThenByDescending(n => n.PostDate) : news.OrderByDescending(n => n.PostDate);
                return news.GroupBy(n => n.PostDate.Value.ToString("yyyy.MM")).ToDictionary(g => g.Key, g => List(g.Select(n => NewsFor(c, n))));
            });
            Route("weblog", ApiRoutes.Weblog.ConnectStaticContent_PostStatContAck, c =>
            {
                var news = c.Rest.News.FirstOrDefault(n => n.StatContID == c.L("statContId"));
                if (news == null) return Fail("Unknown news item");
                return Ok(Ack(c, news, c.S("ackType") ?? "READ"));
            });
            Route("weblog", ApiRoutes.Weblog.ConnectStaticContent_AllStatContAck, c => Ok(c.Rest.News
                .Where(n => n.StatContGroupKey == (c.S("statContGroupKey") ?? "MOTD") && n.PostDate <= DateTime.UtcNow)
                .Select(n => Ack(c, n, c.S("ackType") ?? "READ")).ToList()));
            Route("weblog", ApiRoutes.Weblog.ConnectStaticContent_GetStaticContent, c =>
                c.S("statContGroupKey") == "DRIVERHANDBOOK" ? _store.Seed.Handbook
                    : c.Rest == null ? new Reply(403, new { error = "no restaurant in TaltetoContext" })
                    : (object)c.Rest.Documents.Where(d => d.StatContGroupKey == (c.S("statContGroupKey") ?? "DOC")).ToList(), needsRestaurant: false);

            // Order deadlines and deliveries of the customer orders, and the local events, in the period.
            Route("weblog", ApiRoutes.Weblog.ConnectTradingCalendar_GetBusinessEventList, c =>
            {
                var from = c.T("startDate") ?? DateTime.UtcNow.Date;
                var to = c.T("endDate") ?? from.AddDays(31);
                var orders = c.Rest.Orders.Where(o => o.Type == "CUSTORD").ToList();
                var events = new List<BusinessEvent>();
                foreach (var g in orders.Where(o => o.OrdDate >= from && o.OrdDate <= to).GroupBy(o => o.OrdDate))
                    events.Add(Event("ORDERMOMENT", g.Key, "Order deadline", g));
                foreach (var g in orders.Where(o => o.DeliDate >= from && o.DeliDate <= to).GroupBy(o => o.DeliDate))
                    events.Add(Event("DELIVERYMOMENT", g.Key, "Delivery", g));
                foreach (var e in c.Rest.LocalEvents.Select(v => v.LocalEvent).Where(e => e.EventStartDate <= to && (e.EventEndDate ?? e.EventStartDate) >= from))
                    events.Add(new BusinessEvent
                    {
                        Id = e.LocalEventId, StartDate = e.EventStartDate, EndDate = e.EventEndDate, EventDate = e.EventStartDate, EventType = "LOCALEVENT",
                        ShortDescr = e.ShortDescr, EventTypeShortDescr = "Local event", EventShortDescr = e.ShortDescr, UserGen = e.Ugen, DateGen = e.Dgen,
                        BusinessObjects = new Dictionary<string, object> { ["localevents"] = new[] { e } }
                    });
                var list = new BusinessEventList
                {
                    StartDate = from, EndDate = to, EventLoc = new EventLocation { LocKey = c.Rest.ClocKey, LongDescr = c.Rest.LongDescr, LocType = "CLOC" },
                    BusiEvents = new BusinessEvents { NumberOfEvents = events.Count, BusiEvent = List(events.OrderBy(e => e.EventDate)) }
                };
                return new BusinessEventListResult { ApiReturnInfo = Info(true, "OK"), BusinessEventList = list };
            });
            Route("weblog", ApiRoutes.Weblog.ConnectLocalEvent_GetLocalEvent, c =>
                (object)c.Rest.LocalEvents.FirstOrDefault(v => v.LocalEvent.LocalEventId == c.I("localEventId")) ?? new Reply(404, new { error = "unknown event" }));
            Route("weblog", ApiRoutes.Weblog.ConnectLocalEvent_PostLocalEvent, c =>
            {
                var view = c.Body<LocalEventView>();
                var error = CheckEvent(view);
                if (error != null) return Fail(error);
                view.LocalEvent.LocalEventId = _store.NewId();
                view.LocalEvent.Version = 1;
                view.LocalEvent.StateKey = view.LocalEvent.ActStateKey = "ACTIVE";
                view.LocalEvent.Ugen = c.User.UserName;
                view.LocalEvent.Dgen = DateTime.UtcNow;
                view.LocalEvent.RecurringEventSw = view.LocalEventCycle != null;
                if (view.LocalEventCycle != null) view.LocalEventCycle.LocalEventCylceId = view.LocalEvent.LocalEventId.ToString();
                c.Rest.LocalEvents.Add(view);
                return Ok(view);
            });
            Route("weblog", ApiRoutes.Weblog.ConnectLocalEvent_PatchLocalEvent, c =>
            {
                var view = c.Body<LocalEventView>();
                var error = CheckEvent(view);
                var stored = c.Rest.LocalEvents.FirstOrDefault(v => v.LocalEvent.LocalEventId == view?.LocalEvent?.LocalEventId);
                if (error != null || stored == null) return Fail(error ?? "Unknown event");
                if (view.LocalEvent.Version != null && view.LocalEvent.Version != stored.LocalEvent.Version) return Fail("The event was changed meanwhile");
                view.LocalEvent.Version = stored.LocalEvent.Version + 1;
                view.LocalEvent.StateKey = stored.LocalEvent.StateKey;
                view.LocalEvent.ActStateKey = stored.LocalEvent.ActStateKey;
                view.LocalEvent.Ugen = stored.LocalEvent.Ugen;
                view.LocalEvent.Dgen = stored.LocalEvent.Dgen;
                view.LocalEvent.RecurringEventSw = view.LocalEventCycle != null;
                c.Rest.LocalEvents[c.Rest.LocalEvents.IndexOf(stored)] = view;
                return Ok(view);
            });
            Route("weblog", ApiRoutes.Weblog.ConnectLocalEvent_DeleteLocalEvent, c =>
            {
                var view = c.Body<LocalEventView>();
                var stored = c.Rest.LocalEvents.FirstOrDefault(v => v.LocalEvent.LocalEventId == view?.LocalEvent?.LocalEventId);
                if (stored == null) return Fail("Unknown event");
                c.Rest.LocalEvents.Remove(stored);
                return Ok(stored);
            });

            Route("weblog", ApiRoutes.Weblog.ConnectGDPRAck_GetGDPRAckList, c =>
            {
                var g = _store.Seed.Gdpr;
                return new GDPRAckRetReq
                {
                    DeployKey = g.DeployKey, ReleaseKey = g.ReleaseKey, ReleaseDate = g.ReleaseDate,
                    HasToBeAcked = c.User.GdprAckedRelease != g.ReleaseKey, AckDate = c.User.GdprAckedRelease == g.ReleaseKey ? c.User.GdprAckDate : null
                };
            }, needsRestaurant: false);
            Route("weblog", ApiRoutes.Weblog.ConnectGDPRAck_PostGDPRAckRetReq, c =>
            {
                var g = _store.Seed.Gdpr;
                if (c.S("deployKey") != g.DeployKey || c.S("releaseKey") != g.ReleaseKey) return Fail("Not the current privacy statement");
                c.User.GdprAckedRelease = g.ReleaseKey;
                c.User.GdprAckDate = DateTime.UtcNow;
                return Ok(new GDPRAckRetObj { DeployKey = g.DeployKey, ReleaseKey = g.ReleaseKey });
            }, needsRestaurant: false);
        }

        private static string CheckEvent(LocalEventView view)
        {
            var e = view?.LocalEvent;
            if (e == null) return "No event";
            if (string.IsNullOrWhiteSpace(e.ShortDescr)) return "The event needs a title";
            if (e.EventStartDate == null) return "The event needs a start date";
            if (e.EventEndDate != null && e.EventEndDate < e.EventStartDate) return "The event ends before it starts";
            return null;
        }

        private BusinessEvent Event(string type, DateTime when, string text, IEnumerable<Order> orders) => new BusinessEvent
        {
            Id = when.Ticks / TimeSpan.TicksPerMinute, StartDate = when, EndDate = when, EventDate = when, EventType = type, ShortDescr = text,
            EventTypeShortDescr = text, EventShortDescr = text, UserGen = "SYSTEM", DateGen = when,
            BusinessObjects = new Dictionary<string, object>
            {
                ["custords"] = orders.Select(o => new
                {
                    custOrdId = o.Id, custOrdLineCount = o.Lines.Count(l => l.Qty > 0), sumPrice = o.Lines.Sum(l => l.Qty * P(l.SuKey).Price),
                    sumSU = (int)o.Lines.Sum(l => l.Qty), stateKey = o.OrdDate <= DateTime.UtcNow ? "CLOSED" : o.State, custOrdGrpKey = o.Group,
                    custTripId = o.Id, pushQualifier = "NONE", currencyKey = Currency
                }).ToList(),
                ["custtrips"] = orders.Select(o => new { custTripId = o.Id, ordDate = o.OrdDate, deliDate = o.DeliDate }).ToList()
            }
        };

        private static StaticContentOverview NewsFor(Call c, StaticContentOverview n) => new StaticContentOverview
        {
            PublishStartDate = n.PublishStartDate, PublishEndDate = n.PublishEndDate, StatContGroupKey = n.StatContGroupKey, StatContID = n.StatContID,
            ShortDescr = n.ShortDescr, LongDescr = n.LongDescr, Severity = n.Severity, PostDate = n.PostDate, ListBlob = n.ListBlob ?? new ObservableCollection<StaticContentBlob>(), Category = n.Category,
            ListAck = List((n.ListAck ?? new ObservableCollection<string>()).Where(a => a.StartsWith(c.User.UserName + ":")).Select(a => a.Substring(c.User.UserName.Length + 1)))
        };

        /// <summary>Acknowledgements are kept in ListAck as "user:TYPE".</summary>
        private static StatContAck Ack(Call c, StaticContentOverview n, string type)
        {
            n.ListAck ??= new ObservableCollection<string>();
            var entry = c.User.UserName + ":" + type.ToUpperInvariant();
            if (!n.ListAck.Contains(entry)) n.ListAck.Add(entry);
            return new StatContAck { AckDate = DateTime.UtcNow, AckType = type.ToUpperInvariant(), StatContId = n.StatContID, User = c.User.UserName, StatContAckId = n.StatContID * 1000 + n.ListAck.Count };
        }

        // ---------------------------------------------------------------- promotion and child-aid returns
        private void MapWeblogReturns()
        {
            Route("weblog", ApiRoutes.Weblog.ConnectPromoQuest_GetPromoQuestListCloud, c => new PromoQuestPromoList
            {
                PromoQuestClocs = List(c.Rest.PromoReturns.Select(r => r.PromoQuestCloc)
                    .Where(r => (c.S("listType") ?? "ACTUAL") != "ACTUAL" || r.PromoQuest?.EndRetPeriod == null || r.PromoQuest.EndRetPeriod >= DateTime.UtcNow.Date))
            });
            Route("weblog", ApiRoutes.Weblog.ConnectPromoQuest_GetPromoQuestDetListCloud, c =>
                (object)c.Rest.PromoReturns.FirstOrDefault(r => r.PromoQuestCloc.PromoQuestClocid == c.S("promoQuestClocId")) ?? new Reply(404, new { error = "unknown return" }));
            Route("weblog", ApiRoutes.Weblog.ConnectPromoQuest_PutPromoQuestClocCloud, c =>
            {
                var r = c.Rest.PromoReturns.FirstOrDefault(x => x.PromoQuestCloc.PromoQuestClocid == c.S("promoQuestClocId"))?.PromoQuestCloc;
                if (r == null) return Fail("Unknown return");
                if (r.Version != c.I("version")) return Fail("The return was changed meanwhile");
                if (r.StateKey != "OPEN") return Fail("The return is already submitted");
                var pickup = c.T("pickupDate");
                if (pickup != null && r.PromoQuest?.AllowPickupDateSelectSw == false) return Fail("No pickup date can be chosen");
                r.UserComment = c.S("comment") ?? r.UserComment;
                r.ReqPickupDate = pickup ?? r.ReqPickupDate;
                r.Version++;
                return Ok(r);
            });
            Route("weblog", ApiRoutes.Weblog.ConnectPromoQuest_PutConfirmPromoQuestCloud, c =>
            {
                var r = c.Rest.PromoReturns.FirstOrDefault(x => x.PromoQuestCloc.PromoQuestClocid == c.S("promoQuestClocId"))?.PromoQuestCloc;
                if (r == null) return Fail("Unknown return");
                if (r.Version != c.I("version")) return Fail("The return was changed meanwhile");
                if (r.StateKey != "OPEN") return Fail("The return is already submitted");
                r.StateKey = "CONFIRMED";
                r.FirstPrintDate ??= DateTime.UtcNow;
                r.LastPrintDate = DateTime.UtcNow;
                r.FirstPrintUserKey ??= c.User.UserName;
                r.LastPrintUserKey = c.User.UserName;
                r.Version++;
                return Ok(r);
            });
            Route("weblog", ApiRoutes.Weblog.ConnectPromoQuest_PutUpdatePromoQuestDetCloud, c =>
            {
                var owner = c.Rest.PromoReturns.FirstOrDefault(x => x.PromoQuestDets.Any(d => d.PromoQuestDetId == c.S("promoQuestDetId")));
                var det = owner?.PromoQuestDets.First(d => d.PromoQuestDetId == c.S("promoQuestDetId"));
                if (det == null) return Fail("Unknown return line");
                if (det.Version != c.I("version")) return Fail("The return line was changed meanwhile");
                if (owner.PromoQuestCloc.StateKey != "OPEN") return Fail("The return is already submitted");
                var qty = c.D("quantity");
                if (qty < 0) return Fail("Quantity out of range");
                LogChange(c, det.PromoQuestDetId, "promoquestdet", "PROMORETURN", "QtyExec", det.QtyExec, qty);
                det.QtyOrd = det.QtyExec = qty;
                det.QtyUOMKey = c.S("qtyUomKey") ?? det.QtyUOMKey;
                det.Version++;
                return Ok(det);
            });
            // Working days (Monday to Friday) from tomorrow in the period asked for.
            Route("weblog", ApiRoutes.Weblog.ConnectPromoQuest_ConnectGetAvailablePickupDate, c =>
            {
                var from = (c.T("startDate") ?? DateTime.UtcNow).Date;
                if (from <= DateTime.UtcNow.Date) from = DateTime.UtcNow.Date.AddDays(1);
                var to = (c.T("endDate") ?? from.AddDays(14)).Date;
                var days = new List<DateTime>();
                for (var d = from; d <= to && days.Count < 60; d = d.AddDays(1))
                    if (d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday) days.Add(DateTime.SpecifyKind(d.AddHours(8), DateTimeKind.Utc));
                return days;
            });

            Route("weblog", ApiRoutes.Weblog.CustomerReturnRequest_ConnectListCustReturnRequest, c => ChildAidList(c));
            Route("weblog", ApiRoutes.Weblog.CustomerReturnRequest_ConnectCreateCustReturnRequest, c =>
            {
                var req = c.Body<RetrunRequestCreationModel>();
                if (req?.Barcodes == null || req.Barcodes.Count == 0) return new Reply(400, new { error = "no barcodes" });
                var codes = req.Barcodes.Select(b => b?.Trim()).Where(b => !string.IsNullOrEmpty(b)).Distinct().ToList();
                var wrong = codes.FirstOrDefault(code => !code.All(char.IsLetterOrDigit));
                if (wrong != null) return new Reply(400, new { error = $"not a bag barcode: {wrong}" });
                foreach (var code in codes)
                {
                    if (c.Rest.ChildAid.Any(a => a.ScannedKey == code)) continue;
                    c.Rest.ChildAid.Add(new CustRetReqChildAid { Key = _store.NewId().ToString(), ScannedKey = code });
                }
                return ChildAidList(c);
            });
            Route("weblog", ApiRoutes.Weblog.CustomerReturnRequest_ConnectDeleteCustReturnRequest, c =>
            {
                var bag = c.Rest.ChildAid.FirstOrDefault(a => a.Key == c.S("custRetReqId"));
                if (bag == null) return new Reply(404, new { error = "unknown return request" });
                c.Rest.ChildAid.Remove(bag);
                return ChildAidList(c);
            });
        }

        private static object ChildAidList(Call c) => new ReturnRequestDetailsWrapper
        {
            CustReturnRequests = List(c.Rest.ChildAid.Select(a => new ReturnRequestDetails { ReturnRequestId = long.Parse(a.Key), CustRetReqChildAid = a }))
        };
    }
}
