/*
 * Exercises the driver services that the restaurant app's container also carries: signed in as the
 * seed's driver, tests call trip, pooling, allocation, delay, sync, handbook and empties services
 * directly and block on their results. The driver is signed in through the login page once; later
 * test instances find the same user and skip it. Allocation and the sync queue persist across
 * tests, so tests unallocate trips and remove the items they queued themselves. Sync results are
 * checked by waiting for a queued SyncActivity to reach Success.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ElroVo.PageModels.Shared;
using Talteto.Models.Driver;
using Talteto.Shared.Services.Driver.Interfaces;
using Talteto.Shared.Services.Interfaces;
using Xamarin.Forms.Platform.Android;
using Xunit;

namespace ElroVo.Tests
{
    /// <summary>
    /// J36: the driver services of Talteto.Shared, resolved from the app's container and used as the
    /// driver app would, signed in as the seed's driver (he has no restaurant to pick).
    /// </summary>
    [Collection("app")]
    public class DriverTests
    {
        const string Dirk = "dirk.devries@talteto.test";
        /// <summary>
        /// Noon of the current day, so the trip plan lookup falls well inside today.
        /// </summary>
        static readonly DateTime Today = DateTime.Today.AddHours(12);

        /// <summary>
        /// xUnit builds a new instance per test, so sign-in runs on each construction and returns
        /// early while the driver is still signed in.
        /// </summary>
        public DriverTests(AppSession app) => SignInDriver();

        static T R<T>() where T : class => AppContainer.Resolve<T>();
        /// <summary>
        /// Task.Run moves the async call off the calling thread's synchronization context, which
        /// avoids deadlocking on GetResult.
        /// </summary>
        static T Run<T>(Func<Task<T>> call) => Task.Run(call).GetAwaiter().GetResult();

        /// <summary>Signs the driver in through the login page, as the fixture signs in anna.</summary>
        static void SignInDriver()
        {
            // The early return skips the logout and login round trip when the driver is already
            // the stored user.
            if (Talteto.Shared.Settings.DisplayableId == Dirk) return;
            HeadlessHost.RunAndWait(() => Task.Run(() => R<ISessionService>().Logout(true)));
            HeadlessHost.Run(() => AppSession.App.SwitchTo<LoginPageModel>());
            var login = AppSession.WaitForPageModel<LoginPageModel>();
            AppSession.Tap(login.LoginCommand);
            Assert.True(AppSession.WaitFor(() => HeadlessHost.Screen.Text.Contains("--- ")), HeadlessHost.Screen.Text);
            AppSession.Screen("answer " + Dirk);
            // Waits for both the stored user and the end of the busy state, so the tests start
            // only after sign-in has finished.
            Assert.True(AppSession.WaitFor(() => Talteto.Shared.Settings.DisplayableId == Dirk && !login.IsBusy));
        }

        static SyncActivity Synced(SyncActivity activity)
        {
            // On timeout, the failure names the task and its last state.
            Assert.True(AppSession.WaitFor(() => activity.SyncActivityState == SyncActivityState.Success), $"{activity.TaskName}: {activity.SyncActivityState}");
            return activity;
        }

        /// <summary>
        /// Builds a delay for a stop of trip T-1001 with a fixed reason and a new DelayRefUuid,
        /// which the tests use to find that event locally and on the server.
        /// </summary>
        static DelayRequest Delay(long stopId, string stopKey, int minutes) => new DelayRequest
        {
            DistTripId = new DistTripId { DistTripId1 = 1001, DistTripKey = "T-1001" },
            DistTripStopIdWithDelayEvent = new DistTripStopIdWithDelayEvent
            {
                DistTripStopId = stopId, DistTripStopKey = stopKey, DistBuspKey = "1002",
                DelayEvent = new DelayEventRequest { DelayMinutes = minutes, DelayReason = new DelayReasonId { DelayReasonId1 = 1, DelayReasonText = "Traffic jam" }, DelayRefUuid = Guid.NewGuid() }
            }
        };

        [Fact]
        public void J36_trips_of_the_driver_today_and_per_day()
        {
            Assert.Equal("Dirk de Vries", Run(() => R<IDriverInfoService>().RefreshDriverInfo()).Driver.LongDescr);
            Assert.Equal(31, R<IDriverInfoService>().GetDriverInfo().Driver.DriverId);

            var plan = Run(() => R<ITripService>().GetTripPlan(Today));
            // The driver has T-1001 and T-1003 today; keys are sorted because the plan's order is
            // not relied on.
            Assert.Equal(new[] { "T-1001", "T-1003" }, plan.DistTrips.Select(t => t.DistTripKey).OrderBy(k => k));

            var days = Run(() => R<ITripService>().GetAmountOfTripPerDays(DateTime.Today, DateTime.Today.AddDays(3)));
            // Sorted by DayKey, today's two trips come first and the following days have none.
            Assert.Equal(new[] { 2, 0, 0 }, days.Days.OrderBy(d => d.DayKey).Select(d => d.TotalNumberOfTrips));
        }

        [Fact]
        public void J36_a_pool_trip_assigned_leaves_the_pool_and_unassigned_comes_back()
        {
            var pooling = R<IPoolingService>();
            Assert.Equal("DC01", Assert.Single(Run(() => pooling.GetTripPoolDCsFromRemote())).DCKey);
            Assert.Contains(Run(() => pooling.GetTripPoolFromRemote("DC01")), t => t.DistTripKey == "T-1002");
            Assert.True(Run(() => pooling.GetTripInfo("T-1002")).Assignable);

            // Assigning moves T-1002 out of the DC01 pool and into the driver's plan; unassigning
            // puts it back in the pool.
            Assert.True(Run(() => pooling.AssignTrip("T-1002")));
            Assert.DoesNotContain(Run(() => pooling.GetTripPoolFromRemote("DC01")), t => t.DistTripKey == "T-1002");
            Assert.Contains(Run(() => R<ITripService>().GetTripPlan(Today)).DistTrips, t => t.DistTripKey == "T-1002");

            Assert.True(Run(() => R<ITripService>().Unassign("T-1002")));
            Assert.Contains(Run(() => pooling.GetTripPoolFromRemote("DC01")), t => t.DistTripKey == "T-1002");
        }

        [Fact]
        public void J36_allocating_a_trip_keeps_it_with_its_tasks_on_the_device_until_unallocated()
        {
            var allocation = R<IAllocationTripService>();
            var trip = Run(() => allocation.AllocateTrip("T-1001"));

            // The allocated trip is kept on the device and read back without a server call.
            Assert.Equal("T-1001", allocation.GetAllocatedTrip().Trip.DistTrip.DistTripKey);
            Assert.Contains(trip.Trip.TrxTripTasks, t => t.TrxCfgTaskKey == "TRIP.START_TRIP");
            Assert.Equal(new long?[] { 100101, 100102 }, trip.Trip.TripStops.Select(s => s.DistTripStop.DistTripStopId));
            // While allocated, the trip key is reported as allocated on other devices; after
            // unallocating, the string is empty.
            Assert.Equal("T-1001", Run(() => allocation.GetAllocatedTripsOnOtherDevices()));
            Assert.True(Run(() => allocation.UpdateTruckTrailerList("DC01")));
            Assert.Equal("12-BXL-4", Assert.Single(allocation.GetTruckTrailerList().Trucks).LicensePlate);

            Assert.True(Run(() => allocation.UnallocateTrip()));
            Assert.Null(allocation.GetAllocatedTrip());
            Assert.Equal("", Run(() => allocation.GetAllocatedTripsOnOtherDevices()));
        }

        [Fact]
        public void J36_a_recorded_delay_is_synced_to_the_server_and_confirmed_locally()
        {
            var trip = Run(() => R<IAllocationTripService>().AllocateTrip("T-1001"));
            // Seeds the local delay state from the allocated trip's stops, so AddLocalDelay has a
            // stop to attach to.
            R<ILocalOperationsService>().SetLocalDelaysFromAllocation(trip.Trip.DistTrip.DistTripStops);
            Assert.Equal("TRAFFIC", Run(() => R<IDelayService>().UpdateDelayMasterData()).DelayStopReasons.Single().DelayReasonKey);

            var delay = Delay(100102, "S-1001-2", 15);
            R<ILocalOperationsService>().AddLocalDelay(delay, true);
            var uuid = delay.DistTripStopIdWithDelayEvent.DelayEvent.DelayRefUuid;
            // Raised from 15 to 20 minutes, the stop's arrival moves by the 5 minutes between.
            DateTime? Arrival() => R<ILocalOperationsService>().GetLocalDelays().Single(s => s.DelayEvents.Any(e => e.DelayRefUuid == uuid)).RevisedPlannedArrivDate;
            var before = Arrival().Value;
            R<ILocalOperationsService>().UpdateLocalDelay(uuid.Value, 20);
            // Raised from 15 to 20 minutes: the arrival moves by the 5-minute difference.
            Assert.Equal(before.AddMinutes(5), Arrival());
            Assert.True(R<IDelayService>().CreateTripDelayEvent(delay));
            // The last item in the queue is the one CreateTripDelayEvent just added.
            Synced(R<ISyncService>().SyncQueue.Last());

            var onServer = Run(() => R<IDelayService>().GetTripDelayEvents("T-1001")).SelectMany(s => s.DistTripStop.DelayEvents).Single(e => e.DelayRefUuid == uuid);
            // The server holds 15, the minutes in the request that was sent; the raise to 20 is
            // not in that request.
            Assert.Equal(15, onServer.DelayMinutes);
            Assert.Equal("Traffic jam", onServer.DelayReason.LongDescr);
            // After a successful sync, the local copy of the event is marked confirmed.
            Assert.True(R<ILocalOperationsService>().GetLocalDelays().SelectMany(s => s.DelayEvents).Single(e => e.DelayRefUuid == uuid).IsDelayConfirmed);
            Run(() => R<IAllocationTripService>().UnallocateTrip());
        }

        [Fact]
        public void J36_a_started_trip_is_synced_and_the_server_keeps_the_start()
        {
            var allocation = R<IAllocationTripService>();
            Run(() => allocation.AllocateTrip("T-1003"));
            // StartTrip needs an allocated trip; PostTripResult then queues the start for sync.
            Assert.True(R<ILocalOperationsService>().StartTrip());
            R<ITripService>().PostTripResult(true);

            Synced(R<ISyncService>().SyncQueue.Last());
            Assert.Equal(SyncActivityState.Success, allocation.GetAllocatedTrip().Trip.DistTrip.StartDC.SyncActivityState);
            // Reallocating loads the trip again, showing the start as the server kept it: task
            // closed and StartDC transferred.
            var again = Run(() => allocation.AllocateTrip("T-1003"));
            Assert.Equal("CLOSED", again.Trip.TrxTripTasks.Single(t => t.TrxCfgTaskKey == "TRIP.START_TRIP").DisplayStateKey);
            Assert.True(again.Trip.DistTrip.StartDC.IsTransferred);
            Run(() => allocation.UnallocateTrip());
        }

        [Fact]
        public void J36_the_driver_handbook_and_the_empties_types_and_counting()
        {
            Assert.EndsWith("/docs/driver-handbook.pdf", Run(() => R<IHandbookService>().GetDriverHandbook()).Path);

            var empties = R<IDriverEmptiesService>();
            Assert.True(Run(() => empties.UpdateEmptyReturnTypes()));
            Assert.Equal(new[] { "CRATE", "PALLET" }, empties.GetCollectedEmptyReturnsTypes().Select(r => r.DistRaKey));
            // The empties count takes an image with a country and time; the server returns an id
            // for the image and, here, no counts.
            var counted = Run(() => empties.GetEmptyReturnsCounts(new DriverEmptyImageData { Image = "aGVsbG8=", Country = "NL", DateTime = DateTime.UtcNow }));
            Assert.False(string.IsNullOrEmpty(counted.ImageId));
            Assert.Empty(counted.Counts);
        }

        // ---- rules

        [Fact]
        public void A_sync_item_waits_for_the_item_it_depends_on_and_a_failed_send_backs_off()
        {
            // The sync queue is shared and keeps running, so this test removes both of its items
            // in finally.
            var sync = R<ISyncService>();
            // A delay change without a server event id matches no send: it fails (status 0).
            var parent = new SyncActivity
            {
                TaskName = "unsendable",
                SyncItem = new Talteto.Backend.Driver.DelayUpdateRequestWrapper { DistTripStop = new Talteto.Backend.Driver.DelayUpdateRequest { DelayEvent = new Talteto.Backend.Driver.DelayEventUpdate() } }
            };
            var child = new SyncActivity
            {
                TaskName = "note image",
                SyncItem = new TripStopNoteImageResult { Base64Image = "aGk=", Extension = ".jpg", NoteRefUuid = Guid.NewGuid(), ObjId = 1, ObjType = TripStopNoteImageResult.NoteObjectType._5 }
            };
            // The child may be sent only after the parent succeeds.
            child.DependentSyncActivities.Add(parent);
            try
            {
                sync.AddNewSyncItem(parent);
                sync.AddNewSyncItem(child);
                // After the first failed send, the parent's next try is set 20 to 30 seconds
                // ahead, while the child has not been tried at all.
                Assert.True(AppSession.WaitFor(() => parent.RetryAttempts == 1));
                Assert.Equal(SyncActivityState.Fail, parent.SyncActivityState);
                Assert.InRange(parent.NextRetryAttempt - DateTime.Now, TimeSpan.FromSeconds(20), TimeSpan.FromSeconds(30));
                Assert.Equal(SyncActivityState.Pending, child.SyncActivityState);
                Assert.Equal(0, child.RetryAttempts);

                // Marking the parent successful by hand and restarting the queue lets the child go
                // through.
                parent.SyncActivityState = SyncActivityState.Success;
                sync.Restart(false);
                Synced(child);
            }
            finally
            {
                sync.SyncQueue.Remove(parent);
                sync.SyncQueue.Remove(child);
            }
        }

        [Fact]
        public void Local_operations_follow_the_trip_stop_by_stop()
        {
            var ops = R<ILocalOperationsService>();
            var allocation = R<IAllocationTripService>();
            // With no allocated trip, StartTrip fails and no stop counts as open.
            allocation.ClearAllocatedTrip();
            Assert.False(ops.StartTrip());
            // These asserts show HasOpenStop asking whether any stop other than the given id is
            // not yet completed; null excludes none.
            Assert.False(ops.HasOpenStop(null));

            Run(() => allocation.AllocateTrip("T-1001"));
            Assert.False(ops.IsTripStarted());
            Assert.True(ops.HasOpenStop(null));
            Assert.True(ops.StartTrip());
            Assert.True(ops.IsTripStarted());

            Assert.NotNull(ops.StartTripStop(100101));
            Assert.Equal(Talteto.Models.Enums.TripStopState.Started, ops.GetTripStopState(100101));
            // Stop 100101 is started, so a stop other than 100102 is open.
            Assert.True(ops.HasOpenStop(100102));

            Assert.True(ops.CloseTripStop(100101));
            Assert.Equal(Talteto.Models.Enums.TripStopState.Completed, ops.GetTripStopState(100101));
            Assert.Equal("CLOSED", ops.GetTripStopTask(100101, "TRIPSTOP.DEPART").DisplayStateKey);
            // With 100101 completed, only 100102 is left, which the argument excludes; with null
            // it still counts.
            Assert.False(ops.HasOpenStop(100102));
            Assert.True(ops.HasOpenStop(null));

            Assert.True(ops.CloseTripStop(100102));
            Assert.False(ops.HasOpenStop(null));
            // An id not among the trip's stops gives null.
            Assert.Null(ops.StartTripStop(999));
            Run(() => allocation.UnallocateTrip());
        }
    }
}
