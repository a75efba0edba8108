// Stands in for the Talteto Transport API (the driver side): trip pool and assignment, trip plan,
// allocation to a device, delays, trip and stop results, note images and master data. The data is
// the seed's "transport" part, kept as JSON in the wire shape of the Talteto.Backend.Driver types.
using Newtonsoft.Json.Linq;
using Talteto.Backend;

namespace TaltetoApi
{
    public partial class Api
    {
        private JObject T => _store.Seed.Transport ?? (_store.Seed.Transport = new JObject());
        private IEnumerable<JObject> Trips => (T["trips"] as JArray ?? new JArray()).OfType<JObject>();

        /// <summary>The driver record of the signed-in user.</summary>
        private JObject DriverOf(Call c) => (T["drivers"] as JArray ?? new JArray()).OfType<JObject>()
            .FirstOrDefault(d => string.Equals((string)d["userKey"], c.User.UserName, StringComparison.OrdinalIgnoreCase));

        private static JObject Simple(JObject driver) => new JObject
        {
            ["driverId"] = driver["driverId"], ["firstName"] = driver["firstName"], ["lastName"] = driver["lastName"], ["longDescr"] = driver["longDescr"],
            ["intOrExt"] = driver["intOrExt"], ["userKey"] = driver["userKey"], ["userId"] = driver["userId"]
        };

        private static bool IsMine(JObject trip, JObject driver) => (long?)trip["driverDistEmpl1"]?["driver"]?["driverId"] == (long?)driver["driverId"];
        private static DateTime Depart(JObject trip) => (DateTime)trip["plannedDepartDate"];
        private JObject TripByKey(Call c) => Trips.FirstOrDefault(t => (string)t["distTripKey"] == c.S("distTripKey"));
        private JArray Allocations => (JArray)(T["allocations"] ??= new JArray());

        private static object Done(object value = null, string text = "OK") => new
        {
            apiReturnInfo = new { returnId = Guid.NewGuid().ToString("N"), returnClass = "SUCCESS", returnCode = "0", returnText = text, returnDgen = DateTime.UtcNow.ToString("o") },
            apiReturnObject = value
        };

        private static object Refused(string text) => new
        {
            apiReturnInfo = new { returnId = Guid.NewGuid().ToString("N"), returnClass = "ERROR", returnCode = "1", returnText = text, returnDgen = DateTime.UtcNow.ToString("o") }
        };

        private void Driver(string route, Func<Call, JObject, object> handler) =>
            Route("transport", route, c => DriverOf(c) is JObject d ? handler(c, d) : new Reply(403, new { error = "the user is no driver" }), needsRestaurant: false);

