/*
 * Copies the driver app's trip, stop, task and note models into the backend driver types that are
 * sent to the server. The task-list methods walk each task and build a result that holds the
 * task's ids and config type. They then pass the task's response and config key to one of the two
 * response mappers. Each response mapper branches on the exact task key string, fills only the
 * backend fields that belong to that key, and copies the state key last. Signatures, notes,
 * scanned barcodes, returns and promo returns are rebuilt as new backend objects one by one. No
 * fields are kept between calls, so the methods can be called in any order.
 */
#region

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Talteto.Backend.Driver;
using Talteto.Models.Driver;
using Microsoft.AppCenter.Crashes;
using DistTrip = Talteto.Models.Driver.DistTrip;
using DistTripId = Talteto.Backend.Driver.DistTripId;
using PromoReturn = Talteto.Backend.Driver.PromoReturn;

#endregion

namespace Talteto.Shared.Mappings
{
    using Backend = Talteto.Backend.Driver;
    using Models = Talteto.Models.Driver;

    /// <summary>
    /// Extension methods that copy the app's trip and stop models into the backend driver types
    /// sent to the server. Each method builds new backend objects and never changes its input.
    /// </summary>
    public static class TripResultMappingExtensions
    {
        /// <summary>
        /// Returns null for a null trip. Otherwise the result carries both the trip id and the trip
        /// key.
        /// </summary>
        public static DistTripId ToDistTripId(this DistTrip trip)
        {
            // A null trip maps to null rather than to an id object with empty fields, so the
            // caller still sees that there was no trip.
            if (trip == null)
                return null;

            // The model's DistTripId goes into the backend property named DistTripId1, and the key
            // is copied beside it. No other trip field is carried.
            return new DistTripId
                   {
                       DistTripId1 = trip.DistTripId,
                       DistTripKey = trip.DistTripKey
                   };
        }

        /// <summary>
        /// Returns null for a null stop. Otherwise the result carries both the stop id and the stop
        /// key.
        /// </summary>
        public static DistTripStopId ToDistTripStopId(this DistTripStop stop)
        {
            // This follows the same null rule as the trip id mapping: no stop means no id object.
            if (stop == null)
                return null;

            // The model's DistTripStopId goes into DistTripStopId1 and the stop key is copied with
            // it. Nothing else about the stop is sent.
            return new DistTripStopId
                   {
                       DistTripStopId1 = stop.DistTripStopId,
                       DistTripStopKey = stop.DistTripStopKey
                   };
        }

        /// <summary>
        /// Returns null for a null trip. Only the transaction trip id is carried.
        /// </summary>
        public static TrxTripId ToTrxTripId(this TrxTrip trip)
        {
            // A null trip gives null, in line with the other id mappers.
            if (trip == null)
                return null;

            // Unlike the dist trip id, no key is set here. The result names the trip by its
            // transaction id alone.
            return new TrxTripId
                   {
                       TrxTripId1 = trip.TrxTripId
                   };
        }

        /// <summary>
        /// Returns null for a null stop. The display state, the stop id and every interrupt are
        /// copied.
        /// </summary>
        public static Backend.TrxStop ToTrxStop(this Models.TrxStop stop)
        {
            // Only the stop itself is null-checked. Its interrupt list is looped over below
            // without a check, so a non-null stop must come with a non-null interrupt list.
            if (stop == null)
                return null;

            // The interrupt list starts empty and is then filled in the model's order, one backend
            // interrupt per model interrupt.
            var trx = new Backend.TrxStop
                      {
                          DisplayStateKey = stop.DisplayStateKey,
                          TrxStopId = stop.TrxStopId,
                          TrxStopInterrupts = new ObservableCollection<Backend.TrxStopInterrupt>()
                      };

            // Each model interrupt goes through ToTrxStopInterrupt. A null entry maps to null and
            // is still added, so the backend list keeps the count and order of the model list. For
            // example, three model interrupts give three backend entries in the same positions.
            foreach (Models.TrxStopInterrupt interrupt in stop.TrxStopInterrupts)
            {
                trx.TrxStopInterrupts.Add(interrupt.ToTrxStopInterrupt());
            }

            // The returned stop owns its new interrupt collection, so later changes to it leave
            // the model's list untouched.
            return trx;
        }

