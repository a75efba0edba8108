/*
 * Converts backend driver, weblog, trip, vehicle and delay DTOs into the app's Models.Driver
 * types, and turns a few model objects back into backend request shapes. Each converter is a
 * static extension method, and larger ones compose smaller ones: a driver pulls in its employee
 * and forwarder, a forwarder pulls in its Address and DistBc, and an address pulls in its Country.
 * Most converters return null for null input and default missing numeric ids to 0. The allocation,
 * unallocation, master-data, delay-event-list and stop-with-delays converters catch every
 * exception and return null, so callers get either a fully built object or nothing.
 */
using Talteto.Backend.Driver;
using Talteto.Backend.Weblog;
using Talteto.Models.Driver;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Talteto.Shared.Mappings
{
    /// <summary>
    /// Holds only mapping methods with no shared state; each call builds new top-level target
    /// objects from its input.
    /// </summary>
    public static class DriverMappingExtensions
    {
        /// <summary>
        /// Maps a weblog driver record to the model Driver. Only the names, identity and user
        /// fields are read from this source, so DistEmpl, ForwDistBusp and HomeDCKey keep whatever
        /// defaults the model gives them.
        /// </summary>
        public static Models.Driver.Driver ToDriver(this Backend.Weblog.DriverInfo driver)
        {
            if (driver is null)
                return null;

            Models.Driver.Driver weblogDriver = new Models.Driver.Driver();

            // A missing DriverId becomes 0, so on the model "no id" and id 0 look the same.
            weblogDriver.DriverId = driver.DriverId ?? 0;

            weblogDriver.FirstName = driver.FirstName;
            weblogDriver.IntOrExt = driver.IntOrExt;
            weblogDriver.LastName = driver.LastName;
            weblogDriver.LongDescr = driver.LongDescr;

            // UserId is defaulted to 0 when null and then explicitly cast to int for the model;
            // for example null gives 0 and 42 gives 42.
            weblogDriver.UserId = (int)(driver.UserId ?? 0);
            weblogDriver.UserKey = driver.UserKey;

            return weblogDriver;
        }


        /// <summary>
        /// Maps a full backend driver, including its nested employee and forwarder through
        /// ToDistEmpl and ToDistributionBusinessPartner, both of which return null when the nested
        /// source is null.
        /// </summary>
        public static Models.Driver.Driver ToDriver(this Backend.Driver.Driver driver)
        {
            if (driver is null)
                return null;

            Models.Driver.Driver pulseDriver = new Models.Driver.Driver();

            pulseDriver.DistEmpl = driver.DistEmpl.ToDistEmpl();

            pulseDriver.DriverId = driver.DriverId ?? 0;

            pulseDriver.FirstName = driver.FirstName;

            pulseDriver.ForwDistBusp = driver.ForwDistBusp.ToDistributionBusinessPartner();

            pulseDriver.IntOrExt = driver.IntOrExt;
            pulseDriver.LastName = driver.LastName;
            pulseDriver.LongDescr = driver.LongDescr;

            // Unlike the weblog mapping, UserId is assigned here without a cast.
            pulseDriver.UserId = driver.UserId ?? 0;
            pulseDriver.UserKey = driver.UserKey;

            // HomeDCKey is null when the driver has no Dc, rather than throwing.
            pulseDriver.HomeDCKey = driver.Dc?.DcKey;
            return pulseDriver;
        }

        /// <summary>
        /// Builds the same Driver as ToDriver(Backend.Driver.Driver), field by field, and wraps it
        /// in a DriverInfo; a change to one of these two mappings has to be repeated in the other
        /// to keep them consistent.
        /// </summary>
        public static Models.Driver.DriverInfo ToDriverInfo(this Backend.Driver.Driver driver)
        {
            if (driver is null)
                return null;

            var model = new Models.Driver.DriverInfo();


            var _driver = new Models.Driver.Driver();

            _driver.DistEmpl = driver.DistEmpl.ToDistEmpl();

            _driver.DriverId = driver.DriverId ?? 0;

            _driver.FirstName = driver.FirstName;
            _driver.ForwDistBusp = driver.ForwDistBusp.ToDistributionBusinessPartner();

            _driver.IntOrExt = driver.IntOrExt;
            _driver.LastName = driver.LastName;
            _driver.LongDescr = driver.LongDescr;

            _driver.UserId = driver.UserId ?? 0;
            _driver.UserKey = driver.UserKey;

            _driver.HomeDCKey = driver.Dc?.DcKey;


            model.Driver = _driver;


            return model;
        }

        /// <summary>
        /// Copies the employee record one to one; a null DistEmplId becomes 0.
        /// </summary>
        public static Models.Driver.DistEmpl ToDistEmpl(this Backend.Driver.DistEmpl distEmpl)
        {
            if (distEmpl is null)
                return null;

            Models.Driver.DistEmpl model = new Models.Driver.DistEmpl();

            model.DistEmplId = distEmpl.DistEmplId ?? 0;
            model.DistEmplKey = distEmpl.DistEmplKey;
            model.FirstName = distEmpl.FirstName;
            model.LastName = distEmpl.LastName;
            model.Telephone = distEmpl.Telephone;

            return model;
        }

        /// <summary>
        /// Maps a forwarder/business partner together with its nested Address (through ToAddress)
        /// and DistBc (through ToBc), each null when missing in the source.
        /// </summary>
        public static Models.Driver.DistBusp ToDistributionBusinessPartner(this Backend.Driver.Busp busp)
        {
            if (busp is null)
                return null;

            Models.Driver.DistBusp model = new Models.Driver.DistBusp();

            model.DistBuspId = busp.DistBuspId ?? 0;
            model.DistBuspKey = busp.DistBuspKey;
            model.LongDescr = busp.LongDescr;
            model.DistBuspTypeKey = busp.DistBuspTypeKey;
            // Missing coordinates become 0, so a partner without a position reads as latitude 0,
            // longitude 0.
            model.GeoPosLatitude = busp.GeoPosLatitude ?? 0;
            model.GeoPosLongitude = busp.GeoPosLongitude ?? 0;

            model.Address = busp.Address.ToAddress();

            model.DistBc = busp.DistBc.ToBc();

            return model;
        }
        /// <summary>
        /// Copies only description, id and key; a null DistBcId becomes 0.
        /// </summary>
        public static Models.Driver.DistBc ToBc(this Backend.Driver.Bc bc)
        {
            if (bc is null)
                return null;

            Models.Driver.DistBc model = new Models.Driver.DistBc();

            model.LongDescr = bc.LongDescr;

            model.DistBcId = bc.DistBcId ?? 0;
            model.DistBcKey = bc.DistBcKey;

            return model;
        }
        /// <summary>
        /// The backend IsoCodeKey goes into the model's ISOCodeKey, and a null CountryKey becomes
        /// 0.
        /// </summary>
        public static Models.Driver.Country ToCountry(this Backend.Driver.Country country)
        {
            if (country is null)
                return null;

            Models.Driver.Country model = new Models.Driver.Country();

            model.CountryKey = country.CountryKey ?? 0;
            model.ISOCodeKey = country.IsoCodeKey;
            model.LongDescr = country.LongDescr;

            return model;
        }







        /// <summary>
        /// Copies contact and postal fields one to one and converts the nested Country through
        /// ToCountry, which gives null when the address has no country.
        /// </summary>
        public static Models.Driver.Address ToAddress(this Backend.Driver.AddressWithGln address)
        {
            if (address is null)
                return null;

            Models.Driver.Address model = new Models.Driver.Address();

            model.City = address.City;
            model.Country = address.Country.ToCountry();

            model.Email = address.Email;
            model.Fax = address.Fax;
            model.Gln = address.Gln;
            model.Name = address.Name;
            model.Name2 = address.Name2;
            model.PostBox = address.PostBox;
            model.Street = address.Street;
            model.Street2 = address.Street2;
            model.Telephone = address.Telephone;
            model.ZipCode = address.ZipCode;

            return model;
        }




        /// <summary>
        /// Builds the model allocation by serializing the backend DTO to JSON and deserializing it
        /// as DistTripExeAllocate, so properties are matched by name under Newtonsoft's rules and
        /// source data without a matching name is dropped. It then converts planned dates to local
        /// time and derives transfer flags from display states. Any exception along the way, such
        /// as a null Trip, DistTrip, stop list or task Response, makes the method return null
        /// instead of a partial allocation.
        /// </summary>
        public static Models.Driver.DistTripExeAllocate ToDistTripExeAllocate(this TripAllocationResponseDto allocation)
        {
            try
            {
                // Since the catch returns null, DistTripExeAllocate is a reference type and this
                // default is simply null.
                if (allocation is null) return default(DistTripExeAllocate);
                DistTripExeAllocate distTripExeAllocation = JsonConvert.DeserializeObject<DistTripExeAllocate>(JsonConvert.SerializeObject(allocation));

                // The trip-level planned depart, load and return dates are converted with
                // ToLocalTime; null dates stay null.
                distTripExeAllocation.Trip.DistTrip.PlannedDepartDate = distTripExeAllocation.Trip.DistTrip.PlannedDepartDate?.ToLocalTime();
                distTripExeAllocation.Trip.DistTrip.PlannedLoadDate = distTripExeAllocation.Trip.DistTrip.PlannedLoadDate?.ToLocalTime();
                distTripExeAllocation.Trip.DistTrip.PlannedReturnDate = distTripExeAllocation.Trip.DistTrip.PlannedReturnDate?.ToLocalTime();

                //set is transferred
                foreach (var stop in distTripExeAllocation.Trip.DistTrip.DistTripStops)
                {
                    // Each stop in DistTrip.DistTripStops gets its four planned and revised dates
                    // localized and IsTransferred set from its display state; the comparison with
                    // "CLOSED" is exact and case-sensitive, so "Closed" gives false.
                    stop.PlannedArrivDate = stop.PlannedArrivDate?.ToLocalTime();
                    stop.RevisedPlannedArrivDate = stop.RevisedPlannedArrivDate?.ToLocalTime();
                    stop.RevisedPlannedArrivValidDate = stop.RevisedPlannedArrivValidDate?.ToLocalTime();
                    stop.PlannedDepartDate = stop.PlannedDepartDate?.ToLocalTime();
                    stop.IsTransferred = stop.DisplayStateKey == "CLOSED";
                }

                // Only the first trip task keyed "TRIP.START_TRIP" counts; when none exists,
                // StartDC.IsTransferred keeps its deserialized value.
                var startTripTask = distTripExeAllocation.Trip.TrxTripTasks.FirstOrDefault(x => x.TrxCfgTaskKey == "TRIP.START_TRIP");

                if (startTripTask != null)
                {
                    // StartDC has to be non-null whenever the start task is present, otherwise the
                    // exception is caught and the whole result becomes null.
                    distTripExeAllocation.Trip.DistTrip.StartDC.IsTransferred = (startTripTask.DisplayStateKey == "CLOSED");
                }


                //reset the local time for trip stops
                foreach (var stop in distTripExeAllocation.Trip.TripStops)
                {
                    // The DistTripStop of each TripStops entry is localized and flagged here in
                    // the same way as the DistTripStops loop above.
                    stop.DistTripStop.PlannedArrivDate = stop.DistTripStop.PlannedArrivDate?.ToLocalTime();
                    stop.DistTripStop.PlannedDepartDate = stop.DistTripStop.PlannedDepartDate?.ToLocalTime();
                    stop.DistTripStop.RevisedPlannedArrivDate = stop.DistTripStop.RevisedPlannedArrivDate?.ToLocalTime();
                    stop.DistTripStop.RevisedPlannedArrivValidDate = stop.DistTripStop.RevisedPlannedArrivValidDate?.ToLocalTime();
                    stop.DistTripStop.IsTransferred = stop.DistTripStop.DisplayStateKey == "CLOSED";

                    // For a closed stop only tasks whose own display state is "CLOSED" get
                    // Response.StateKey set to "CLOSED"; open tasks of a closed stop keep their
                    // response state, and a closed task with a null Response throws, making the
                    // method return null.
                    if (stop.DistTripStop.DisplayStateKey == "CLOSED")
                    {
                        //mark the responses of closed stop tasks as closed
                        stop.TrxStopTasks.Where(x => x.DisplayStateKey == "CLOSED").ToList().ForEach(x => { x.Response.StateKey = "CLOSED"; });
                        // Open stops are not reset here, so their WasClosedInPreviousAllocation
                        // keeps whatever the JSON gave them.
                        stop.DistTripStop.WasClosedInPreviousAllocation = true;
                    }

                }


                return distTripExeAllocation;
            }
            catch (Exception)
            {
                // Every exception type is swallowed, so callers see null both for null input and
                // for an allocation that failed to convert, and cannot tell the two apart.
                return null;
            }
        }


        /// <summary>
        /// Expects a non-null response with non-null Trucks and Trailers, and relies on a new
        /// TruckTrailerList already holding its Trucks and Trailers collections, since it only adds
        /// to them. Items are converted in order, and a null truck or trailer entry becomes a null
        /// element in the result list.
        /// </summary>
        public static Models.Driver.TruckTrailerList ToTruckTrailerList(this DistTruckTrailerListResponse distTruckTrailerList)
        {
            TruckTrailerList trailerList = new TruckTrailerList();

            foreach (var item in distTruckTrailerList.Trucks)
            {
                trailerList.Trucks.Add(item.ToTruck());
            }
            foreach (var item in distTruckTrailerList.Trailers)
            {
                trailerList.Trailers.Add(item.ToTrailer());
            }


            return trailerList;
        }






        /// <summary>
        /// Copies the trailer's identifying and descriptive fields one to one; null input gives
        /// null.
        /// </summary>
        public static Models.Driver.Trailer ToTrailer(this Trailer2 trailer)
        {
            if (trailer is null)
                return null;

            Models.Driver.Trailer model = new Models.Driver.Trailer();


            model.AKey = trailer.AKey;
            model.DcKey = trailer.DcKey;
            model.DistId = trailer.DistId;
            model.LdeKey = trailer.LdeKey;
            model.LicensePlate = trailer.LicensePlate;
            model.LongDescr = trailer.LongDescr;
            model.ShortDescr = trailer.ShortDescr;

            return model;
        }

        /// <summary>
        /// Like ToTrailer, plus the truck's DistTrailerId and ForwarderDistBuspId references,
        /// copied as given.
        /// </summary>
        public static Models.Driver.Truck ToTruck(this Truck2 truck)
        {
            if (truck is null)
                return null;

            Models.Driver.Truck model = new Models.Driver.Truck();


            model.AKey = truck.AKey;
            model.DcKey = truck.DcKey;
            model.DistId = truck.DistId;
            model.DistTrailerId = truck.DistTrailerId;
            model.ForwarderDistBuspId = truck.ForwarderDistBuspId;
            model.LdeKey = truck.LdeKey;
            model.LicensePlate = truck.LicensePlate;
            model.LongDescr = truck.LongDescr;
            model.ShortDescr = truck.ShortDescr;

            return model;
        }










        /// <summary>
        /// Reduces an allocation to the id-only payload used to unallocate a trip: the DistTrip id
        /// and key and the TrxTrip id. A null Trip, DistTrip or TrxTrip raises an exception that is
        /// caught, giving null.
        /// </summary>
        public static UnallocateTripWrapper ToUnAllocateTripWrapper(this Models.Driver.DistTripExeAllocate allocation)
        {
            try
            {

                if (allocation is null)
                    return null;


                return new UnallocateTripWrapper()
                {
                    Trip = new UnallocateTrip()
                    {
                        DistTrip = new Backend.Driver.DistTripId()
                        {
                            DistTripId1 = allocation.Trip.DistTrip.DistTripId,
                            DistTripKey = allocation.Trip.DistTrip.DistTripKey
                        },
                        TrxTrip = new Backend.Driver.TrxTripId()
                        {
                            TrxTripId1 = allocation.Trip.TrxTrip.TrxTripId
                        }
                    }
                };
            }
            catch (Exception)
            {
                return null;
            }
        }







        /// <summary>
        /// Wraps the given request object itself without copying it, so later changes to
        /// updateRequest show up through the wrapper.
        /// </summary>
        public static DelayUpdateRequestWrapper ToDelayUpdateRequestWrapper(this DelayUpdateRequest updateRequest)
        {
            if (updateRequest is null)
                return null;

            return new DelayUpdateRequestWrapper()
            {
                DistTripStop = updateRequest
            };
        }


        /// <summary>
        /// Composes ToDistTripId and ToDistTripStopIdWithDelayEvent; either part is null when its
        /// source part is null, while the returned request itself is not.
        /// </summary>
        public static Backend.Driver.DelayRequest ToDelayRequest(this Models.Driver.DelayRequest delayEventRequest)
        {
            if (delayEventRequest is null)
                return null;

            return new Backend.Driver.DelayRequest()
            {
                DistTrip = delayEventRequest.DistTripId.ToDistTripId(),
                DistTripStop = delayEventRequest.DistTripStopIdWithDelayEvent.ToDistTripStopIdWithDelayEvent()
            };
        }
        /// <summary>
        /// Builds a delay update keyed by the trip's DistTripId1, taking minutes and last-modified
        /// time from the stop's delay event and defaulting a missing DelayEventId to 0. There is no
        /// try/catch or inner null check, so a null DistTripId, DistTripStopIdWithDelayEvent or
        /// DelayEvent throws NullReferenceException to the caller.
        /// </summary>
        public static DelayUpdateRequestWrapper ToDelayUpdateRequest(this Models.Driver.DelayRequest delayEventRequest)
        {
            if (delayEventRequest is null)
                return null;

            return new DelayUpdateRequestWrapper()
            {
                DistTripStop = new DelayUpdateRequest()
                {
                    Id = delayEventRequest.DistTripId.DistTripId1,
                    DelayEvent = new DelayEventUpdate()
                    {
                        DelayLastModifiedAt = delayEventRequest.DistTripStopIdWithDelayEvent.DelayEvent.DelayLastModifiedAt,
                        DelayMinutes = delayEventRequest.DistTripStopIdWithDelayEvent.DelayEvent.DelayMinutes,
                        EventId = delayEventRequest.DistTripStopIdWithDelayEvent.DelayEvent.DelayEventId ?? 0
                    }

                }
            };
        }

        /// <summary>
        /// Copies the trip id and key into the backend id type.
        /// </summary>
        public static Backend.Driver.DistTripId ToDistTripId(this Models.Driver.DistTripId tripId)
        {
            if (tripId is null)
                return null;

            return new Backend.Driver.DistTripId()
            {
                DistTripId1 = tripId.DistTripId1,
                DistTripKey = tripId.DistTripKey
            };
        }
        /// <summary>
        /// Copies the stop id and key and converts the delay event through ToDelayEventRequest,
        /// which passes a null event through as null.
        /// </summary>
        public static Backend.Driver.DistTripStopIdWithDelayEvent ToDistTripStopIdWithDelayEvent(this Models.Driver.DistTripStopIdWithDelayEvent stop)
        {
            if (stop is null)
                return null;

            return new Backend.Driver.DistTripStopIdWithDelayEvent()
            {
                DistTripStopId = stop.DistTripStopId,
                DistTripStopKey = stop.DistTripStopKey,
                DelayEvent = stop.DelayEvent.ToDelayEventRequest()
            };
        }
        /// <summary>
        /// The reason is reduced to its id by ToDelayReason, and the propagation flag is passed
        /// through unchanged, null included.
        /// </summary>
        public static Backend.Driver.DelayEventRequest ToDelayEventRequest(this Models.Driver.DelayEventRequest delay)
        {
            if (delay is null)
                return null;

            return new Backend.Driver.DelayEventRequest()
            {
                DelayCreatedByUser = delay.DelayCreatedByUser,
                DelayEnteredInApp = delay.DelayEnteredInApp,
                DelayLastModifiedAt = delay.DelayLastModifiedAt,
                DelayMinutes = delay.DelayMinutes,
                PropagateDelayToFollowingStops = delay.PropagateDelayToFollowingStops,
                DelayReason = delay.DelayReason.ToDelayReason(),
                DelayRefUuid = delay.DelayRefUuid
            };
        }

        /// <summary>
        /// Both DelayInitiatedForThisStop and DelayWasPropagated come from
        /// PropagateDelayToFollowingStops: the first keeps it as is and the second turns null into
        /// false, so a null flag gives DelayInitiatedForThisStop null and DelayWasPropagated false.
        /// The reason keeps only its id and its text, stored as LongDescr; key and short
        /// description stay unset.
        /// </summary>
        public static Models.Driver.DelayEvent ToDelayEvent(this Models.Driver.DelayEventRequest delay)
        {
            if (delay is null)
                return null;

            return new Models.Driver.DelayEvent()
            {
                DelayCreatedByUser = delay.DelayCreatedByUser,
                DelayEnteredInApp = delay.DelayEnteredInApp,
                DelayEventId = delay.DelayEventId,
                DelayInitiatedForThisStop = delay.PropagateDelayToFollowingStops,
                DelayLastModifiedAt = delay.DelayLastModifiedAt,
                DelayMinutes = delay.DelayMinutes,
                DelayReason = delay.DelayReason == null ? null : new Models.Driver.DelayReason()
                {
                    DelayReasonId = delay.DelayReason.DelayReasonId1,
                    LongDescr = delay.DelayReason.DelayReasonText
                },
                DelayRefUuid = delay.DelayRefUuid,
                DelayWasPropagated = delay.PropagateDelayToFollowingStops ?? false
            };
        }
        /// <summary>
        /// Only the reason id is carried over to the backend type.
        /// </summary>
        public static Backend.Driver.DelayReasonId ToDelayReason(this Models.Driver.DelayReasonId reason)
        {
            if (reason is null)
                return null;

            return new Backend.Driver.DelayReasonId()
            {
                DelayReasonId1 = reason.DelayReasonId1
            };
        }

        /// <summary>
        /// Collects proposals, stop reasons and punctuality ranges into the model's lists, which
        /// must already exist because the method only adds to them. If any source list is null or a
        /// conversion throws, the catch returns null and all data collected so far is discarded.
        /// </summary>
        public static Models.Driver.DelayMasterData ToDelayMasterData(this DelayMasterdata masterData)
        {
            try
            {
                if (masterData is null)
                    return null;

                var returndata = new Models.Driver.DelayMasterData();

                foreach (var proposal in masterData.DelayPropoals)
                {
                    returndata.DelayProposals.Add(new Models.Driver.DelayProposal()
                    {
                        DelayMinutes = proposal.DelayMinutes,
                        DelayProposalId = proposal.DelayProposalId,
                        DelayProposalKey = proposal.DelayProposalKey
                    });
                }

                foreach (var delayreason in masterData.DelayStopReasons)
                {
                    returndata.DelayStopReasons.Add(new Models.Driver.DelayReason()
                    {
                        DelayReasonId = delayreason.DelayReasonId,
                        DelayReasonKey = delayreason.DelayReasonKey,
                        LongDescr = delayreason.LongDescr,
                        ShortDescr = delayreason.ShortDescr
                    });
                }

                // Ranges keep source order, and their lower and upper minute bounds are copied
                // without any check that lower is below upper.
                foreach (var punctuality in masterData.PunctualityRanges)
                {
                    returndata.DelayPunctualityRanges.Add(new Models.Driver.DelayPunctualityRange()
                    {
                        LowerRangeMinutes = punctuality.LowerRangeMinutes,
                        PunctualityRangeId = punctuality.PunctualityRangeId,
                        PunctualityRangeKey = punctuality.PunctualityRangeKey,
                        UpperRangeMinutes = punctuality.UpperRangeMinutes,
                        DistBc = punctuality.DistBc.ToDistBc()
                    });
                }

                return returndata;

            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Converts each backend wrapper into a model wrapper, keeping list order. Stop dates are
        /// converted to local time, but the punctuality range's LowerRangeDate and UpperRangeDate
        /// are copied unchanged. A null element or a null DistTripStop in any element throws, and
        /// the catch then returns null for the whole list rather than skipping that entry.
        /// </summary>
        public static IList<Models.Driver.TripDelayEventWrapper> ToTripDelayEventWrapper(this IList<Backend.Driver.TripDelayEventWrapper> events)
        {
            try
            {
                if (events is null)
                    return null;

                List<Models.Driver.TripDelayEventWrapper> _delayEvents = new List<Models.Driver.TripDelayEventWrapper>();

                // ToList makes a List so ForEach can be used; the lambda appends to _delayEvents
                // in input order.
                events.ToList().ForEach(delayEvent =>
                {
                    Models.Driver.TripDelayEventWrapper normalDelayEvent = new Models.Driver.TripDelayEventWrapper();
                    normalDelayEvent.DistTripStop = new Models.Driver.TripStopWithDelays()
                    {
                        DisplayStateKey = delayEvent.DistTripStop.DisplayStateKey,
                        DistBusp = delayEvent.DistTripStop.DistBusp.ToDistributionBusinessPartner(),
                        DistTripStopId = delayEvent.DistTripStop.DistTripStopId,
                        DistTripStopKey = delayEvent.DistTripStop.DistTripStopKey,
                        DistTripStopKm = delayEvent.DistTripStop.DistTripStopKm,
                        DistTripStopSeq = delayEvent.DistTripStop.DistTripStopSeq,
                        DistTripStopText = delayEvent.DistTripStop.DistTripStopText,
                        IsDcmfSw = delayEvent.DistTripStop.IsDcmfSw,
                        PlannedArrivDate = delayEvent.DistTripStop.PlannedArrivDate?.ToLocalTime(),
                        PlannedDepartDate = delayEvent.DistTripStop.PlannedDepartDate?.ToLocalTime(),
                        PunctualityRange = delayEvent.DistTripStop.PunctualityRange == null ? null : new Models.Driver.PunctualityRange()
                        {
                            LowerRangeDate = delayEvent.DistTripStop.PunctualityRange.LowerRangeDate,
                            LowerRangeMinutes = delayEvent.DistTripStop.PunctualityRange.LowerRangeMinutes,
                            UpperRangeDate = delayEvent.DistTripStop.PunctualityRange.UpperRangeDate,
                            UpperrangeMinutes = delayEvent.DistTripStop.PunctualityRange.UpperrangeMinutes
                        },
                        RevisedPlannedArrivDate = delayEvent.DistTripStop.RevisedPlannedArrivDate?.ToLocalTime(),
                        RevisedPlannedArrivValidDate = delayEvent.DistTripStop.RevisedPlannedArrivValidDate?.ToLocalTime()
                    };

                    // When the source stop has no DelayEvents, the model stop keeps the list it
                    // was constructed with; events are appended to it, not assigned.
                    if (delayEvent.DistTripStop.DelayEvents != null)
                    {
                        foreach (var evt in delayEvent.DistTripStop.DelayEvents)
                        {
                            normalDelayEvent.DistTripStop.DelayEvents.Add(new Models.Driver.DelayEvent()
                            {
                                DelayLastModifiedAt = evt.DelayLastModifiedAt,
                                DelayCreatedByUser = evt.DelayCreatedByUser,
                                DelayEnteredInApp = evt.DelayEnteredInApp,
                                DelayEventId = evt.DelayEventId,
                                DelayInitiatedForThisStop = evt.DelayInitiatedForThisStop,
                                DelayMinutes = evt.DelayMinutes,
                                DelayReason = evt.DelayReason == null ? null : new Models.Driver.DelayReason()
                                {
                                    DelayReasonId = evt.DelayReason.DelayReasonId,
                                    DelayReasonKey = evt.DelayReason.DelayReasonKey,
                                    LongDescr = evt.DelayReason.LongDescr,
                                    ShortDescr = evt.DelayReason.ShortDescr
                                },

                                DelayRefUuid = evt.DelayRefUuid,
                                DelayWasPropagated = evt.DelayWasPropagated ?? false
                            });
                        }
                    }
                    // The wrapper is added only after its stop and all of its events are built, so
                    // a failure midway never leaves a half-filled entry in the list.
                    _delayEvents.Add(normalDelayEvent);
                });
                return _delayEvents;
            }
            catch (Exception)
            {
                return null;
            }

        }

        /// <summary>
        /// Copies a model stop into a TripStopWithDelays without converting anything: dates are
        /// taken as they are, with no ToLocalTime, and DistBusp, PunctualityRange and each event's
        /// DelayReason are assigned as they are rather than rebuilt. Each DelayEvent, however, is
        /// created anew.
        /// </summary>
        public static Models.Driver.TripStopWithDelays ToTripStopWithDelays(this Models.Driver.DistTripStop stop)
        {
            try
            {
                if (stop is null)
                    return null;

                var model = new Models.Driver.TripStopWithDelays()
                {
                    DisplayStateKey = stop.DisplayStateKey,
                    DistBusp = stop.DistBusp,
                    DistTripStopId = stop.DistTripStopId,
                    DistTripStopKey = stop.DistTripStopKey,
                    DistTripStopKm = stop.DistTripStopKm,
                    DistTripStopSeq = stop.DistTripStopSeq,
                    DistTripStopText = stop.DistTripStopText,
                    IsDcmfSw = stop.IsDcmfSw,
                    PlannedArrivDate = stop.PlannedArrivDate,
                    PlannedDepartDate = stop.PlannedDepartDate,
                    PunctualityRange = stop.PunctualityRange,
                    RevisedPlannedArrivDate = stop.RevisedPlannedArrivDate,
                    RevisedPlannedArrivValidDate = stop.RevisedPlannedArrivValidDate
                };

                //safeties
                if (stop.DelayEvents != null)
                {
                    // Each source event becomes a new DelayEvent with the same values, with
                    // DelayWasPropagated copied directly.
                    foreach (var evt in stop.DelayEvents)
                    {
                        model.DelayEvents.Add(new Models.Driver.DelayEvent()
                        {
                            DelayLastModifiedAt = evt.DelayLastModifiedAt,
                            DelayCreatedByUser = evt.DelayCreatedByUser,
                            DelayEnteredInApp = evt.DelayEnteredInApp,
                            DelayEventId = evt.DelayEventId,
                            DelayInitiatedForThisStop = evt.DelayInitiatedForThisStop,
                            DelayMinutes = evt.DelayMinutes,
                            DelayReason = evt.DelayReason,
                            DelayRefUuid = evt.DelayRefUuid,
                            DelayWasPropagated = evt.DelayWasPropagated
                        });
                    }
                }

                return model;
            }
            catch
            {
                // The bare catch turns any exception into null.
                return null;
            }
        }
        /// <summary>
        /// Maps a backend stop with delays the same way ToTripDelayEventWrapper maps each wrapper's
        /// stop: the partner through ToDistributionBusinessPartner, stop dates to local time,
        /// punctuality dates unchanged, and each event's reason rebuilt with id, key and both
        /// descriptions.
        /// </summary>
        public static Models.Driver.TripStopWithDelays ToTripStopWithDelays(this Backend.Driver.TripStopWithDelays stop)
        {
            try
            {
                if (stop is null)
                    return null;

                var model = new Models.Driver.TripStopWithDelays()
                {
                    DisplayStateKey = stop.DisplayStateKey,
                    DistBusp = stop.DistBusp.ToDistributionBusinessPartner(),
                    DistTripStopId = stop.DistTripStopId,
                    DistTripStopKey = stop.DistTripStopKey,
                    DistTripStopKm = stop.DistTripStopKm,
                    DistTripStopSeq = stop.DistTripStopSeq,
                    DistTripStopText = stop.DistTripStopText,
                    IsDcmfSw = stop.IsDcmfSw,
                    PlannedArrivDate = stop.PlannedArrivDate?.ToLocalTime(),
                    PlannedDepartDate = stop.PlannedDepartDate?.ToLocalTime(),
                    PunctualityRange = stop.PunctualityRange == null ? null : new Models.Driver.PunctualityRange()
                    {
                        LowerRangeDate = stop.PunctualityRange.LowerRangeDate,
                        LowerRangeMinutes = stop.PunctualityRange.LowerRangeMinutes,
                        UpperRangeDate = stop.PunctualityRange.UpperRangeDate,
                        UpperrangeMinutes = stop.PunctualityRange.UpperrangeMinutes
                    },
                    RevisedPlannedArrivDate = stop.RevisedPlannedArrivDate?.ToLocalTime(),
                    RevisedPlannedArrivValidDate = stop.RevisedPlannedArrivValidDate?.ToLocalTime()
                };

                //safeties
                if (stop.DelayEvents != null)
                {
                    // A missing DelayEvents list leaves the model's own list untouched; each
                    // event's null DelayWasPropagated becomes false.
                    foreach (var evt in stop.DelayEvents)
                    {
                        model.DelayEvents.Add(new Models.Driver.DelayEvent()
                        {
                            DelayLastModifiedAt = evt.DelayLastModifiedAt,
                            DelayCreatedByUser = evt.DelayCreatedByUser,
                            DelayEnteredInApp = evt.DelayEnteredInApp,
                            DelayEventId = evt.DelayEventId,
                            DelayInitiatedForThisStop = evt.DelayInitiatedForThisStop,
                            DelayMinutes = evt.DelayMinutes,
                            DelayReason = evt.DelayReason == null ? null : new Models.Driver.DelayReason()
                            {
                                DelayReasonId = evt.DelayReason.DelayReasonId,
                                DelayReasonKey = evt.DelayReason.DelayReasonKey,
                                LongDescr = evt.DelayReason.LongDescr,
                                ShortDescr = evt.DelayReason.ShortDescr
                            },

                            DelayRefUuid = evt.DelayRefUuid,
                            DelayWasPropagated = evt.DelayWasPropagated ?? false
                        });
                    }
                }

                return model;
            }
            catch
            {
                // Any failure, including one inside ToDistributionBusinessPartner, gives null for
                // the whole stop.
                return null;
            }
        }

    }
}