        public void MapTransport()
        {
            MapEmpties();
            Driver(ApiRoutes.Transport.Driver_Get, (c, d) => d);
            Driver(ApiRoutes.Transport.DistTripPool_GetTripDistribtionCenters, (c, d) => new JObject { ["dcs"] = T["dcs"] ?? new JArray() });
            Driver(ApiRoutes.Transport.TruckTrailer_GetDistTruckTrailerList, (c, d) => new JObject
            {
                ["trucks"] = new JArray((T["trucks"] as JArray ?? new JArray()).Where(x => string.IsNullOrEmpty(c.S("dcKey")) || (string)x["dcKey"] == c.S("dcKey"))),
                ["trailers"] = new JArray((T["trailers"] as JArray ?? new JArray()).Where(x => string.IsNullOrEmpty(c.S("dcKey")) || (string)x["dcKey"] == c.S("dcKey")))
            });
            Driver(ApiRoutes.Transport.ReturnableAssets_GetMasterData, (c, d) => new JObject { ["distRas"] = T["returnableAssets"] ?? new JArray() });
            Driver(ApiRoutes.Transport.Delays_GetDelayMasterdata, (c, d) => T["delayMasterdata"] ?? new JObject());

            // Trips nobody drives yet, departing in the period, from the DC asked for.
            Driver(ApiRoutes.Transport.DistTripPool_GetPool, (c, d) => Trips.Where(t => t["driverDistEmpl1"] == null || t["driverDistEmpl1"].Type == JTokenType.Null)
                .Where(t => Depart(t) >= (c.T("fromDate") ?? DateTime.MinValue) && Depart(t) <= (c.T("toDate") ?? DateTime.MaxValue))
                .Where(t => string.IsNullOrEmpty(c.S("dckey")) || (string)t["startDc"]?["dcKey"] == c.S("dckey")).ToList());
            Driver(ApiRoutes.Transport.DistTripAssign_GetDistTripInfo, (c, d) =>
            {
                var trip = TripByKey(c);
                if (trip == null) return new Reply(404, new { error = "unknown trip" });
                var free = trip["driverDistEmpl1"] == null || trip["driverDistEmpl1"].Type == JTokenType.Null;
                var allocated = Allocations.Any(a => (string)a["distTrip"]?["distTripKey"] == (string)trip["distTripKey"]);
                return new JObject
                {
                    ["driver"] = d, ["distTrip"] = trip,
                    ["assignable"] = new JObject { ["assignableSw"] = free, ["assignableInfoKey"] = allocated ? "ALLOCATED" : "NOT_ALLOCATED" }
                };
            });
            Driver(ApiRoutes.Transport.DistTripAssign_Assign, (c, d) =>
            {
                var trip = TripByKey(c);
                if (trip == null) return Refused("Unknown trip");
                if (trip["driverDistEmpl1"] != null && trip["driverDistEmpl1"].Type != JTokenType.Null && !IsMine(trip, d)) return Refused("The trip has a driver already");
                trip["driverDistEmpl1"] = new JObject
                {
                    ["distEmplId"] = d["distEmpl"]?["distEmplId"], ["distEmplKey"] = d["distEmpl"]?["distEmplKey"], ["firstName"] = d["firstName"],
                    ["lastName"] = d["lastName"], ["driver"] = Simple(d)
                };
                return Done();
            });
            Driver(ApiRoutes.Transport.DistTripAssign_UnAssign, (c, d) =>
            {
                var trip = TripByKey(c);
                if (trip == null || !IsMine(trip, d)) return Refused("The trip is not yours");
                if (Allocations.Any(a => (string)a["distTrip"]?["distTripKey"] == (string)trip["distTripKey"])) return Refused("The trip is allocated to a device");
                trip["driverDistEmpl1"] = null;
                return Done();
            });

            // The departure of each trip of this driver, and of those among them not yet on a device.
            Driver(ApiRoutes.Transport.DistTripPlanOverview_DistTripPlanOverviewList, (c, d) =>
            {
                var mine = Trips.Where(t => IsMine(t, d) && Depart(t) >= (c.T("fromDate") ?? DateTime.MinValue) && Depart(t) <= (c.T("toDate") ?? DateTime.MaxValue)).ToList();
                return new JObject
                {
                    ["driver"] = Simple(d),
                    ["trips"] = new JArray(mine.Select(Depart).OrderBy(x => x)),
                    ["allocatableTrips"] = new JArray(mine.Where(t => Allocations.All(a => (string)a["distTrip"]?["distTripKey"] != (string)t["distTripKey"]))
                        .Select(Depart).OrderBy(x => x))
                };
            });
            Driver(ApiRoutes.Transport.DistTripPlanOverview_GetDistTripPlan, (c, d) =>
            {
                var day = (c.T("tripDate") ?? DateTime.UtcNow).Date;
                return new JObject
                {
                    ["driver"] = d,
                    ["distTrips"] = new JArray(Trips.Where(t => IsMine(t, d) && Depart(t).Date == day).Select(t =>
                    {
                        var copy = (JObject)t.DeepClone();
                        var alloc = Allocations.FirstOrDefault(a => (string)a["distTrip"]?["distTripKey"] == (string)t["distTripKey"]);
                        copy["allocationInfo"] = alloc == null ? null : new JObject { ["driver"] = alloc["driver"] };
                        copy["loaderType"] = t["distLoaderTypeDescr"];
                        return copy;
                    }))
                };
            });

            // A trip of this driver goes onto this device; another device's allocation is replaced.
            Driver(ApiRoutes.Transport.DistTripAllocation_Allocate, (c, d) =>
            {
                var body = c.Body<JObject>();
                var trip = Trips.FirstOrDefault(t => (string)t["distTripKey"] == (string)body?["distTripKey"]);
                if (trip == null || !IsMine(trip, d)) return new Reply(400, Refused("The trip is not yours"));
                foreach (var old in Allocations.Where(a => (string)a["distTrip"]?["distTripKey"] == (string)trip["distTripKey"]).ToList()) old.Remove();
                var trx = new JObject { ["trxTripId"] = _store.NewId(), ["allocationTime"] = DateTime.UtcNow, ["displayStateKey"] = "OPEN", ["driverId"] = d["driverId"] };
                Allocations.Add(new JObject { ["distTrip"] = trip, ["trxTrip"] = trx, ["deviceInfo"] = body["deviceInfo"], ["appInfo"] = body["appInfo"], ["driver"] = d });
                var exe = Execution(trip);
                return new JObject
                {
                    ["driver"] = d,
                    ["trip"] = new JObject { ["distTrip"] = trip, ["trxTrip"] = trx, ["trxTripTasks"] = exe["trxTripTasks"], ["tripStops"] = exe["tripStops"] }
                };
            });
            Driver(ApiRoutes.Transport.DistTripAllocation_GetAllocationList, (c, d) => new JObject
            {
                ["driver"] = d,
                ["allocatedTrips"] = new JArray(Allocations.OfType<JObject>().Where(a => (long?)a["driver"]?["driverId"] == (long?)d["driverId"])
                    .Where(a => Depart((JObject)a["distTrip"]) >= (c.T("fromDate") ?? DateTime.MinValue) && Depart((JObject)a["distTrip"]) <= (c.T("toDate") ?? DateTime.MaxValue))
                    .Select(a => new JObject { ["distTrip"] = a["distTrip"], ["trxTrip"] = a["trxTrip"], ["deviceInfo"] = a["deviceInfo"], ["appInfo"] = a["appInfo"] }))
            });
            Driver(ApiRoutes.Transport.DistTripAllocation_Unallocate, (c, d) =>
            {
                var body = c.Body<JObject>();
                var tripId = (long?)body?["trip"]?["distTrip"]?["distTripId"];
                var trxId = (long?)body?["trip"]?["trxTrip"]?["trxTripId"];
                var gone = Allocations.OfType<JObject>().Where(a => (long?)a["distTrip"]?["distTripId"] == tripId || (trxId != null && (long?)a["trxTrip"]?["trxTripId"] == trxId)).ToList();
                if (gone.Count == 0) return Refused("The trip is not allocated");
                foreach (var a in gone) a.Remove();
                return Done();
            });

            // Delays per trip stop: the stop's delay events as the driver reported them.
            Driver(ApiRoutes.Transport.Delays_GetTripDelayEvents, (c, d) =>
            {
                var trip = TripByKey(c);
                if (trip == null) return new Reply(404, new { error = "unknown trip" });
                return new JObject { ["distTripStop"] = new JArray((trip["distTripStops"] as JArray ?? new JArray()).OfType<JObject>().Select(s => new JObject { ["distTripStop"] = s })) };
            });
            Driver(ApiRoutes.Transport.Delays_PostDelayEvent, (c, d) =>
            {
                var body = c.Body<JObject>();
                var stop = Stop((long?)body?["distTripStop"]?["distTripStopId"]);
                if (stop == null) return Refused("Unknown trip stop");
                var ev = (JObject)(body["distTripStop"]["delayEvent"] ?? new JObject()).DeepClone();
                var reasonId = (long?)ev["delayReason"]?["delayReasonId"];
                ev["delayReason"] = (T["delayMasterdata"]?["delayStopReasons"] as JArray ?? new JArray()).FirstOrDefault(r => (long?)r["delayReasonId"] == reasonId);
                ev["delayEventId"] = _store.NewId();
                ev["delayCreatedAt"] = DateTime.UtcNow;
                ev["delayLastModifiedAt"] = DateTime.UtcNow;
                ev["delayCreatedByUser"] = c.User.UserName;
                ev["delayInitiatedForThisStop"] = true;
                ((JArray)(stop["delayEvents"] ??= new JArray())).Add(ev);
                return Done(new JObject { ["delayEvent"] = ev, ["tripStops"] = new JArray(new JObject { ["distTripStop"] = stop }) });
            });
            Driver(ApiRoutes.Transport.Delays_PutDelayEvent, (c, d) => ChangeDelay(c, false));
            Driver(ApiRoutes.Transport.Delays_DeleteDelayEvent, (c, d) => ChangeDelay(c, true));

            // Results are kept; the task states they report are set on the trip's execution, and a stop
            // reported closed closes the stop.
            Driver(ApiRoutes.Transport.TripResults_PostDistTripTask_1, (c, d) =>
            {
                CloseTasks(c.Body<JObject>()?["trip"]?["trxTripTasks"], "trxTripTaskId");
                return Result(c, "tripResults");
            });
            Driver(ApiRoutes.Transport.TripResults_PostDistTripTask_2, (c, d) =>
            {
                var body = c.Body<JObject>();
                var stop = Stop((long?)body?["distTripStop"]?["distTripStopId"]);
                if (stop != null && (string)body["trxStop"]?["displayStateKey"] == "CLOSED") stop["displayStateKey"] = "CLOSED";
                CloseTasks(body?["trxStopTasks"], "trxStopTaskId");
                return Result(c, "stopResults");
            });
            Driver(ApiRoutes.Transport.NoteImage_TrxNoteImage, (c, d) =>
            {
                var body = c.Body<JObject>();
                if (body == null) return new Reply(400, Refused("No image"));
                ((JArray)(T["noteImages"] ??= new JArray())).Add(new JObject { ["objType"] = c.S("objType"), ["objId"] = c.I("objId"), ["image"] = body });
                return Done();
            });
        }

