/*
 * Looks up tasks in trip data and copies delay objects. The task lookups walk from an allocation
 * or a trip to its trip tasks, or through a stop to its stop tasks. They return the first task
 * whose TrxCfgTaskKey equals the key, or null when a link below the receiver is missing.
 * GetTripStopTaskState turns a stop task's response into a state key and defaults to OPEN. The two
 * clone methods copy fields one by one into new objects, nested objects included.
 */
using Talteto.Models.Driver;
using System.Linq;

namespace Talteto.Shared.Extensions
{
    public static class DriverExtensions
    {
        public static string GetTripStopTaskState(this TripStop stop, string taskKey)
        {
            // A null stop, a stop without tasks, no task with that key or a task without a
            // response all lead to the OPEN result below.
            var stopTask = stop?.TrxStopTasks?.FirstOrDefault(x => x.TrxCfgTaskKey == taskKey);
            var response = stopTask?.Response;

            // A response whose StateKey is null also counts as OPEN, while an empty-string
            // StateKey is returned unchanged.
            if (response == null || response.StateKey == null)
            {
                return "OPEN";
            }

            return response.StateKey;
        }

        public static TrxTripTask GetTripTask(this DistTripExeAllocate allocation, string taskKey)
        {
            // The allocation itself is dereferenced without a check, so it must not be null; only
            // Trip and its task list are checked.
            var trip = allocation.Trip;
            if (trip == null)
            {
                return null;
            }

            var tripTasks = trip.TrxTripTasks;
            if (tripTasks == null)
            {
                return null;
            }

            // When several tasks share the key, the first in list order wins; when none match, the
            // result is null.
            return tripTasks.FirstOrDefault(x => x.TrxCfgTaskKey == taskKey);
        }

        public static TrxTripTask GetTripTask(this Trip trip, string taskKey)
        {
            // The trip must not be null; only its task list is checked.
            var tripTasks = trip.TrxTripTasks;
            if (tripTasks == null)
            {
                return null;
            }

            return tripTasks.FirstOrDefault(x => x.TrxCfgTaskKey == taskKey);
        }

        public static TrxStopTask GetTripStopTask(this DistTripExeAllocate allocation, long? stopId, string taskKey)
        {
            var trip = allocation.Trip;
            if (trip == null)
            {
                return null;
            }

            var tripStops = trip.TripStops;
            if (tripStops == null)
            {
                return null;
            }

            // Each stop is expected to carry a DistTripStop, because the predicate reads it
            // directly.
            var stop = tripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == stopId);
            if (stop == null)
            {
                return null;
            }

            var stopTasks = stop.TrxStopTasks;
            if (stopTasks == null)
            {
                return null;
            }

            return stopTasks.FirstOrDefault(x => x.TrxCfgTaskKey == taskKey);
        }

        public static TrxStopTask GetTripStopTask(this TripStop stop, string taskKey)
        {
            // Unlike the allocation overloads, this overload accepts a null receiver and returns
            // null.
            if (stop == null)
            {
                return null;
            }

            var stopTasks = stop.TrxStopTasks;
            if (stopTasks == null)
            {
                return null;
            }

            return stopTasks.FirstOrDefault(x => x.TrxCfgTaskKey == taskKey);
        }

        public static DelayEvent CloneDelayEvent(this DelayEvent delayEvent)
        {
            // The source is read without a null check, so delayEvent must not be null; the scalar
            // fields are copied into a new instance.
            var clone = new DelayEvent
            {
                DelayCreatedByUser = delayEvent.DelayCreatedByUser,
                DelayEnteredInApp = delayEvent.DelayEnteredInApp,
                DelayInitiatedForThisStop = delayEvent.DelayInitiatedForThisStop,
                DelayLastModifiedAt = delayEvent.DelayLastModifiedAt,
                DelayMinutes = delayEvent.DelayMinutes,
                DelayEventId = delayEvent.DelayEventId,
                IsDelayConfirmed = delayEvent.IsDelayConfirmed,
            };

            // The reason is rebuilt as a new DelayReason, so the clone does not share that object
            // with the source. A null reason stays null on the clone.
            if (delayEvent.DelayReason != null)
            {
                clone.DelayReason = new DelayReason
                {
                    DelayReasonId = delayEvent.DelayReason.DelayReasonId,
                    LongDescr = delayEvent.DelayReason.LongDescr,
                    DelayReasonKey = delayEvent.DelayReason.DelayReasonKey,
                    ShortDescr = delayEvent.DelayReason.ShortDescr
                };
            }

            return clone;
        }

        public static DelayRequest CloneDelayRequest(this DelayRequest delayEvent)
        {
            // Null in gives null out here, unlike CloneDelayEvent.
            if(delayEvent == null)
            {
                return null;
            }

            // Every nested object is created even when its source counterpart is null, so the
            // clone always has a non-null DistTripId, DistTripStopIdWithDelayEvent, DelayEvent and
            // DelayReason. For example, a source without a DistTripId yields a DistTripId whose id
            // and key are both null.
            var clone = new DelayRequest
            {
                DistTripId = new DistTripId
                {
                    DistTripId1 = delayEvent.DistTripId?.DistTripId1,
                    DistTripKey = delayEvent.DistTripId?.DistTripKey
                },
                DistTripStopIdWithDelayEvent = new DistTripStopIdWithDelayEvent
                {
                    DistBuspKey = delayEvent.DistTripStopIdWithDelayEvent?.DistBuspKey,
                    DistTripStopId = delayEvent.DistTripStopIdWithDelayEvent?.DistTripStopId,
                    DistTripStopKey = delayEvent.DistTripStopIdWithDelayEvent?.DistTripStopKey,
                    DelayEvent = new DelayEventRequest
                    {
                        DelayCreatedByUser = delayEvent.DistTripStopIdWithDelayEvent?.DelayEvent?.DelayCreatedByUser,
                        DelayEnteredInApp = delayEvent.DistTripStopIdWithDelayEvent?.DelayEvent?.DelayEnteredInApp,
                        DelayEventId = delayEvent.DistTripStopIdWithDelayEvent?.DelayEvent?.DelayEventId,
                        DelayLastModifiedAt = delayEvent.DistTripStopIdWithDelayEvent?.DelayEvent?.DelayLastModifiedAt,
                        DelayMinutes = delayEvent.DistTripStopIdWithDelayEvent?.DelayEvent?.DelayMinutes,
                        DelayRefUuid = delayEvent.DistTripStopIdWithDelayEvent?.DelayEvent?.DelayRefUuid,
                        PropagateDelayToFollowingStops = delayEvent.DistTripStopIdWithDelayEvent?.DelayEvent?.PropagateDelayToFollowingStops,
                        DelayReason = new DelayReasonId
                        {
                            DelayReasonId1 = delayEvent.DistTripStopIdWithDelayEvent?.DelayEvent?.DelayReason?.DelayReasonId1,
                            DelayReasonText = delayEvent.DistTripStopIdWithDelayEvent?.DelayEvent?.DelayReason?.DelayReasonText
                        }
                    }
                }
            };

            return clone;
        }
    }
}