        /// <summary>
        /// Returns null for a null interrupt. The signature is rebuilt field by field as a new
        /// backend object, together with the start and end dates.
        /// </summary>
        public static Backend.TrxStopInterrupt ToTrxStopInterrupt(this Models.TrxStopInterrupt interrupt)
        {
            // Only the interrupt itself is null-checked. Its TrxSignature is read field by field
            // below, so every non-null interrupt must carry a signature object.
            if (interrupt == null)
                return null;

            // The five signature fields are copied as they are. The signature image travels as
            // base64 text with its mime type, next to who signed, the comment and the sign date.
            return new Backend.TrxStopInterrupt
                   {
                       StartDate = interrupt.StartDate,
                       EndDate = interrupt.EndDate,
                       TrxSignature = new Backend.TrxSignature
                                      {
                                          SignedBy = interrupt.TrxSignature.SignedBy,
                                          SignatureBase64 = interrupt.TrxSignature.SignatureBase64,
                                          SignatureComment = interrupt.TrxSignature.SignatureComment,
                                          SignatureMimeType = interrupt.TrxSignature.SignatureMimeType,
                                          SignDate = interrupt.TrxSignature.SignDate
                                      }
                   };
        }

        /// <summary>
        /// Builds one result per stop task that has left the "OPEN" state. A null list gives null,
        /// and a list of only open tasks gives an empty list.
        /// </summary>
        public static List<TrxStopTaskResult> ToTrxStopTaskResult(this List<TrxStopTask> stopTask)
        {
            // A null list maps to null and not to an empty list. The caller can therefore tell a
            // missing task list apart from a list with no finished tasks.
            if (stopTask == null)
            {
                return null;
            }

            // The result list is new, and tasks are visited in list order. Results keep the
            // relative order of the tasks that pass the state filter.
            var taskResults = new List<TrxStopTaskResult>();

            // Each task's Response is read with no null check, so every task in the list must have
            // a response. For example, tasks whose states are "OPEN", "open" and "OPEN" give one
            // result, for the second task only, because the comparison is exact and
            // case-sensitive.
            foreach (TrxStopTask task in stopTask)
            {
                // Tasks still in the exact state "OPEN" are left out, so open work is never sent.
                if (task.Response.StateKey != "OPEN")
                {
                    // The task's config key is passed on, and it decides which response fields get
                    // filled.
                    taskResults.Add(
                                    new TrxStopTaskResult
                                    {
                                        TrxCfgTaskKey = task.TrxCfgTaskKey,
                                        TrxCfgTaskType = task.TrxCfgTaskType,
                                        TrxStopTaskId = task.TrxStopTaskId,
                                        Response = task.Response.ToTrxStopTaskResponse(task.TrxCfgTaskKey)
                                    }
                                   );
                }
            }

            // The filtered list is returned as built, and is never null at this point.
            return taskResults;
        }

        /// <summary>
        /// Unlike stop tasks, every trip task is sent whatever its state. A null list gives null.
        /// </summary>
        public static List<TrxTripTaskResult> ToTrxTripTaskResult(this List<TrxTripTask> tasks)
        {
            // A null list maps to null, as it does for stop tasks.
            if (tasks == null)
            {
                return null;
            }

            // One result is added per task, so the output has the same count and order as the
            // input. For example, two trip tasks give two results even when both are still open.
            var taskResults = new List<TrxTripTaskResult>();

            foreach (TrxTripTask task in tasks)
            {
                // The config key only picks which response fields get filled. Unlike the stop task
                // result, it is not stored on the trip result, which holds the task id, the config
                // type and the response. Each task's Response must be non-null, because it is
                // mapped without a check.
                taskResults.Add(
                                new TrxTripTaskResult
                                {
                                    TrxTripTaskId = task.TrxTripTaskId,
                                    TrxCfgTaskType = task.TrxCfgTaskType,
                                    Response = task.Response.ToTrxTripTaskResponse(task.TrxCfgTaskKey)
                                }
                               );
            }

            return taskResults;
        }