        private JObject Stop(long? stopId) => stopId == null ? null
            : Trips.SelectMany(t => (t["distTripStops"] as JArray ?? new JArray()).OfType<JObject>()).FirstOrDefault(s => (long?)s["distTripStopId"] == stopId);

        private object ChangeDelay(Call c, bool delete)
        {
            var eventId = c.L("eventId");
            var stop = Trips.SelectMany(t => (t["distTripStops"] as JArray ?? new JArray()).OfType<JObject>())
                .FirstOrDefault(s => (s["delayEvents"] as JArray ?? new JArray()).Any(e => (long?)e["delayEventId"] == eventId));
            var ev = (stop?["delayEvents"] as JArray)?.OfType<JObject>().First(e => (long?)e["delayEventId"] == eventId);
            if (ev == null) return Refused("Unknown delay event");
            if (delete) ev.Remove();
            else
            {
                var change = c.Body<JObject>()?["distTripStop"]?["delayEvent"];
                if (change?["delayMinutes"] != null) ev["delayMinutes"] = change["delayMinutes"];
                ev["delayLastModifiedAt"] = DateTime.UtcNow;
            }
            return Done(new JObject { ["delayEvent"] = ev, ["tripStops"] = new JArray(new JObject { ["distTripStop"] = stop }) });
        }

