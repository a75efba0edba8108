// A driver's day through the driver services of Talteto.Shared: boots ElroVo on the headless host
// against a running server stand-in (127.0.0.1:5080), signs in as the seed's driver by answering the
// sign-in prompt, resolves the services from the app's container and lists trips, allocates one,
// records a delay, syncs the trip's start and reads the handbook.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ElroVo;
using ElroVo.Droid;
using ElroVo.PageModels.Shared;
using Talteto.Models.Driver;
using Talteto.Shared.Services.Driver.Interfaces;
using Xamarin.Forms.Platform.Android;

const string driver = "dirk.devries@talteto.test";
// A new folder under the temp path on every run gives HeadlessHost.DataDirectory an empty data
// folder, so nothing stored by an earlier run is read back; it is set before the host starts so
// the app's first use of the folder already sees it.
Environment.SetEnvironmentVariable("ELROVO_DATA", Path.Combine(Path.GetTempPath(), "elrovo-driverday-" + Guid.NewGuid().ToString("N")));
// Passing TextWriter.Null stops repainted screens from being printed, so only this program's
// Console.WriteLine lines appear; the Start inside Launch passes no writer and keeps this one.
HeadlessHost.Start(TextWriter.Null);
HeadlessHost.Launch<MainApplication, MainActivity>();

// The page model is read on the main loop; when the main page is a NavigationPage, the page on top
// of its stack is the one checked.
var login = HeadlessHost.Run(() => (Xamarin.Forms.Application.Current.MainPage is Xamarin.Forms.NavigationPage nav ? nav.CurrentPage : Xamarin.Forms.Application.Current.MainPage).BindingContext as LoginPageModel)
    ?? throw new InvalidOperationException("The app did not start on the login page.");
HeadlessHost.Run(() => login.LoginCommand.Execute(null));
// TextScreen prints "--- dialog ---" above each open dialog, so this text means a prompt is open;
// WaitForText polls for up to 10 seconds.
if (!HeadlessHost.WaitForText("--- ")) throw new InvalidOperationException("No sign-in prompt: is the server stand-in running?");
// The answer goes to the most recently opened dialog, which here is the sign-in prompt.
HeadlessHost.Execute("answer " + driver);
// Sign-in counts as done only once Settings.DisplayableId equals the address that was typed.
if (!HeadlessHost.WaitFor(() => Talteto.Shared.Settings.DisplayableId == driver)) throw new InvalidOperationException("Sign-in failed.");
// Runs the async call on a pool thread and blocks until it ends; GetAwaiter().GetResult() rethrows
// the call's own exception, not an AggregateException.
static T Wait<T>(Func<Task<T>> call) => Task.Run(call).GetAwaiter().GetResult();

var info = Wait(() => AppContainer.Resolve<IDriverInfoService>().RefreshDriverInfo());
Console.WriteLine($"Signed in as driver {info.Driver.LongDescr} ({info.Driver.DriverId})");

var day = DateTime.Today.AddHours(12);
var plan = Wait(() => AppContainer.Resolve<ITripService>().GetTripPlan(day));
Console.WriteLine($"Trips on {day:d}:");
foreach (var t in plan.DistTrips) Console.WriteLine($"  {t.DistTripKey} {t.DistTripShortDescr}, departs {t.PlannedDepartDate:t}, {t.DistTripStops?.Count} stops");

// The trip with the earliest planned departure is used; First throws InvalidOperationException
// when the plan has no trips.
var first = plan.DistTrips.OrderBy(t => t.PlannedDepartDate).First();
var allocated = Wait(() => AppContainer.Resolve<IAllocationTripService>().AllocateTrip(first.DistTripKey));
Console.WriteLine($"Allocated {allocated.Trip.DistTrip.DistTripKey} to this device: {allocated.Trip.TrxTripTasks.Count} trip tasks, {allocated.Trip.TripStops.Count} stops");

var ops = AppContainer.Resolve<ILocalOperationsService>();
ops.SetLocalDelaysFromAllocation(allocated.Trip.DistTrip.DistTripStops);
// The first delay reason from the master data is used; First throws when the list is empty.
var reason = Wait(() => AppContainer.Resolve<IDelayService>().UpdateDelayMasterData()).DelayStopReasons.First();
var stop = allocated.Trip.TripStops.Last().DistTripStop;
var delay = new DelayRequest
{
    DistTripId = new DistTripId { DistTripId1 = first.DistTripId, DistTripKey = first.DistTripKey },
    DistTripStopIdWithDelayEvent = new DistTripStopIdWithDelayEvent
    {
        DistTripStopId = stop.DistTripStopId, DistTripStopKey = stop.DistTripStopKey, DistBuspKey = stop.DistBusp?.DistBuspKey,
        DelayEvent = new DelayEventRequest { DelayMinutes = 20, DelayReason = new DelayReasonId { DelayReasonId1 = reason.DelayReasonId, DelayReasonText = reason.LongDescr }, DelayRefUuid = Guid.NewGuid() }
    }
};
ops.AddLocalDelay(delay, true);
AppContainer.Resolve<IDelayService>().CreateTripDelayEvent(delay);
Console.WriteLine($"Recorded a delay of 20 min ({reason.LongDescr}) at stop {stop.DistTripStopKey}");

ops.StartTrip();
AppContainer.Resolve<ITripService>().PostTripResult(true);
var queue = AppContainer.Resolve<ISyncService>().SyncQueue;
// Waits for up to 20 seconds and ignores the outcome, so the states printed next may include
// unfinished ones; an empty queue passes at once.
HeadlessHost.WaitFor(() => queue.All(a => a.SyncActivityState == SyncActivityState.Success), TimeSpan.FromSeconds(20));
foreach (var a in queue) Console.WriteLine($"Sync: {a.TaskName}: {a.SyncActivityState}");
// Each stop returned by the server carries its own delay events, and SelectMany joins them into
// one list.
var onServer = Wait(() => AppContainer.Resolve<IDelayService>().GetTripDelayEvents(first.DistTripKey)).SelectMany(s => s.DistTripStop.DelayEvents);
Console.WriteLine($"Delays the server holds for {first.DistTripKey}: " + string.Join(", ", onServer.Select(e => $"{e.DelayMinutes} min ({e.DelayReason?.LongDescr})")));

var handbook = Wait(() => AppContainer.Resolve<IHandbookService>().GetDriverHandbook());
Console.WriteLine($"Driver handbook: {handbook?.ShortDescription} at {handbook?.Path}");
Console.WriteLine("Unallocated: " + Wait(() => AppContainer.Resolve<IAllocationTripService>().UnallocateTrip()));
Environment.Exit(0);