        /// <summary>
        /// Fills only the fields that belong to the given task key. Keys are compared exactly and
        /// case-sensitively. An unknown key yields a response holding just the state key.
        /// </summary>
        public static TrxTripTaskResponse ToTrxTripTaskResponse(this Models.Response resp, string taskKey)
        {
            // A fresh response object is built on every call, so values from an earlier task never
            // carry over into this one.
            var trxTripTaskResponse = new TrxTripTaskResponse();


            // The start-trip and stop-trip question keys share one mapping, and both read their
            // answers from the model's TrxQuests list.
            if (taskKey == "TRIP.START_TRIP.QUEST" ||
                taskKey == "TRIP.STOP_TRIP.STOP_QUEST")
            {
                // When the model has no question list, TrxQuests is never assigned here. An empty
                // list still gives an empty collection.
                if (resp.TrxQuests != null)
                {
                    // Answers are collected in the model's order, one question response per
                    // answer. Unanswered questions are not filtered out.
                    var observableResult = new ObservableCollection<TrxQuestResponse>();

                    // Each answer keeps its question config key and question id, which link it
                    // back to the question it answers.
                    foreach (TrxAnswer item in resp.TrxQuests)
                    {
                        // DateVal is always sent as null, and NumVal is copied for every answer
                        // type.
                        var trxQuest = new TrxQuestResponse
                                       {
                                           DateVal = null,
                                           NumVal = item.NumVal,
                                           TrxCfgQuestKey = item.TrxCfgQuestKey,
                                           TrxQuestId = item.TrxQuestId
                                       };
                        // Answer types other than the three below leave CharVal unset, so such an
                        // answer travels only through NumVal.
                        switch (item.AnswerType)
                        {
                            // The answer type is matched exactly and case-sensitively. For
                            // example, "boolean" in lower case matches no case and leaves CharVal
                            // unset.
                            case "BOOLEAN":
                                // A boolean answer is sent as text: true becomes "Y" and false
                                // becomes "N".
                                trxQuest.CharVal = item.BoolVal ? "Y" : "N";
                                break;
                            // A text answer passes the model's CharVal through unchanged, and a
                            // null CharVal stays null.
                            case "TEXT":
                                trxQuest.CharVal = item.CharVal;
                                break;

                            // A list answer is sent the same way as a text answer, with the
                            // model's CharVal copied as it is.
                            case "LIST":
                                trxQuest.CharVal = item.CharVal;
                                break;
                        }

                        // Every answer is added whatever its type, so answers with an unknown type
                        // still appear, carrying only NumVal and the ids.
                        observableResult.Add(trxQuest);
                    }

                    // The collection is assigned only after the loop, so the response receives the
                    // full set of answers at once.
                    trxTripTaskResponse.TrxQuests = observableResult;
                }
            }
            else if (taskKey == "TRIP.START_TRIP")
            {
                // The start-trip task reports only the actual departure date. Any other field on
                // the model response is ignored for this key.
                trxTripTaskResponse.ActDepartDate = resp.ActDepartDate;
            }
            else if (taskKey == "TRIP.STOP_TRIP")
            {
                // The stop-trip task reports only the actual return date. A departure date on the
                // same model response is not resent here.
                trxTripTaskResponse.ActReturnDate = resp.ActReturnDate;
            }
            else if (taskKey == "TRIP.SIGNOFF")
            {
                // Every recorded signature is copied. An empty list gives an empty collection.
                if (resp.TrxSignatures != null)
                    trxTripTaskResponse.TrxSignatures = new ObservableCollection<Backend.TrxSignature>(
                                                                                           resp.TrxSignatures.Select(sign => new Backend.TrxSignature
                                                                                                                             {
                                                                                                                                 SignedBy = sign.SignedBy,
                                                                                                                                 SignatureBase64 = sign.SignatureBase64,
                                                                                                                                 SignatureComment = sign.SignatureComment,
                                                                                                                                 SignatureMimeType = sign.SignatureMimeType,
                                                                                                                                 SignDate = sign.SignDate
                                                                                                                             })
                                                                                          );
            }
            else if (taskKey == "TRIP.NOTE")
            {
                // A null note list leaves TrxNotes unassigned. For example, three notes, one with
                // text "a", one with empty text and two images, and one with null text and no
                // images, give two backend notes.
                if (resp.TrxNotes != null)
                {
                    // Notes with no text and no images are dropped. A note with only images is
                    // still sent.
                    var tripsNotesList = resp.TrxNotes.Where(
                                                             x => !string.IsNullOrEmpty(x.NoteText) ||
                                                                  (x.Images != null && x.Images.Any())
                                                            );

                    // Only the reference uuid and the text are carried. The note's images are not
                    // copied into this object.
                    trxTripTaskResponse.TrxNotes = new ObservableCollection<Backend.TrxNote>(
                                                                                     tripsNotesList.Select(
                                                                                                           tn =>
                                                                                                           new Backend.TrxNote
                                                                                                           {
                                                                                                               NoteRefUuid = tn.NoteRefUuid,
                                                                                                               NoteText = tn.NoteText
                                                                                                           }
                                                                                                          )
                                                                                    );
                }
            }
            else if (taskKey == "TRIP.BARCODE_DROP_CHILDAIDBAG")
            {
                // With no drop location or no scanned items, no drop entry is added for this task.
                if (resp.ChildAidBagsDropLocation != null &&
                    resp.ChildAidBagsDropLocation.BarcodeItems != null)
                {
                    // The location list is created on first use, so later additions have a
                    // collection to go into.
                    if (trxTripTaskResponse.BarcodeDrops == null)
                        trxTripTaskResponse.BarcodeDrops = new ObservableCollection<BarcodeDropLocation>();

                    // Each scanned item is cast to the model ScannedItem to read its barcode. An
                    // item of another type throws InvalidCastException.
                    var resultChildAidBags = new ObservableCollection<BarcodeDrop>(
                                                                                   resp.ChildAidBagsDropLocation.BarcodeItems.Select(
                                                                                                                                     location =>
                                                                                                                                     new BarcodeDrop
                                                                                                                                     {
                                                                                                                                         Barcode = ((Models.ScannedItem)location).Barcode,
                                                                                                                                         DropDate = location.DropDate
                                                                                                                                     }
                                                                                                                                    )
                                                                                  );

                    // Locations are matched by DropLocationKey with ==, so two keys that differ
                    // only in case count as separate locations.
                    var existingLocation = trxTripTaskResponse.BarcodeDrops.FirstOrDefault(l => l.DropLocationKey == resp.ChildAidBagsDropLocation.DropLocationKey);
                    // A null result means BarcodeDrops has no entry with this drop location key
                    // yet.
                    if (existingLocation == null)
                    {
                        // A new location takes the freshly built barcode collection as its list.
                        trxTripTaskResponse.BarcodeDrops.Add(
                                                             new BarcodeDropLocation
                                                             {
                                                                 DropLocationKey = resp.ChildAidBagsDropLocation.DropLocationKey,
                                                                 Barcodes = resultChildAidBags
                                                             }
                                                            );
                    }
                    else
                    {
                        // A matching location gets these barcodes appended after the ones it
                        // already holds.
                        foreach (BarcodeDrop barcodeDrop in resultChildAidBags)
                        {
                            existingLocation.Barcodes.Add(barcodeDrop);
                        }
                    }
                }
            }
            else if (taskKey == "TRIP.BARCODE_DROP_ONEWAYEMPTY")
            {
                // This branch follows the same rules as the child aid bag drop branch above, but
                // uses the one-way empties location.
                if (resp.OneWayEmptiesDropLocation != null &&
                    resp.OneWayEmptiesDropLocation.BarcodeItems != null)
                {
                    // The collection of drop locations is created the same way as in the child aid
                    // bag branch, when it is not there yet.
                    if (trxTripTaskResponse.BarcodeDrops == null)
                        trxTripTaskResponse.BarcodeDrops = new ObservableCollection<BarcodeDropLocation>();


                    // Each scanned item's barcode and drop date are taken the same way as above.
                    // Every item is cast to Models.ScannedItem, so an item of another type throws
                    // here too.
                    var resultOneWayEmpties = new ObservableCollection<BarcodeDrop>(
                                                                                    resp.OneWayEmptiesDropLocation.BarcodeItems.Select(
                                                                                                                                       location =>
                                                                                                                                       new BarcodeDrop
                                                                                                                                       {
                                                                                                                                           Barcode = ((Models.ScannedItem)location).Barcode,
                                                                                                                                           DropDate = location.DropDate
                                                                                                                                       }
                                                                                                                                      )
                                                                                   );

                    // The drop location key is compared with exact, case-sensitive equality
                    // against the locations already present.
                    var existingLocation = trxTripTaskResponse.BarcodeDrops.FirstOrDefault(l => l.DropLocationKey == resp.OneWayEmptiesDropLocation.DropLocationKey);
                    // With no match, a new location is added that takes this barcode collection as
                    // its list.
                    if (existingLocation == null)
                    {
                        trxTripTaskResponse.BarcodeDrops.Add(
                                                             new BarcodeDropLocation
                                                             {
                                                                 DropLocationKey = resp.OneWayEmptiesDropLocation.DropLocationKey,
                                                                 Barcodes = resultOneWayEmpties
                                                             }
                                                            );
                    }
                    else
                    {
                        // With a match, the new barcodes are appended after the ones the location
                        // holds, in the order they were scanned.
                        foreach (BarcodeDrop barcodeDrop in resultOneWayEmpties)
                        {
                            existingLocation.Barcodes.Add(barcodeDrop);
                        }
                    }
                }
            }

            // The state key is copied for every task key, including keys that match no branch.
            trxTripTaskResponse.StateKey = resp.StateKey;
            // Only the fields of the chosen branch are set on the returned response, along with
            // the state key.
            return trxTripTaskResponse;
        }