        /// <summary>
        /// A trip's execution: its trip tasks and, per stop, the stop record and the stop tasks, made once
        /// from the seed's "tripTasks" and "stopTasks" (task keys in order) and kept; results set task states.
        /// </summary>
        private JObject Execution(JObject trip)
        {
            var all = (JObject)(T["executions"] ??= new JObject());
            JArray Tasks(string list, string id) => new JArray((T[list] as JArray ?? new JArray()).Select((k, i) => new JObject
            {
                [id] = _store.NewId(), ["trxCfgTaskKey"] = k, ["trxCfgTaskType"] = ((string)k).Substring(((string)k).IndexOf('.') + 1),
                ["displayStateKey"] = "OPEN", ["seq"] = i + 1, ["mandatory"] = true
            }));
            var exe = (JObject)(all[(string)trip["distTripKey"]] ??= new JObject { ["trxTripTasks"] = Tasks("tripTasks", "trxTripTaskId"), ["stops"] = new JObject() });
            foreach (var s in (trip["distTripStops"] as JArray ?? new JArray()).OfType<JObject>())
                exe["stops"][(string)s["distTripStopId"]] ??= new JObject
                {
                    ["trxStop"] = new JObject { ["trxStopId"] = _store.NewId(), ["displayStateKey"] = "OPEN" }, ["trxStopTasks"] = Tasks("stopTasks", "trxStopTaskId")
                };
            return new JObject
            {
                ["trxTripTasks"] = exe["trxTripTasks"].DeepClone(),
                ["tripStops"] = new JArray((trip["distTripStops"] as JArray ?? new JArray()).Select(s => new JObject
                {
                    ["distTripStop"] = s.DeepClone(), ["trxStop"] = exe["stops"][(string)s["distTripStopId"]]["trxStop"].DeepClone(),
                    ["trxStopTasks"] = exe["stops"][(string)s["distTripStopId"]]["trxStopTasks"].DeepClone()
                }))
            };
        }

        /// <summary>Sets the state of the tasks a result reports (by id) on the executions.</summary>
        private void CloseTasks(JToken results, string id)
        {
            var tasks = (T["executions"] as JObject ?? new JObject()).Descendants().OfType<JObject>().Where(t => t[id] != null).ToList();
            foreach (var r in (results as JArray ?? new JArray()).Where(r => r["response"]?["stateKey"] != null))
                foreach (var task in tasks.Where(t => (long?)t[id] == (long?)r[id])) task["displayStateKey"] = r["response"]["stateKey"];
        }

        private object Result(Call c, string list)
        {
            var body = c.Body<JObject>();
            if (body == null) return new Reply(400, Refused("No result"));
            ((JArray)(T[list] ??= new JArray())).Add(new JObject { ["received"] = DateTime.UtcNow, ["by"] = c.User.UserName, ["result"] = body });
            return Done();
        }
    }
}
