/*
 * Converts backend driver and trip objects into the client models in Talteto.Models.Driver, using
 * one extension method per type. The top-level mappers (plan overview, day plan, trip) build their
 * result by calling the smaller mappers for each nested object or collection. Because every small
 * mapper returns null for null input, a missing nested object becomes a null property instead of
 * an exception. Planned dates are converted to local time as they are copied. The using aliases
 * pick the backend or model type where both namespaces define a class with the same name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Talteto.Backend.Driver;
using Talteto.Models.Driver;
using DistTrip = Talteto.Models.Driver.DistTrip;
using Trip = Talteto.Backend.Driver.Trip;
using Truck = Talteto.Backend.Driver.Truck;
using Trailer = Talteto.Backend.Driver.Trailer;
using TripStop = Talteto.Backend.Driver.TripStop;
using ReturnableAsset = Talteto.Backend.Driver.ReturnableAsset;

namespace Talteto.Shared.Mappings
{
    /// <summary>
    /// Holds only stateless static mappers. Every call builds new target objects, so callers can
    /// run them in any order.
    /// </summary>
    public static class TripMappingExtensions
    {
        /// <summary>
        /// Builds a DistTripPlanOverview with one TripDay for each entry in overview.Days, in the
        /// same order. A null overview gives null. An empty Days collection gives an overview with
        /// no days.
        /// </summary>
        public static DistTripPlanOverview ToDistTripPlanOverview(this TripPlanOverview overview)
        {
            if (overview == null)
            {
                return null;
            }

            var overview1 = new DistTripPlanOverview();
            foreach (var dayKvp in overview.Days)
            {
                // Each element is passed to ToTripDay. A null element therefore adds a null
                // TripDay rather than being skipped.
                overview1.Days.Add(dayKvp.ToTripDay());
            }

            return overview1;
        }

        /// <summary>
        /// Copies one day summary. Counts the backend leaves null become 0, so a day with
        /// TotalNumberOfTrips null and AllocatableTrips 3 maps to 0 and 3.
        /// </summary>
        public static TripDay ToTripDay(this DailyTripPlanSummary day)
        {
            if (day == null)
            {
                return null;
            }
            
            return new TripDay()
            {
                DayKey = day.DayKey,
                TotalNumberOfTrips = day.TotalNumberOfTrips ?? 0,
                AllocatableTrips = day.AllocatableTrips ?? 0
            };
        }
        
        /// <summary>
        /// Maps one driver's day plan. The date comes from the tripDate parameter, not from the day
        /// object, so the caller decides which day the plan belongs to.
        /// </summary>
        public static DistTripPlan ToDistTripPlan(this DayTripPlan day, DateTime tripDate)
        {
            if (day == null)
            {
                return null;
            }
            
            // Only the Driver member of the result of ToDriverInfo is kept on the plan.
            var plan = new DistTripPlan()
            {
                Driver = day.Driver.ToDriverInfo().Driver,
                TripDay = tripDate
            };

            // Trips are appended in source order. The ToDistTrip overload used is chosen by the
            // element type of day.DistTrips.
            foreach (var distTrip in day.DistTrips)
            {
                plan.DistTrips.Add(distTrip.ToDistTrip());
            }
            
            return plan;
        }

        /// <summary>
        /// Maps a plain Trip field by field. The three planned dates go through ?. so a missing
        /// date stays null, and a present one is converted to local time. Depots, the two drivers,
        /// truck, trailer, forwarding partner and stops use the null-tolerant mappers below, so any
        /// of them may be null in the result.
        /// </summary>
        public static DistTrip ToDistTrip(this Trip trip)
        {
            if (trip == null)
            {
                return null;
            }
            
            return new DistTrip()
            {
                DistTripId = trip.DistTripId,
                DistTripErpKey = trip.DistTripErpKey,
                DistTripKey = trip.DistTripKey,
                RouteKey = trip.RouteKey,
                DisplayStateKey = trip.DisplayStateKey,
                DistTripLongDescr = trip.DistTripLongDescr,
                DistTripShortDescr = trip.DistTripShortDescr,
                PlannedDepartDate = trip.PlannedDepartDate?.ToLocalTime(),
                PlannedReturnDate = trip.PlannedReturnDate?.ToLocalTime(),
                PlannedLoadDate = trip.PlannedLoadDate?.ToLocalTime(),
                DistTripText = trip.DistTripText,
                LoadNextDrivSw = trip.LoadNextDrivSw,
                LoadedSw = trip.LoadedSw,
                ClosedSw = trip.ClosedSw,
                StartDC = trip.StartDc.ToDC(),
                EndDC = trip.EndDc.ToDC(),
                DriverDistEmpl1 = trip.DriverDistEmpl1.ToDriverEmpl(),
                DriverDistEmpl2 = trip.DriverDistEmpl2.ToDriverEmpl(),
                DistTruck = trip.DistTruck.ToDistTruck(),
                DistTrailer = trip.DistTrailer.ToDistTrailer(),
                ForwDistBusp = trip.ForwDistBusp.ToDistributionBusinessPartner(),
                DistTripStops = ToDistTripStops(trip.DistTripStops)
            };
        }
        
        /// <summary>
        /// Same mapping as the Trip overload, plus AllocationInfo, LoaderType and the truck and
        /// trailer ramps. A field added to one overload has to be added to the other by hand, or
        /// one of the two paths will drop it.
        /// </summary>
        public static DistTrip ToDistTrip(this TripWithAllocation trip)
        {
            if (trip == null)
            {
                return null;
            }
            
            return new DistTrip()
            {
                AllocationInfo = trip.AllocationInfo.ToAllocationInfo(),
                DistTripId = trip.DistTripId,
                DistTripErpKey = trip.DistTripErpKey,
                DistTripKey = trip.DistTripKey,
                RouteKey = trip.RouteKey,
                DisplayStateKey = trip.DisplayStateKey,
                DistTripLongDescr = trip.DistTripLongDescr,
                DistTripShortDescr = trip.DistTripShortDescr,
                PlannedDepartDate = trip.PlannedDepartDate?.ToLocalTime(),
                PlannedReturnDate = trip.PlannedReturnDate?.ToLocalTime(),
                PlannedLoadDate = trip.PlannedLoadDate?.ToLocalTime(),
                DistTripText = trip.DistTripText,
                LoadedSw = trip.LoadedSw,
                ClosedSw = trip.ClosedSw,
                StartDC = trip.StartDc.ToDC(),
                EndDC = trip.EndDc.ToDC(),
                DriverDistEmpl1 = trip.DriverDistEmpl1.ToDriverEmpl(),
                DriverDistEmpl2 = trip.DriverDistEmpl2.ToDriverEmpl(),
                DistTruck = trip.DistTruck.ToDistTruck(),
                DistTrailer = trip.DistTrailer.ToDistTrailer(),
                ForwDistBusp = trip.ForwDistBusp.ToDistributionBusinessPartner(),
                DistTripStops = ToDistTripStops(trip.DistTripStops),
                LoaderType = trip.LoaderType,
                LoadNextDrivSw = trip.LoadNextDrivSw,
                DistTruckRamp = trip.DistTruckRamp,
                DistTrailerRamp = trip.DistTrailerRamp
            };
        }
        
        /// <summary>
        /// Only the allocated driver is carried into the model AllocationInfo. It is mapped through
        /// the DriverSimpleInfo or DriverSimpleInfoDistEmpl overload of ToDriver, whichever matches
        /// its type.
        /// </summary>
        public static Models.Driver.AllocationInfo ToAllocationInfo(this Talteto.Backend.Driver.AllocationInfo allocationInfo)
        {
            if (allocationInfo == null)
            {
                return null;
            }

            return new Models.Driver.AllocationInfo()
            {
                Driver = allocationInfo.Driver.ToDriver()
            };
        }
        
        /// <summary>
        /// Copies the depot's key, description, coordinates and sequence, and maps its address
        /// through ToAddress.
        /// </summary>
        public static DC ToDC(this DistributionCenter dc)
        {
            if (dc == null)
            {
                return null;
            }
            
            return new DC()
            {
                DCKey = dc.DcKey,
                LongDescr = dc.LongDescr,
                GeoPosLatitude = dc.GeoPosLatitude,
                GeoPosLongitude = dc.GeoPosLongitude,
                Address = dc.Address.ToAddress(),
                Seq = dc.Seq
            };
        }
        
        /// <summary>
        /// Copies the contact and postal fields one to one. Country is converted only when it is
        /// present. Gln is always set to null by this mapper.
        /// </summary>
        public static Models.Driver.Address ToAddress(this Talteto.Backend.Driver.Address address)
        {
            if (address == null)
            {
                return null;
            }

            return new Models.Driver.Address()
            {
                Name = address.Name,
                Name2 = address.Name2,
                Street = address.Street,
                Street2 = address.Street2,
                ZipCode = address.ZipCode,
                PostBox = address.PostBox,
                City = address.City,
                Country = address.Country?.ToCountry(),
                Telephone = address.Telephone,
                Fax = address.Fax,
                Email = address.Email,
                Gln = null
            };
        }
        
        /// <summary>
        /// Maps a trip's driver employee record. The linked driver goes through the ToDriver
        /// overload that matches its type and is null when absent.
        /// </summary>
        public static DriverDistEmpl ToDriverEmpl(this DriverEmployee driverEmployee)
        {
            if (driverEmployee == null)
            {
                return null;
            }
            
            return new DriverDistEmpl
            {
                DistEmplId = driverEmployee.DistEmplId,
                DistEmplKey = driverEmployee.DistEmplKey,
                FirstName = driverEmployee.FirstName,
                LastName = driverEmployee.LastName,
                Telephone = driverEmployee.Telephone,
                Driver = driverEmployee.Driver.ToDriver()
            };
        }

        /// <summary>
        /// One of two ToDriver overloads with identical field copies, for DriverSimpleInfo. A
        /// change here usually has to be repeated in the DistEmpl overload below.
        /// </summary>
        public static Models.Driver.Driver ToDriver(this Talteto.Backend.Driver.DriverSimpleInfo driver)
        {
            if (driver == null)
            {
                return null;
            }
            
            return new Models.Driver.Driver
            {
                DriverId = driver.DriverId,
                FirstName = driver.FirstName,
                IntOrExt = driver.IntOrExt,
                LastName = driver.LastName,
                LongDescr = driver.LongDescr,
                UserId = driver.UserId,
                UserKey = driver.UserKey
            };
        }
        
        /// <summary>
        /// Same field copy as the DriverSimpleInfo overload, for the DistEmpl variant of the
        /// backend driver type.
        /// </summary>
        public static Models.Driver.Driver ToDriver(this Talteto.Backend.Driver.DriverSimpleInfoDistEmpl driver)
        {
            if (driver == null)
            {
                return null;
            }
            
            return new Models.Driver.Driver
            {
                DriverId = driver.DriverId,
                FirstName = driver.FirstName,
                IntOrExt = driver.IntOrExt,
                LastName = driver.LastName,
                LongDescr = driver.LongDescr,
                UserId = driver.UserId,
                UserKey = driver.UserKey
            };
        }

        /// <summary>
        /// Copies the truck's identifiers, plate, type and its three capacity limits (cubic, units,
        /// weight) without converting them.
        /// </summary>
        public static DistTruck ToDistTruck(this Truck truck)
        {
            if (truck == null)
            {
                return null;
            }

            return new DistTruck
            {
                DistTruckId = truck.DistTruckId,
                DistTruckKey = truck.DistTruckKey,
                LicensePlate = truck.LicensePlate,
                DistTruckType = truck.DistTruckType,
                MaxCubic = truck.MaxCubic,
                MaxUnits = truck.MaxUnits,
                MaxWeight = truck.MaxWeight
            };
        }
        
        /// <summary>
        /// Mirrors ToDistTruck field for field, for trailers.
        /// </summary>
        public static DistTrailer ToDistTrailer(this Trailer trailer)
        {
            if (trailer == null)
            {
                return null;
            }

            return new DistTrailer
            {
                DistTrailerId = trailer.DistTrailerId,
                DistTrailerKey = trailer.DistTrailerKey,
                LicensePlate = trailer.LicensePlate,
                DistTrailerType = trailer.DistTrailerType,
                MaxCubic = trailer.MaxCubic,
                MaxUnits = trailer.MaxUnits,
                MaxWeight = trailer.MaxWeight
            };
        }

        /// <summary>
        /// Not an extension method; both ToDistTrip overloads call it directly. A null collection
        /// gives null, not an empty list. Otherwise a new ObservableCollection is built with the
        /// stops in source order.
        /// </summary>
        public static ObservableCollection<DistTripStop> ToDistTripStops(ObservableCollection<TripStop> tripStops)
        {
            if (tripStops != null)
            {
                var stops = new ObservableCollection<DistTripStop>();
            
                foreach (var ts in tripStops)
                {
                    // Each stop's business partner is mapped, and its arrival and departure dates
                    // are converted to local time in the same way as the trip's dates.
                    stops.Add(new DistTripStop()
                    {
                        DistTripStopId = ts.DistTripStopId,
                        DistTripStopKey = ts.DistTripStopKey,
                        DistTripStopSeq = ts.DistTripStopSeq,
                        DisplayStateKey = ts.DisplayStateKey,
                        DistBusp = ts.DistBusp.ToDistributionBusinessPartner(),
                        PlannedArrivDate = ts.PlannedArrivDate?.ToLocalTime(),
                        PlannedDepartDate = ts.PlannedDepartDate?.ToLocalTime(),
                        DistTripStopKm = ts.DistTripStopKm,
                        DistTripStopText = ts.DistTripStopText,
                        IsDcmfSw = ts.IsDcmfSw
                    });
                }

                return stops;
            }

            return null;
        }

        /// <summary>
        /// Unlike the other mappers, a null list gives an empty list, so callers can iterate the
        /// result without a null check. Each asset is copied with its three child collections
        /// mapped element by element.
        /// </summary>
        public static List<DistRa> ToDistRa(this List<ReturnableAsset> ra)
        {
            if (ra == null)
            {
                return new List<DistRa>();
            }
            
            var rsaList = new List<DistRa>();
            
            foreach (var r in ra)
            {
                var distrdRa = new DistRa();
                distrdRa.DistRaId = r.DistRaId;
                distrdRa.DistRaKey = r.DistRaKey;
                distrdRa.DistRaLongDescr = r.DistRaLongDescr;
                distrdRa.DistRaPicturePath = r.DistRaPicturePath;

                // Null entries in VisualRa are kept as null entries in the result, because
                // ToVisualRa returns null for them. The same holds for the SubRas and DistBcs
                // loops below.
                foreach (var vra in r.VisualRa)
                {
                    distrdRa.VisualRa.Add(vra.ToVisualRa());
                }

                foreach (var sra in r.SubRas)
                {
                    distrdRa.SubRas.Add(sra.ToSubRa());
                }

                foreach (var dbc in r.DistBcs)
                {
                    // Deliverability entries go through ToDistBcRa, which reads the backend
                    // DistBc2 type, not through ToDistBc.
                    distrdRa.DistBcs.Add(dbc.ToDistBcRa());
                }

                rsaList.Add(distrdRa);
            }
            
            return rsaList;
        }

        /// <summary>
        /// Copies a backend DistBc. A null DistBcId becomes 0, so a missing id cannot be told apart
        /// from an id of 0.
        /// </summary>
        public static Models.Driver.DistBc ToDistBc(this Talteto.Backend.Driver.DistBc dbc)
        {
            if (dbc == null)
            {
                return null;
            }

            return new Models.Driver.DistBc()
            {
                DistBcKey = dbc.DistBcKey,
                DistBcId = dbc.DistBcId ?? 0,
                LongDescr = dbc.LongDescr
            };
        }
        
        /// <summary>
        /// Copies a DistBc2 into a DistBcRA. Deliverable and Returnable are stored as
        /// ExplicitlyDeliverable and ExplicitlyReturnable.
        /// </summary>
        public static DistBcRA ToDistBcRa(this DistBc2 dbc)
        {
            if (dbc == null)
            {
                return null;
            }

            return new DistBcRA()
            {
                DistBcKey = dbc.DistBcKey,
                FavLevel = dbc.FavLevel,
                ExplicitlyDeliverable = dbc.Deliverable,
                ExplicitlyReturnable = dbc.Returnable
            };
        }

        /// <summary>
        /// The single source PicturePath is written to both PicturePath and VisualRaPicturePath, so
        /// the two target properties always hold the same value.
        /// </summary>
        public static VisualRa ToVisualRa(this VisualReturnableAsset vra)
        {
            if (vra == null)
            {
                return null;
            }

            return new VisualRa()
            {
                PicturePath = vra.PicturePath,
                VisualRaId = vra.VisualRaId,
                VisualRaKey = vra.VisualRaKey,
                VisualRaLongDescr = vra.VisualRaLongDescr,
                VisualRaPicturePath = vra.PicturePath
            };
        }
        
        /// <summary>
        /// Copies the sub-asset's id, key, description and picture path one to one. A null
        /// sub-asset gives null.
        /// </summary>
        public static SubRa ToSubRa(this SubReturnableAsset sra)
        {
            if (sra == null)
            {
                return null;
            }

            return new SubRa()
            {
                SubRaId = sra.SubRaId,
                SubRaKey = sra.SubRaKey,
                SubRaLongDescr = sra.SubRaLongDescr,
                SubRaPicturePath = sra.SubRaPicturePath
            };
        }
    }
}