        /// <summary>
        /// Stop-task counterpart of the trip response mapping. Only the fields for the given key
        /// are filled, and unknown keys yield just the state key.
        /// </summary>
        public static TrxStopTaskResponse ToTrxStopTaskResponse(this Models.Response resp, string taskKey)
        {
            // A fresh stop response is built on every call, independent of any earlier task.
            var trxStopTaskResponse = new TrxStopTaskResponse();

            // Keys are compared exactly and case-sensitively. A key that matches no branch falls
            // through and gets only the state key.
            if (taskKey == "TRIPSTOP.UNLOAD_SSCC")
            {
                // A null SSCC list leaves UnloadSSCCs unassigned. An empty list gives an empty
                // collection.
                if (resp.UnloadSSCCs != null)
                {
                    // Each unload entry keeps the original SSCC key next to the current one, as
                    // well as whether it was unloaded and whether it was entered by hand.
                    trxStopTaskResponse.UnloadSSCCs = new ObservableCollection<Backend.UnloadSSCC>(
                                                                                           resp.UnloadSSCCs.Select(
                                                                                                                   sscc =>
                                                                                                                   new
                                                                                                                   Backend.UnloadSSCC
                                                                                                                   {
                                                                                                                       OriginalSSCCKey = sscc.OriginalSSCCKey,
                                                                                                                       SsccKey = sscc.SSCCKey,
                                                                                                                       UnloadDate = sscc.UnloadDate,
                                                                                                                       WasUnloaded = sscc.WasUnloaded,
                                                                                                                       WasEnteredManually = sscc.WasEnteredManually
                                                                                                                   }
                                                                                                                  )
                                                                                          );
                }
            }
            else if (taskKey == "TRIPSTOP.PICKUP_RA")
            {
                // A null pickup list leaves PickupRas unassigned. Otherwise there is one backend
                // entry per model entry, in order.
                if (resp.PickupRas != null)
                {
                    // Picked-up returns carry only the return id and the quantity.
                    trxStopTaskResponse.PickupRas = new ObservableCollection<PickupRa>(
                                                                                       resp.PickupRas.Select(
                                                                                                             pra =>
                                                                                                             new PickupRa
                                                                                                             {
                                                                                                                 DistRaId = pra.DistRaId,
                                                                                                                 QtyPickedUp = pra.QtyPickedUp
                                                                                                             }
                                                                                                            )
                                                                                      );
                }
            }
            else if (taskKey == "TRIPSTOP.UNLOAD_RA")
            {
                // Unloaded returns carry only the return id and the unload quantity, in the same
                // way as the pickup branch.
                if (resp.UnloadRas != null)
                {
                    trxStopTaskResponse.UnloadRas = new ObservableCollection<UnloadRa>(
                                                                                       resp.UnloadRas.Select(
                                                                                                             ura =>
                                                                                                             new UnloadRa
                                                                                                             {
                                                                                                                 DistRaId = ura.DistRaId,
                                                                                                                 QtyUnload = ura.QtyUnload
                                                                                                             }
                                                                                                            )
                                                                                      );
                }
            }
            else if (taskKey == "TRIPSTOP.SIGNOFF")
            {
                // Stop sign-off copies each signature with the same five fields as the trip
                // sign-off. A null list leaves TrxSignatures unassigned.
                if (resp.TrxSignatures != null)
                {
                    trxStopTaskResponse.TrxSignatures = new ObservableCollection<Backend.TrxSignature>(
                                                                                               resp.TrxSignatures.Select(sign => new Backend.TrxSignature
                                                                                                                                 {
                                                                                                                                     SignedBy = sign.SignedBy,
                                                                                                                                     SignatureBase64 = sign.SignatureBase64,
                                                                                                                                     SignatureComment = sign.SignatureComment,
                                                                                                                                     SignatureMimeType = sign.SignatureMimeType,
                                                                                                                                     SignDate = sign.SignDate
                                                                                                                                 })
                                                                                              );
                }
            }
            else if (taskKey == "TRIPSTOP.QIP")
            {
                // Stop questionnaire answers come from the model's TrxAnswers list, not from the
                // TrxQuests list that trip questions use.
                if (resp.TrxAnswers != null)
                {
                    var observableResult = new ObservableCollection<TrxQuestResponse>();

                    // Unlike trip questions, the answer type is not read here. CharVal depends
                    // only on which values the answer holds.
                    foreach (TrxAnswer item in resp.TrxAnswers)
                    {
                        // CharVal takes the first value that applies. For example, CharVal "abc"
                        // is sent as "abc". CharVal null with NumVal 5 gives null, leaving the
                        // number to NumVal. CharVal null, NumVal null and BoolVal true gives "Y".
                        var trxQuest = new TrxQuestResponse
                                       {
                                           CharVal = item.CharVal ??
                                                     (item.NumVal != null
                                                          ? null
                                                          : (item.BoolVal
                                                                 ? "Y"
                                                                 : "N")),
                                           DateVal = null,
                                           NumVal = item.NumVal,
                                           TrxCfgQuestKey = item.TrxCfgQuestKey,
                                           TrxQuestId = item.TrxQuestId
                                       };
                        // Every answer is added in the model's order, and DateVal is always sent
                        // as null, as it is for trip questions.
                        observableResult.Add(trxQuest);
                    }

                    // The collection is assigned after the loop, so it holds every answer.
                    trxStopTaskResponse.TrxAnswers = observableResult;
                }
            }
            else if (taskKey == "TRIPSTOP.START_TRIPSTOP")
            {
                // The start-stop task reports only the actual arrival date at the stop.
                trxStopTaskResponse.ActArrivalDate = resp.ActArrivalDate;
            }
            else if (taskKey == "TRIPSTOP.DEPART")
            {
                // The depart task reports only the actual departure date. The arrival date is not
                // resent with it.
                trxStopTaskResponse.ActDepartDate = resp.ActDepartDate;
            }
            else if (taskKey == "TRIPSTOP.ONEWAYEMPTY")
            {
                // A null list leaves OneWayEmpties unassigned. Each one-way empty carries only its
                // barcode and registration date.
                if (resp.OneWayEmpties != null)
                {
                    trxStopTaskResponse.OneWayEmpties = new ObservableCollection<OneWayEmpty>(
                                                                                              resp.OneWayEmpties.Select(
                                                                                                                        cab =>
                                                                                                                        new
                                                                                                                        OneWayEmpty
                                                                                                                        {
                                                                                                                            Barcode = cab.Barcode,
                                                                                                                            RegisterDate = cab.RegisterDate
                                                                                                                        }
                                                                                                                       )
                                                                                             );
                }
            }
            else if (taskKey == "TRIPSTOP.CHILDAIDBAG")
            {
                if (resp.ChildAidBags != null)
                {
                    // Each child aid bag carries its barcode, its registration date and its
                    // customer return request id. Nothing else from the model item is copied.
                    trxStopTaskResponse.ChildAidBags = new ObservableCollection<ChildAidBag>(
                                                                                             resp.ChildAidBags.Select(
                                                                                                                      cab =>
                                                                                                                      new
                                                                                                                      ChildAidBag
                                                                                                                      {
                                                                                                                          Barcode = cab.Barcode,
                                                                                                                          RegisterDate = cab.RegisterDate,
                                                                                                                          CustRetReqId = cab.CustRetReqId
                                                                                                                      }
                                                                                                                     )
                                                                                            );
                }
            }
            else if (taskKey == "TRIPSTOP.QIP_NOTE" ||
                      taskKey == "TRIPSTOP.INTERNAL_NOTE")
            {
                // QIP notes and internal notes share this branch and its filter, and both read the
                // model's TrxNotes list.
                if (resp.TrxNotes != null)
                {
                    // Internal and QIP notes are kept when they have text or at least one image.
                    var tripsNotesList = resp.TrxNotes.Where(
                                                             x => !string.IsNullOrEmpty(x.NoteText) ||
                                                                  (x.Images != null && x.Images.Any())
                                                            );

                    // Only the reference uuid and the text are carried. The images count toward
                    // keeping a note, but they are not copied into the backend note.
                    trxStopTaskResponse.TrxNotes =
                        new ObservableCollection<Backend.TrxNote>(
                                                          tripsNotesList.Select(
                                                                                tn =>
                                                                                new Backend.TrxNote
                                                                                {
                                                                                    NoteRefUuid = tn.NoteRefUuid,
                                                                                    NoteText = tn.NoteText
                                                                                }
                                                                               )
                                                         );
                }
            }
            else if (taskKey == "TRIPSTOP.CUSTOMER_NOTE")
            {
                // A null note list leaves TrxNotes unassigned. For example, notes with text "x"
                // and with empty text plus one image give a single backend note.
                if (resp.TrxNotes != null)
                {
                    // Customer notes are kept only when they have text, so an image-only note is
                    // dropped here.
                    var tripsNotesList = resp.TrxNotes.Where(x => !string.IsNullOrEmpty(x.NoteText));

                    // The kept customer notes carry the same two fields, the reference uuid and
                    // the text.
                    trxStopTaskResponse.TrxNotes =
                        new ObservableCollection<Backend.TrxNote>(
                                                          tripsNotesList.Select(
                                                                                tn =>
                                                                                new Backend.TrxNote
                                                                                {
                                                                                    NoteRefUuid = tn.NoteRefUuid,
                                                                                    NoteText = tn.NoteText
                                                                                }
                                                                               )
                                                         );
                }
            }
            else if (taskKey == "TRIPSTOP.PICKUP_GOODS")
            {
                // Only the promo returns are carried in the returnable goods.
                trxStopTaskResponse.TrxReturnableGoods = new Backend.TrxReturnableGoods
                                                         {
                                                             PromoReturns = TransformPromoData(resp.TrxReturnableGoods)
                                                         };
            }

            // The state key is copied last, for every task key including unknown ones, so even a
            // response with no other fields still reports its state.
            trxStopTaskResponse.StateKey = resp.StateKey;
            // The returned response has only the fields of the matched branch set, plus the state
            // key.
            return trxStopTaskResponse;
        }

        /// <summary>
        /// Copies each promo return's detail id, returned quantity and unit key, in the model's
        /// order.
        /// </summary>
        private static ObservableCollection<PromoReturn> TransformPromoData(Models.TrxReturnableGoods respTrxReturnableGoods)
        {
            // Neither the returnable goods object nor its PromoReturns list is null-checked, so
            // the pickup-goods response must carry both. For example, two model promo returns give
            // two backend promo returns in the same order.
            return new ObservableCollection<PromoReturn>(
                                                         respTrxReturnableGoods.PromoReturns.Select(promo => new PromoReturn
                                                                                                             {
                                                                                                                 PromoQuestDetId = promo.PromoQuestDetId,
                                                                                                                 QtyReturned = promo.QtyReturned,
                                                                                                                 QtyUomKey = promo.QtyUomKey
                                                                                                             })
                                                        );
        }

        /// <summary>
        /// Maps the note image's object type onto the backend enum. Any value not listed falls back
        /// to TrxStop.
        /// </summary>
        public static ObjType ToNotesObjType(this TripStopNoteImageResult img)
        {
            // Each named model value maps to the backend value of the same name, one to one.
            switch (img.ObjType)
            {
                case TripStopNoteImageResult.NoteObjectType.LocationEquipment:
                    return ObjType.LocationEquipment;
                case TripStopNoteImageResult.NoteObjectType.LocationEquipmentModel:
                    return ObjType.LocationEquipmentModel;
                case TripStopNoteImageResult.NoteObjectType.Promotion:
                    return ObjType.Promotion;
                case TripStopNoteImageResult.NoteObjectType.PromotionDetail:
                    return ObjType.PromotionDetail;
                case TripStopNoteImageResult.NoteObjectType.RetReq:
                    return ObjType.RetReq;
                case TripStopNoteImageResult.NoteObjectType.TrxStop:
                    return ObjType.TrxStop;
                // Any value not listed maps like TrxStop, so once mapped an unlisted object type
                // can't be told apart from a real stop.
                default:
                    return ObjType.TrxStop;
            }
        }
    }
}
