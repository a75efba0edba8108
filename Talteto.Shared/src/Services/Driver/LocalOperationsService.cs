/*
 * Reads and changes the driver's allocated trip, which the allocation trip service hands out and
 * takes back. Trip tasks and stop tasks are found by their configured task key or numeric id.
 * Their response and display states are set to CLOSED, and answers, barcode scans, returnable
 * assets, notes, signatures and stop pauses are recorded in the task responses. Most mutating
 * methods follow one pattern: fetch the allocated trip, return false or do nothing when it or its
 * target is missing, change the object graph, and write the whole trip back with SetAllocatedTrip.
 * Stop-state queries combine start, depart and open-interrupt data across all stops. Delay events
 * are kept apart from the trip, in a MonkeyCache Barrel entry per user, and are merged with server
 * data under a lock.
 */
using Talteto.Models.Driver;
using Talteto.Models.Enums;
using MonkeyCache.FileStore;
using System;
using System.Collections.Generic;
using System.Linq;
using Talteto.Shared.Services.Driver.Interfaces;
using Talteto.Shared.Extensions;
using Talteto.Shared.Mappings;
using Talteto.Shared.Services.Interfaces;

namespace Talteto.Shared.Services.Driver
{
    /// <summary>
    /// Keeps no trip data in fields; each public method fetches the trip anew through
    /// GetAllocatedTrip instead of holding one between calls.
    /// </summary>
    public class LocalOperationsService : ILocalOperationsService
    {
        /// <summary>
        /// Every trip, stop and task lookup in this class goes through this service, and every trip
        /// change is handed back to it with SetAllocatedTrip.
        /// </summary>
        private readonly IAllocationTripService _allocationTripService;
        /// <summary>
        /// Used only to build the localized yes or no text that is stored with boolean stop
        /// answers.
        /// </summary>
        private readonly ITranslationService _translationService;
        /// <summary>
        /// Receives an error when SetLocalDelays is given null, and any exception raised while
        /// UpdateLocalDelaysFromSync merges delays.
        /// </summary>
        private readonly IErrorReportingService _errorReportingService;

        /// <summary>
        /// Barrel key for the delay list. It is evaluated on every access, so delays are stored
        /// under the user id that is current at the time of each call; a user id of 42 would give
        /// the key 42-delays.
        /// </summary>
        private string delaysKey => Settings.UserId + "-delays";
        /// <summary>
        /// Taken only by UpdateLocalDelaysFromSync around its read, merge and write of the delay
        /// cache. The other delay methods read and write the same entry without taking it.
        /// </summary>
        private readonly object balanceLock = new object();

        /// <summary>
        /// The three services are stored as given; none of them is checked for null here.
        /// </summary>
        public LocalOperationsService(IAllocationTripService allocationTripService, ITranslationService translationService, IErrorReportingService errorReportingService)
        {
            _allocationTripService = allocationTripService;
            _translationService = translationService;
            _errorReportingService = errorReportingService;
        }

        /// <summary>
        /// Compares the display state of the TRIP.START_TRIP task with the literal CLOSED. When
        /// there is no allocated trip or no such task, GetTripTaskState falls back to
        /// StateKeys.StateOpen, so the result never comes from a null task.
        /// </summary>
        public bool IsTripStarted()
        {
            return GetTripTaskState("TRIP.START_TRIP") == "CLOSED";
        }
        /// <summary>
        /// With a null stopId, reports whether any not-closed stop is unstarted or still in
        /// progress. With a stopId, that stop is skipped and only another stop that has started but
        /// not departed counts. Example: stops A closed, B started and not departed, C not started.
        /// A null id returns true at B. Passing B's id skips B, and C is unstarted, so the result
        /// is false.
        /// </summary>
        public bool HasOpenStop(long? stopId)
        {
            // No allocated trip means no open stop, so the method falls through to false.
            DistTripExeAllocate alocated = _allocationTripService.GetAllocatedTrip();
            if(alocated != null)
            {
                foreach(TripStop item in alocated.Trip.TripStops)
                {
                    //jump over it
                    if (stopId != null && item.DistTripStop.DistTripStopId == stopId)
                        continue;

                    // Only stops whose DistTripStop display state is not CLOSED can make the
                    // result true; CloseTripStop sets that state.
                    if (item.DistTripStop.DisplayStateKey != "CLOSED")
                    {
                        // Any state other than the literal CLOSED, including a null state for a
                        // missing task, counts as that step not being done.
                        bool stopStarted = item.GetTripStopTaskState("TRIPSTOP.START_TRIPSTOP") == "CLOSED";
                        bool stopDeparted = item.GetTripStopTaskState("TRIPSTOP.DEPART") == "CLOSED";

                        // Without a stopId the condition reduces to "not both started and
                        // departed". The first not-closed stop that has not finished both steps
                        // returns true.
                        if (stopId == null && ((stopStarted == true && stopDeparted == false) || stopStarted == false))
                            return true;

                        // With a stopId an unstarted stop does not count. Only a stop that has
                        // arrived and not yet departed blocks, which tells the caller that a
                        // different stop is in progress.
                        if (stopId != null && stopStarted == true && stopDeparted == false)
                            return true;
                    }

                }
            }
            return false;
        }

        /// <summary>
        /// Sets only the display state of the TRIP.STOP_TRIP task to the given key, leaving its
        /// response state as it is, then writes the trip back. Nothing happens when the trip or the
        /// task is missing.
        /// </summary>
        public void SetEndDCState(string key)
        {
            DistTripExeAllocate alocated = _allocationTripService.GetAllocatedTrip();
            if (alocated != null)
            {
                var task = alocated?.GetTripTask("TRIP.STOP_TRIP");
                if(task != null)
                {
                    task.DisplayStateKey = key;
                    _allocationTripService.SetAllocatedTrip(alocated);
                }
            }
        }
        /// <summary>
        /// Null-safe at every level: a missing allocation, trip or task list gives false, as does a
        /// list without the key.
        /// </summary>
        public bool HasTripTask(string taskKey)
        {
            var task = _allocationTripService.GetAllocatedTrip()?.Trip?.TrxTripTasks?.FirstOrDefault(x => x.TrxCfgTaskKey == taskKey);
            
            return task != null;
        }
        /// <summary>
        /// Returns the display state, not the response state. A missing trip, task list or task
        /// yields StateKeys.StateOpen; a task that is found has its DisplayStateKey returned as it
        /// is.
        /// </summary>
        public string GetTripTaskState(string taskKey)
        {
            var task = _allocationTripService.GetAllocatedTrip()?.Trip?.TrxTripTasks?.FirstOrDefault(x => x.TrxCfgTaskKey == taskKey);

            if (task == null)
                return StateKeys.StateOpen;

            return task.DisplayStateKey;
        }
        
        /// <summary>
        /// Finds the stop through GetTripStopFromAllocation and is null-safe on both the stop and
        /// its task list, so an unknown stop gives false.
        /// </summary>
        public bool HasTripStopTask(long? stopId, string taskKey)
        {
            var task = _allocationTripService.GetTripStopFromAllocation(stopId)?.TrxStopTasks?.FirstOrDefault(x => x.TrxCfgTaskKey == taskKey);
            
            return task != null;
        }

        /// <summary>
        /// Unlike the Has methods, these getters dereference the stop or trip and its task list
        /// without null checks, so they require both to exist. The result is null only when no task
        /// matches.
        /// </summary>
        public TrxStopTask GetTripStopTask(long? stopId, string taskKey)
        {
            return _allocationTripService.GetTripStopFromAllocation(stopId).TrxStopTasks.FirstOrDefault(x => x.TrxCfgTaskKey == taskKey);
        }
                
        /// <summary>
        /// Requires an allocated trip with a task list; returns the first task with the key, or
        /// null.
        /// </summary>
        public TrxTripTask GetTripTask(string taskKey)
        {
            return _allocationTripService.GetAllocatedTrip().Trip.TrxTripTasks.FirstOrDefault(x => x.TrxCfgTaskKey == taskKey);
        }

        /// <summary>
        /// Same lookup as the key overload, but matched on the numeric TrxStopTaskId.
        /// </summary>
        public TrxStopTask GetTripStopTask(long? stopId, int taskId)
        {
            return _allocationTripService.GetTripStopFromAllocation(stopId).TrxStopTasks.FirstOrDefault(x => x.TrxStopTaskId == taskId);
        }
        
        /// <summary>
        /// Matches trip tasks on their TrxStopTaskId property against the given id and requires an
        /// allocated trip with a task list.
        /// </summary>
        public TrxTripTask GetTripTask(int taskId)
        {
            return _allocationTripService.GetAllocatedTrip().Trip.TrxTripTasks.FirstOrDefault(x => x.TrxStopTaskId == taskId);
        }

        /// <summary>
        /// Marks the trip as started by closing TRIP.START_TRIP and stamping the UTC departure
        /// time. Afterwards IsTripStarted returns true because it reads the display state set here.
        /// Returns false when the trip or the start task is missing.
        /// </summary>
        public bool StartTrip()
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if(allocated != null)
            {
                // Trip and TrxTripTasks are dereferenced directly here, so an allocation without
                // them throws instead of returning false.
                var task = allocated.Trip.TrxTripTasks.FirstOrDefault(x => x.TrxCfgTaskKey == "TRIP.START_TRIP");
                if (task != null)
                {
                    // Response state and display state are set together. The response carries the
                    // state and the departure time; the display key is what GetTripTaskState and
                    // IsTripStarted read.
                    task.Response.StateKey = "CLOSED";
                    task.DisplayStateKey = "CLOSED";
                    task.Response.ActDepartDate = DateTime.UtcNow;

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Closes TRIP.SIGNOFF and stores the given signature as the task's only signature. Returns
        /// false when the trip or the task is missing.
        /// </summary>
        public bool SignOffTrip(TrxSignature signature)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var task = allocated.Trip.TrxTripTasks.FirstOrDefault(x => x.TrxCfgTaskKey == "TRIP.SIGNOFF");

                if (task != null)
                {
                    task.Response.StateKey = "CLOSED";
                    // A new one-item ObservableCollection replaces any earlier list, so signing
                    // twice keeps only the latest signature and NumberOfSignatures is 1 after
                    // every successful call.
                    task.Response.TrxSignatures = new System.Collections.ObjectModel.ObservableCollection<TrxSignature> { signature };
                    task.Response.NumberOfSignatures = task.Response.TrxSignatures.Count;
                    task.DisplayStateKey = "CLOSED";            

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Closes the stop-trip task found through DriverTaskKeys.Trip_StopTrip and stamps the UTC
        /// return time. The end-of-trip questions task is closed as well, but only when its
        /// response already holds at least one answer, so an unanswered question group keeps its
        /// earlier state.
        /// </summary>
        public bool CloseTrip()
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if(allocated != null)
            {
                // Null-conditional access lets a trip without a task list return false instead of
                // throwing.
                var task = allocated.Trip?.TrxTripTasks?.FirstOrDefault(x => x.TrxCfgTaskKey == DriverTaskKeys.Trip_StopTrip);

                if (task != null)
                {
                    task.Response.StateKey = StateKeys.StateClosed;
                    task.DisplayStateKey = StateKeys.StateClosed;
                    task.Response.ActReturnDate = DateTime.UtcNow;

                    var questGroup = allocated.Trip?.TrxTripTasks?.FirstOrDefault(x => x.TrxCfgTaskKey == DriverTaskKeys.Trip_TripEndQuestions);

                    // The == true comparison treats a missing task, response or answer list the
                    // same as an empty one: the group is left untouched.
                    if (questGroup?.Response?.TrxQuests?.Any() == true)
                    {
                        questGroup.Response.StateKey = StateKeys.StateClosed;
                        questGroup.DisplayStateKey = StateKeys.StateClosed;
                    }

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;            
        }

        /// <summary>
        /// Marks a stop as arrived by closing its TRIPSTOP.START_TRIPSTOP task and stamping the UTC
        /// arrival time. Returns the changed stop object, or null when the trip, stop or task is
        /// missing.
        /// </summary>
        public TripStop StartTripStop(long? id)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if(allocated != null)
            {
                // The first stop whose DistTripStop has a matching DistTripStopId is used.
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == id);

                if(stop != null)
                {
                    var task = stop.TrxStopTasks.FirstOrDefault(x => x.TrxCfgTaskKey == "TRIPSTOP.START_TRIPSTOP");

                    if (task != null)
                    {
                        task.Response.StateKey = "CLOSED";
                        task.DisplayStateKey = "CLOSED";
                        task.Response.ActArrivalDate = DateTime.UtcNow;                        
                        _allocationTripService.SetAllocatedTrip(allocated); 
                        return stop; //IIS HACK with the monkey temp files -> The stop stat will change on next loop; so I'll return the local var.
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Upserts one answer on a trip task. The question must be defined in the task's TrxQuests.
        /// An answer in Response.TrxQuests with the same question id is updated in place; otherwise
        /// a new one is built from the question's key, description and type. Returns false when the
        /// trip, task or question is missing.
        /// </summary>
        public bool SaveTripQuestionAnswer(string taskKey, long? questionId, object value)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if(allocated != null)
            {
                // GetTripTask on the allocation finds the task by key; a null result ends the
                // method with false.
                var task = allocated.GetTripTask(taskKey);

                if(task != null)
                {
                    var quest = task.TrxQuests.FirstOrDefault(y => y.TrxQuestId == questionId);

                    if(quest != null)
                    {
                        // Existing answers are matched by question id, so each question is updated
                        // instead of appended once it has an answer.
                        if(task.Response.TrxQuests.Any(x => x.TrxQuestId == questionId))
                        {
                            var existingAnswer = task.Response.TrxQuests.FirstOrDefault(x => x.TrxQuestId == questionId);
                            
                            // The question's AnswerType selects the field: BOOLEAN fills BoolVal,
                            // TEMPERATURE and NUMBER fill NumVal, LIST and TEXT fill CharVal. Any
                            // other type changes no value, but the trip is still saved and true
                            // returned.
                            switch (quest.AnswerType)
                            {
                                case "BOOLEAN":
                                    // Unboxing to bool requires value to be a boxed bool; null or
                                    // any other type throws.
                                    existingAnswer.BoolVal = (bool)value;
                                    break;
                                case "TEMPERATURE":
                                case "NUMBER":
                                    // The cast to double unboxes, so value must be a boxed double;
                                    // a boxed int, a string or null throws InvalidCastException or
                                    // NullReferenceException.
                                    existingAnswer.NumVal = (double)value;
                                    break;
                                case "LIST":
                                case "TEXT":
                                    // ToString is called directly, so value must not be null for
                                    // LIST and TEXT questions here.
                                    existingAnswer.CharVal = value.ToString();
                                    break;
                            }
                        }
                        else
                        {
                            // A null questionId becomes 0 in the new answer through
                            // GetValueOrDefault; the other fields are copied from the question
                            // definition.
                            TrxAnswer answer = new TrxAnswer()
                            {
                                TrxQuestId = questionId.GetValueOrDefault(),
                                TrxCfgQuestKey = quest.TrxCfgQuestKey,
                                LongDescr = quest.LongDescr,
                                AnswerType = quest.AnswerType
                            };

                            switch (quest.AnswerType)
                            {
                                case "BOOLEAN":
                                    answer.BoolVal = (bool)value;
                                    break;
                                case "TEMPERATURE":
                                case "NUMBER":
                                    // This cast is to double?, so a null value gives an empty
                                    // NumVal, while a boxed double is stored as it is.
                                    answer.NumVal = (double?)value;
                                    break;
                                case "LIST":
                                case "TEXT":
                                    answer.CharVal = value.ToString();
                                    break;
                            }

                            // The new answer is appended; a later call for the same question takes
                            // the update branch instead.
                            task.Response.TrxQuests.Add(answer); 
                        }                                          

                        _allocationTripService.SetAllocatedTrip(allocated);

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Batch version of SaveTripQuestionAnswer. An empty dictionary clears every saved answer
        /// of the task. A non-empty one upserts each entry and leaves answers to questions not in
        /// the dictionary as they were. Example: saved answers for questions 1 and 2, values for 2
        /// and 3 with 3 defined, give 1 unchanged, 2 updated and 3 added. Returns true whenever the
        /// task exists, even if no entry matched.
        /// </summary>
        public bool SaveTripQuestionAnswers(string taskKey, Dictionary<long?, object> values) 
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var task = allocated.GetTripTask(taskKey);
             
                if(task != null)
                {
                    if (values.Any())
                    {
                        foreach (var item in values)
                        {
                            // Keys that are not questions of this task are skipped silently.
                            var quest = task.TrxQuests.FirstOrDefault(y => y.TrxQuestId == item.Key);
                     
                            if (quest != null)
                            {
                                if (task.Response.TrxQuests.Any(x => x.TrxQuestId == item.Key))
                                {
                                    var existingAnswer = task.Response.TrxQuests.FirstOrDefault(x => x.TrxQuestId == item.Key);
                                    
                                    switch (quest.AnswerType)
                                    {
                                        case "BOOLEAN":
                                            existingAnswer.BoolVal = (bool)item.Value;
                                            break;
                                        case "TEMPERATURE":
                                        case "NUMBER":
                                            // In this batch method numbers are cast to double? and
                                            // text uses ?.ToString, so a null value stores an
                                            // empty field instead of throwing.
                                            existingAnswer.NumVal = (double?)item.Value;
                                            break;
                                        case "LIST":
                                        case "TEXT":
                                            existingAnswer.CharVal = item.Value?.ToString();
                                            break;
                                    }
                                }
                                else
                                {
                                    TrxAnswer answer = new TrxAnswer()
                                    {
                                        TrxQuestId = item.Key.GetValueOrDefault(),
                                        TrxCfgQuestKey = quest.TrxCfgQuestKey,
                                        LongDescr = quest.LongDescr,
                                        AnswerType = quest.AnswerType
                                    };

                                    switch (quest.AnswerType)
                                    {
                                        case "BOOLEAN":
                                            // Boolean answers still unbox directly, so a null or
                                            // non-bool value for a BOOLEAN question throws.
                                            answer.BoolVal = (bool)item.Value;
                                            break;
                                        case "TEMPERATURE":
                                        case "NUMBER":
                                            answer.NumVal = (double?)item.Value;
                                            break;
                                        case "LIST":
                                        case "TEXT":
                                            answer.CharVal = item.Value?.ToString();
                                            break;
                                    }        

                                    task.Response.TrxQuests.Add(answer);
                                }
                            }
                        }

                    }
                    else
                    {
                        // Reached only for an empty dictionary; clearing the list is how all
                        // answers of the task are removed.
                        task.Response.TrxQuests.Clear();
                    }

                    
                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }                
            }            

            return false;
        }

        /// <summary>
        /// Upserts one answer on the stop's TRIPSTOP.QIP task. The question is searched across all
        /// QIP groups of the stop, and besides the typed field each answer gets a display string in
        /// Value. Returns true once the stop exists and false when the trip or stop is missing.
        /// </summary>
        public bool SaveTripStopQuestionAnswer(long? tripStopId, long? questionId, object value)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == tripStopId);

                if (stop != null)
                {
                    // The QIP task and the question are used below without null checks, so both
                    // must exist once the stop is found.
                    var task = allocated.GetTripStopTask(tripStopId, "TRIPSTOP.QIP");
                    // SelectMany flattens the questions of every QIP group on the stop, so
                    // question ids are looked up across groups and the first match wins.
                    var quest = stop.DistTripStop.DistTripStopQips.SelectMany(x => x.TrxQuests).FirstOrDefault(y => y.TrxQuestId == questionId);

                    // Stop answers live in Response.TrxAnswers, not in Response.TrxQuests as the
                    // trip-task answers above do.
                    if(task.Response.TrxAnswers.Any(x => x.TrxQuestId == questionId))
                    {
                        var existingAnswer = task.Response.TrxAnswers.FirstOrDefault(x => x.TrxQuestId == questionId);

                        switch (quest.AnswerType)
                        {
                            case "BOOLEAN":
                                existingAnswer.BoolVal = (bool)value;
                                // The yes or no label is fetched in Settings.CurrentCulture at
                                // save time, so the stored text stays in the language that was
                                // current when the answer was given.
                                existingAnswer.Value = !(bool)value ? _translationService.GetTranslationForKey("generic.info.no.label",Settings.CurrentCulture) : _translationService.GetTranslationForKey("generic.info.yes.label",Settings.CurrentCulture);
                                break;

                            case "TEMPERATURE":
                            case "NUMBER":
                                existingAnswer.NumVal = (double)value;
                                // Value holds value.ToString(), which for a double uses the
                                // current thread culture's number format.
                                existingAnswer.Value = value.ToString();
                                break;

                            case "LIST":
                            case "TEXT":
                                existingAnswer.CharVal = value.ToString();
                                existingAnswer.Value = value.ToString();
                                break;
                        }
                    }
                    else
                    {
                        // A new answer takes the key, description and type from the question found
                        // across the QIP groups; a null questionId becomes 0.
                        TrxAnswer answer = new TrxAnswer()
                        {
                            TrxQuestId = questionId.GetValueOrDefault(),
                            TrxCfgQuestKey = quest.TrxCfgQuestKey,
                            LongDescr = quest.LongDescr,
                            AnswerType = quest.AnswerType
                        };

                        switch (quest.AnswerType)
                        {
                            case "BOOLEAN":
                                answer.BoolVal = (bool)value;
                                answer.Value = !(bool)value ? _translationService.GetTranslationForKey("generic.info.no.label",Settings.CurrentCulture) : _translationService.GetTranslationForKey("generic.info.yes.label",Settings.CurrentCulture);
                                break;

                            case "TEMPERATURE":
                            case "NUMBER":
                                answer.NumVal = (double?)value;
                                answer.Value = value.ToString();
                                break;

                            case "LIST":
                            case "TEXT":
                                answer.CharVal = value.ToString();
                                answer.Value = value.ToString();
                                break;
                        }

                        task.Response.TrxAnswers.Add(answer);
                    }
                    

                    // An answer with an unrecognized type is still added or kept, with no typed
                    // value and no display string.
                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Replaces all answers of the stop's QIP task with the dictionary contents. Each key must
        /// match a question in one of the stop's QIP groups, because the question is dereferenced
        /// without a check. Returns false only when the trip or the stop is missing.
        /// </summary>
        public bool SaveTripStopQuestionAnswers(long? tripStopId, Dictionary<long?, object> values)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();
            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == tripStopId);
                if (stop != null)
                {
                    var task = allocated.GetTripStopTask(tripStopId, "TRIPSTOP.QIP");
                    // Clearing before the loop makes this a full overwrite, not a merge as in
                    // SaveTripQuestionAnswers; an empty dictionary leaves the task with no
                    // answers.
                    task.Response.TrxAnswers.Clear();

                    foreach(var item in values)
                    {
                        var quest = stop.DistTripStop.DistTripStopQips.SelectMany(x => x.TrxQuests).FirstOrDefault(y => y.TrxQuestId == item.Key);

                        TrxAnswer answer = new TrxAnswer()
                        {
                            TrxQuestId = item.Key.GetValueOrDefault(),
                            TrxCfgQuestKey = quest.TrxCfgQuestKey,
                            LongDescr = quest.LongDescr,
                            AnswerType = quest.AnswerType
                        };

                        switch (quest.AnswerType)
                        {
                            case "BOOLEAN":
                                // Boolean values are unboxed directly and must be non-null bools;
                                // the label is then translated in the current culture.
                                answer.BoolVal = (bool)item.Value;
                                answer.Value = !(bool)item.Value ? _translationService.GetTranslationForKey("generic.info.no.label",Settings.CurrentCulture) : _translationService.GetTranslationForKey("generic.info.yes.label",Settings.CurrentCulture);
                                break;

                            case "TEMPERATURE":
                            case "NUMBER":
                                answer.NumVal = (double?)item.Value;
                                // A null value stores a null NumVal and a null display text.
                                answer.Value = item.Value?.ToString();
                                break;

                            case "LIST":
                            case "TEXT":
                                answer.CharVal = item.Value?.ToString();
                                answer.Value = item.Value?.ToString();
                                break;
                        }

                        task.Response.TrxAnswers.Add(answer);
                    }

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a new list holding the same answer objects as the QIP task. Adding to or
        /// removing from it does not change the task's own list. A missing trip, stop or task gives
        /// a new empty list.
        /// </summary>
        public IList<TrxAnswer> GetTripStopQuestionAnswers(long? stopId)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();
            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == stopId);
                var task = stop.GetTripStopTask("TRIPSTOP.QIP");
                if(stop != null && task != null)
                {
                    return task.Response.TrxAnswers.ToList();
                }
            }

            return new List<TrxAnswer>();
        }

        /// <summary>
        /// Adds one UnloadSSCC entry per key, with WasUnloaded false, to the stop's
        /// TRIPSTOP.UNLOAD_SSCC response, recording units that were not scanned. No existing key is
        /// checked, so calling twice adds the keys twice. An empty key list leaves the trip
        /// unsaved.
        /// </summary>
        public void AddUnscannedSSCCs(long? id, List<string> ssccKeys)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();
            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == id);
                var task = stop.GetTripStopTask("TRIPSTOP.UNLOAD_SSCC");
                // The trip is written back only when there is at least one key to add.
                if(stop != null && task != null && ssccKeys.Any())
                {
                    foreach(var item in ssccKeys)
                    {
                        UnloadSSCC unloadItem = new UnloadSSCC()
                        {
                            SSCCKey = item,
                            WasUnloaded = false
                        };                    

                        task.Response.UnloadSSCCs.Add(unloadItem);
                    }

                    _allocationTripService.SetAllocatedTrip(allocated);
                }
            }
        }

        /// <summary>
        /// Records a scanned child aid bag, with UTC time, on the stop's TRIPSTOP.CHILDAIDBAG
        /// response. When the barcode equals a ScannedKey among the stop's registered bags, that
        /// bag's CustRetReqId is linked; otherwise the link stays null. The same barcode can be
        /// added more than once. Returns false when the trip, stop or task is missing.
        /// </summary>
        public bool ScanChildAidBag(long? id, string barcode)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                TripStop stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == id);
                var task = stop.GetTripStopTask("TRIPSTOP.CHILDAIDBAG");
                if(stop != null && task != null)
                {
                    // CustRetReqs and its ChiledAidBags list are dereferenced directly and must be
                    // present on the stop.
                    var registeredBags = stop.DistTripStop.CustRetReqs.ChiledAidBags;
                    long? custRetReqId = registeredBags.FirstOrDefault(x => x.ScannedKey == barcode)?.CustRetReqId;

                    ScannedItem item = new ScannedItem()
                    {
                        Barcode = barcode,
                        RegisterDate = DateTime.UtcNow,
                        CustRetReqId = custRetReqId
                    };

                    task.Response.ChildAidBags.Add(item);

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Removes only the first entry with the barcode. Returns false when the trip, stop, task
        /// or barcode is missing, and writes the trip back only when something was removed.
        /// </summary>
        public bool RemoveChildAidBag(long? id, string barcode)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                TripStop stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == id);
                var task = stop.GetTripStopTask("TRIPSTOP.CHILDAIDBAG");
                if(stop != null && task != null)
                {
                    var item = task.Response.ChildAidBags.FirstOrDefault(x=>x.Barcode == barcode);

                    if(item != null)
                    {
                        task.Response.ChildAidBags.Remove(item);

                        _allocationTripService.SetAllocatedTrip(allocated);

                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same flow as ScanChildAidBag but on the TRIPSTOP.ONEWAYEMPTY task, with no customer
        /// return request lookup, so the item only holds the barcode and the UTC scan time.
        /// </summary>
        public bool ScanOneWayEmpty(long? id, string barcode)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == id);
                var task = stop.GetTripStopTask("TRIPSTOP.ONEWAYEMPTY");

                if(stop != null && task != null)
                {
                    ScannedItem item = new ScannedItem()
                    {
                        Barcode = barcode,
                        RegisterDate = DateTime.UtcNow
                    };

                    task.Response.OneWayEmpties.Add(item);

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes the first one-way empty with the barcode. The trip is written back only on
        /// removal, and false is returned for anything missing.
        /// </summary>
        public bool RemoveOneWayEmpty(long? id, string barcode)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == id);
                var task = stop.GetTripStopTask("TRIPSTOP.ONEWAYEMPTY");

                if(stop != null && task != null)
                {
                    var item = task.Response.OneWayEmpties.FirstOrDefault(x=>x.Barcode == barcode);

                    if(item != null)
                    {
                        task.Response.OneWayEmpties.Remove(item);

                        _allocationTripService.SetAllocatedTrip(allocated);

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Records an SSCC as unloaded at the stop, with UTC time and whether it was typed in
        /// manually. If any UNLOAD_SSCC entry already has this key, including one added as
        /// unscanned by AddUnscannedSSCCs, nothing changes and false is returned.
        /// </summary>
        public bool ScanSSCC(long? id, string ssccKey, bool manual = false)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == id);
                var task = stop.GetTripStopTask("TRIPSTOP.UNLOAD_SSCC");

                if(stop != null && task != null)
                {
                    // The entry is built before the duplicate check and is used only when the key
                    // is new.
                    UnloadSSCC item = new UnloadSSCC()
                    {
                        SSCCKey = ssccKey,
                        WasUnloaded = true,
                        UnloadDate = DateTime.UtcNow,
                        WasEnteredManually = manual
                    };

                    if (task.Response.UnloadSSCCs.Any(x => x.SSCCKey == ssccKey) == false)
                    {
                        task.Response.UnloadSSCCs.Add(item);

                        //Set the SSCC display state to closed
                        var cursccs = stop.DistTripStop.DistTripStopSSCCTempGrps.SelectMany(x => x.SSCCs);
                        // The SSCC is searched across every group of DistTripStopSSCCTempGrps. One
                        // not listed in any group is still recorded as unloaded; only the display
                        // change is skipped.
                        var updatessc = cursccs.FirstOrDefault(x=>x.SSCCKey == ssccKey);
                        if(updatessc!=null)
                            updatessc.DisplayStateKey = "CLOSED";

                        _allocationTripService.SetAllocatedTrip(allocated);


                        return true;
                    }
                }  
            }
            return false;
        }

        /// <summary>
        /// Counts child aid bags over all stops as scanned entries plus bags pre-registered on the
        /// stop. For example, 2 scanned and 3 registered at one stop and 1 scanned at another give
        /// 6. The two sources are simply added, so a barcode present in both counts twice.
        /// </summary>
        public int GetChildAidBagsCount()
        {
            int count = 0;

            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                foreach (var item in allocated.Trip.TripStops)
                {
                    TrxStopTask task = item.GetTripStopTask("TRIPSTOP.CHILDAIDBAG");

                    if(task != null)
                    {
                        count += task.Response.ChildAidBags.Count;
                    }

                    // Registered bags here come from DistTripStopRegisteredBarcodes, which may be
                    // absent; ScanChildAidBag instead reads CustRetReqs.
                    var registeredBags = item.DistTripStop.DistTripStopRegisteredBarcodes?.ChildAidBags;

                    if (registeredBags != null)
                    {
                        count += registeredBags.Count;
                    }
                }
            }           

            return count;
        }

        /// <summary>
        /// Builds the checkout view. The drop location key is copied from
        /// TRIP.BARCODE_DROP_CHILDAIDBAG, and every bag of every stop, scanned or registered,
        /// becomes one item tagged with the stop's DistBusp. A bag whose barcode has a drop entry
        /// takes that entry's CheckedOut flag and drop date; the rest appear unchecked. Without a
        /// trip, BarcodeItems keeps whatever the constructor gives it.
        /// </summary>
        public CheckOutScannedItemsLocation GetPickedUpChildAidBags()
        {
            CheckOutScannedItemsLocation retVal = new CheckOutScannedItemsLocation();
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                // The drop task and its drop location must exist; both are dereferenced without
                // checks.
                var dropOffTask = allocated.GetTripTask("TRIP.BARCODE_DROP_CHILDAIDBAG");
                // ToList makes a working list, so matched entries can be removed below without
                // removing them from the task's stored list.
                var dropOffLocations = dropOffTask.Response.ChildAidBagsDropLocation.BarcodeItems.ToList();

                //SAve the global locationkey
                retVal.DropLocationKey = dropOffTask.Response.ChildAidBagsDropLocation.DropLocationKey;

                List<CheckOutScannedItem> items = new List<CheckOutScannedItem>();

                // Stops are walked in DistTripStopSeq order, which fixes both the order of the
                // items and which stop gets a barcode's checkout data when it repeats.
                foreach (var item in allocated.Trip.TripStops.OrderBy(x => x.DistTripStop.DistTripStopSeq))
                {
                    var stopBags  = new List<ScannedItem>();
                    TrxStopTask task = item.GetTripStopTask("TRIPSTOP.CHILDAIDBAG");

                    if(task != null && task.Response.ChildAidBags.Any())
                    {
                        stopBags.AddRange(task.Response.ChildAidBags);
                    }

                    var registeredBags = item.DistTripStop.DistTripStopRegisteredBarcodes?.ChildAidBags;

                    if (registeredBags != null && registeredBags.Any())
                    {
                        stopBags.AddRange(registeredBags);
                    }

                    if (stopBags.Any())
                    {
                        foreach(ScannedItem bag in stopBags)
                        {
                            // A matched drop entry is removed from the working list, so it serves
                            // only one bag. Example: barcode B found at stops 1 and 3 with one
                            // drop entry. Stop 1's item shows as checked out, and stop 3's does
                            // not.
                            CheckOutScannedItem oldDrop = dropOffLocations.FirstOrDefault(b=> (b.Barcode == bag.Barcode));
                            if (oldDrop != null)
                            {
                                items.Add(new CheckOutScannedItem()
                                {
                                    Barcode = oldDrop.Barcode,
                                    DistBusp = item.DistTripStop.DistBusp,
                                    CheckedOut = oldDrop.CheckedOut,
                                    DropDate = oldDrop.DropDate
                                });
                                dropOffLocations.Remove(oldDrop);
                                continue;
                            }
                            else
                            {                              

                                // An unmatched bag keeps the default CheckedOut and DropDate of a
                                // new CheckOutScannedItem.
                                items.Add(new CheckOutScannedItem()
                                {
                                    Barcode = bag.Barcode,
                                    DistBusp = item.DistTripStop.DistBusp
                                });
                            }
                        }
                    }
                }
                
                // Drop entries left in the working list, whose barcodes match no stop's bags, are
                // not included in the result.
                retVal.BarcodeItems = items;
            }

            return retVal;
        }

        /// <summary>
        /// Adds a checked-out drop entry, stamped with local DateTime.Now, unless the barcode is
        /// already listed. Returns true whenever the drop task exists, whether or not an entry was
        /// added, and writes the trip back only when one was.
        /// </summary>
        public bool ScanChildAidBagCheckout(string barcode)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var task = allocated.GetTripTask("TRIP.BARCODE_DROP_CHILDAIDBAG");

                if(task != null)
                {
                    if(task.Response.ChildAidBagsDropLocation.BarcodeItems.FirstOrDefault(si=>si.Barcode == barcode) == null)
                    {
                        task.Response.ChildAidBagsDropLocation.BarcodeItems.Add(new CheckOutScannedItem() { Barcode = barcode, CheckedOut  = true, DropDate = DateTime.Now});

                        _allocationTripService.SetAllocatedTrip(allocated);
                    }
                    
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Overwrites the single drop location key shared by all child aid bags of the trip; the
        /// drop location object must exist.
        /// </summary>
        public bool SaveChildAidBagsCheckoutZone(string zoneId)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var task = allocated.GetTripTask("TRIP.BARCODE_DROP_CHILDAIDBAG");

                if (task != null)
                {
                    task.Response.ChildAidBagsDropLocation.DropLocationKey = zoneId;

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same counting as GetChildAidBagsCount for one-way empties: scanned entries from
        /// TRIPSTOP.ONEWAYEMPTY plus registered OneWayEmptys, summed over all stops.
        /// </summary>
        public int GetOneWayEmptiesCount()
        {
            int count = 0;

            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                foreach(var item in allocated.Trip.TripStops)
                {
                    TrxStopTask task = item.GetTripStopTask("TRIPSTOP.ONEWAYEMPTY");

                    if (task != null)
                    {
                        count += task.Response.OneWayEmpties.Count;
                    }
                    
                    var registeredBags = item.DistTripStop.DistTripStopRegisteredBarcodes?.OneWayEmptys;
                    if(registeredBags != null)
                    {
                        count += registeredBags.Count;
                    }
                }
            }

            return count;
        }

        /// <summary>
        /// Mirrors GetPickedUpChildAidBags using the TRIPSTOP.ONEWAYEMPTY scans, the registered
        /// OneWayEmptys and the TRIP.BARCODE_DROP_ONEWAYEMPTY task. Items follow stop order, each
        /// drop entry is matched at most once, and unmatched bags appear unchecked.
        /// </summary>
        public CheckOutScannedItemsLocation GetPickedUpOneWayEmpties()
        {
            CheckOutScannedItemsLocation retVal = new CheckOutScannedItemsLocation();
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var dropOffTask = allocated.GetTripTask("TRIP.BARCODE_DROP_ONEWAYEMPTY");
                // A working list of drop entries, so matching can consume entries without touching
                // the stored task.
                var dropOffLocations = dropOffTask.Response.OneWayEmptiesDropLocation.BarcodeItems.ToList();

                //SAve the global locationkey
                retVal.DropLocationKey = dropOffTask.Response.OneWayEmptiesDropLocation.DropLocationKey;
                                
                
                
                
                List<CheckOutScannedItem> items = new List<CheckOutScannedItem>();

                foreach (var item in allocated.Trip.TripStops.OrderBy(x => x.DistTripStop.DistTripStopSeq))
                {
                    var stopBags = new List<ScannedItem>();
                    TrxStopTask task = item.GetTripStopTask("TRIPSTOP.ONEWAYEMPTY");

                    if (task != null && task.Response.OneWayEmpties.Any())
                    {
                        stopBags.AddRange(task.Response.OneWayEmpties);
                    }

                    var registeredBags = item.DistTripStop.DistTripStopRegisteredBarcodes?.OneWayEmptys;

                    if (registeredBags != null && registeredBags.Any())
                    {
                        stopBags.AddRange(registeredBags);
                    }

                    if (stopBags.Any())
                    {
                        foreach (ScannedItem bag in stopBags)
                        {
                            // The first bag with a barcode that has a drop entry takes its
                            // CheckedOut flag and date; repeats in later stops do not.
                            CheckOutScannedItem oldDrop = dropOffLocations.FirstOrDefault(b => (b.Barcode == bag.Barcode));
                            if (oldDrop != null)
                            {
                                items.Add(new CheckOutScannedItem()
                                {
                                    Barcode = oldDrop.Barcode,
                                    DistBusp = item.DistTripStop.DistBusp,
                                    CheckedOut = oldDrop.CheckedOut,
                                    DropDate = oldDrop.DropDate
                                });
                                dropOffLocations.Remove(oldDrop);
                                continue;
                            }
                            else
                            {

                                items.Add(new CheckOutScannedItem()
                                {
                                    Barcode = bag.Barcode,
                                    DistBusp = item.DistTripStop.DistBusp
                                });
                            }
                        }
                    } 
                }
                retVal.BarcodeItems = items;
            }

            return retVal;
        }

        /// <summary>
        /// Adds a checked-out drop entry with local DateTime.Now to the one-way empty drop list.
        /// Returns true whenever the drop task exists and writes the trip back only when an entry
        /// was added.
        /// </summary>
        public bool ScanOneWayEmptyCheckout(string barcode)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var task = allocated.GetTripTask("TRIP.BARCODE_DROP_ONEWAYEMPTY");

                if(task != null)
                {
                    if(task.Response.OneWayEmptiesDropLocation.BarcodeItems.FirstOrDefault(si => (si.CheckedOut == false) && (si.Barcode == barcode)) == null)
                    {
                        task.Response.OneWayEmptiesDropLocation.BarcodeItems.Add(new CheckOutScannedItem() { Barcode = barcode, CheckedOut = true, DropDate = DateTime.Now});
                    
                        _allocationTripService.SetAllocatedTrip(allocated);
                    }

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Overwrites the one drop location key shared by all one-way empties of the trip.
        /// </summary>
        public bool SaveOneWayEmptyCheckoutZone(string zoneId)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var task = allocated.GetTripTask("TRIP.BARCODE_DROP_ONEWAYEMPTY");

                if(task != null)
                {
                    task.Response.OneWayEmptiesDropLocation.DropLocationKey = zoneId;

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            } 
            return false;
        }

        /// <summary>
        /// Returns a new list holding the stop's TRIPSTOP.UNLOAD_RA assets; a missing trip, stop or
        /// task gives an empty list.
        /// </summary>
        public IList<ReturnableAsset> GetUnloadedReturnableAssets(long? stopId)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if(allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x=>x.DistTripStop.DistTripStopId == stopId);
                var task = stop.GetTripStopTask("TRIPSTOP.UNLOAD_RA");

                if(task != null && stop != null)
                {
                    return task.Response.UnloadRas.ToList();
                }
            }

            return new List<ReturnableAsset>();
        }

        /// <summary>
        /// Same as GetUnloadedReturnableAssets but reads the PickupRas of TRIPSTOP.PICKUP_RA.
        /// </summary>
        public IList<ReturnableAsset> GetPickedUpReturnableAssets(long? stopId)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if(allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x=>x.DistTripStop.DistTripStopId == stopId);
                var task = stop.GetTripStopTask("TRIPSTOP.PICKUP_RA");

                if(task != null && stop != null)
                {
                    return task.Response.PickupRas.ToList();
                }
            }

            return new List<ReturnableAsset>();
        }

        /// <summary>
        /// Full replace of the stop's unloaded assets: an empty list removes them all. Returns
        /// false when the trip, stop or UNLOAD_RA task is missing.
        /// </summary>
        public bool SaveUnloadedReturnableAssets(long? stopId, List<ReturnableAsset> assets)
        {
            var allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x=>x.DistTripStop.DistTripStopId == stopId);
                var task = stop.GetTripStopTask("TRIPSTOP.UNLOAD_RA");

                if(task != null && stop != null)
                {
                    task.Response.UnloadRas.Clear(); //Clear existing ones. This method is suited for deleted and updated records as well.

                    foreach (var asset in assets)
                    {
                        task.Response.UnloadRas.Add(asset);
                    }

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Full replace of the promo returns on the stop's TRIPSTOP.PICKUP_GOODS task. An empty
        /// list removes them all. Returns false when the trip, stop or task is missing.
        /// </summary>
        public bool SavePromoReturns(long? stopId, List<TrxPromoReturn> promoReturns)
        {
            var allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x=>x.DistTripStop.DistTripStopId == stopId);
                var task = stop.GetTripStopTask("TRIPSTOP.PICKUP_GOODS"); 

                if (task != null && stop != null)
                {
                    // The TrxReturnableGoods holder is created when the response has none, so the
                    // first save on a stop works without one.
                    if (task.Response.TrxReturnableGoods == null)
                        task.Response.TrxReturnableGoods = new TrxReturnableGoods();

                    task.Response.TrxReturnableGoods.PromoReturns.Clear(); //Clear existing ones. This method is suited for deleted and updated records as well.

                    foreach (var promoReturn in promoReturns)
                    {
                        task.Response.TrxReturnableGoods.PromoReturns.Add(promoReturn);
                    }

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;
        }
         
        /// <summary>
        /// Appends a single asset without clearing or checking for an equal one, unlike the list
        /// version that replaces everything.
        /// </summary>
        public bool SaveUnloadedReturnableAsset(long? stopId, ReturnableAsset asset)
        {
            var allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == stopId);
                var task = stop.GetTripStopTask("TRIPSTOP.UNLOAD_RA");

                if (task != null && stop != null)
                {
                    task.Response.UnloadRas.Add(asset);

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Full replace of the stop's picked-up assets on TRIPSTOP.PICKUP_RA, in the same way as
        /// SaveUnloadedReturnableAssets.
        /// </summary>
        public bool SavePickedUpReturnableAssets(long? stopId, List<ReturnableAsset> assets)
        {
            var allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x=>x.DistTripStop.DistTripStopId == stopId);
                var task = stop.GetTripStopTask("TRIPSTOP.PICKUP_RA");

                if(task != null && stop != null)
                {
                    task.Response.PickupRas.Clear(); //Clear existing ones. This method is suited for deleted and updated records as well.

                    foreach (var asset in assets)
                    {
                        task.Response.PickupRas.Add(asset);
                    }

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Appends one picked-up asset without replacing the existing ones.
        /// </summary>
        public bool SavePickedUpReturnableAsset(long? stopId, ReturnableAsset asset)
        {
            var allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x=>x.DistTripStop.DistTripStopId == stopId);
                var task = stop.GetTripStopTask("TRIPSTOP.PICKUP_RA");

                if(task != null && stop != null)
                {
                    task.Response.PickupRas.Add(asset);

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Closes any trip task by key in both its response and display state, without the
        /// timestamps that StartTrip and CloseTrip add.
        /// </summary>
        public bool FinishTripTask(string taskKey)
        {
            var allocated = _allocationTripService.GetAllocatedTrip();

            if(allocated != null)
            {
                var task = allocated.Trip.TrxTripTasks.FirstOrDefault(x => x.TrxCfgTaskKey == taskKey);

                if(task != null)
                {
                    task.Response.StateKey = "CLOSED";
                    task.DisplayStateKey = "CLOSED";

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;                    
                }
            }

            return false;
        }

        /// <summary>
        /// Sets only Response.StateKey to CLOSED on every task of the stop with this task id,
        /// leaving DisplayStateKey as it is. Returns true and writes the trip back whenever the
        /// stop exists, even if no task id matched.
        /// </summary>
        public bool FinishTripStopTask(long? distTripStopId ,int trxStopTaskId)
        {
            var allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == distTripStopId);

                if(stop != null)
                {
                    foreach(var task in stop.TrxStopTasks)
                    {
                        if(task.TrxStopTaskId == trxStopTaskId)
                        {
                            task.Response.StateKey = "CLOSED";
                        }
                    }

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Key-based version: every task on the stop with this key gets a CLOSED response state,
        /// and the display state is not changed. Returns true whenever the stop exists.
        /// </summary>
        public bool FinishTripStopTask(long? distTripStopId, string taskKey)
        {
            var allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == distTripStopId);

                if(stop != null)
                {
                    foreach(var task in stop.TrxStopTasks)
                    {
                        if(task.TrxCfgTaskKey == taskKey)
                        {
                            task.Response.StateKey = "CLOSED";
                        }
                    }

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Puts the given stop object in place of the stored stop with the same DistTripStopId.
        /// When none matches, the trip is written back unchanged. Requires an allocated trip, which
        /// is used without a null check.
        /// </summary>
        public void UpdateAllocatedTripStop(TripStop tripStop)
        {
            var allocated = _allocationTripService.GetAllocatedTrip();
            var stopForUpdate = allocated.Trip.TripStops.FirstOrDefault(d=>d.DistTripStop.DistTripStopId == tripStop.DistTripStop.DistTripStopId);

            if(stopForUpdate != null)
            {
                // Assigning by index, not removing and adding, keeps the stop at its original
                // position in TripStops.
                allocated.Trip.TripStops[allocated.Trip.TripStops.IndexOf(stopForUpdate)] = tripStop;
            }

            _allocationTripService.SetAllocatedTrip(allocated);
        }

        /// <summary>
        /// Closes every stop task except TRIPSTOP.PICKUP_GOODS in both response and display state,
        /// and stamps the UTC departure on TRIPSTOP.DEPART. The stop is marked closed on its
        /// TrxStop, its DistTripStop and the matching DistTrip.DistTripStops entry. Returns false
        /// when the trip or the stop is missing.
        /// </summary>
        public bool CloseTripStop(long? distTripStopId)
        {
            var allocated = _allocationTripService.GetAllocatedTrip();

            if(allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == distTripStopId);

                // The trip also lists stops under DistTrip.DistTripStops. That entry, when found,
                // gets the closed display state too; when absent the rest still proceeds.
                var disTripStop = allocated.Trip.DistTrip.DistTripStops.FirstOrDefault(x => x.DistTripStopId == distTripStopId);

                if(stop != null)
                {
                    foreach(var task in stop.TrxStopTasks)
                    {
                        //This is only done at in the frontend, but we need to enusre that the state also is set in midendtier.
                        if(task.TrxCfgTaskKey == "TRIPSTOP.PICKUP_GOODS" == false)
                        {
                            task.Response.StateKey = "CLOSED";
                            task.DisplayStateKey = "CLOSED";

                            if(task.TrxCfgTaskKey == "TRIPSTOP.DEPART")
                            {
                                // The response state is already CLOSED from the lines above; this
                                // branch adds the departure time for the DEPART task.
                                task.Response.StateKey = "CLOSED";
                                task.Response.ActDepartDate = DateTime.UtcNow;
                            }
                        }
                    }

                    // TrxStop and DistTripStop keep separate display states. HasOpenStop reads the
                    // DistTripStop one, so setting it takes this stop out of that check.
                    stop.TrxStop.DisplayStateKey = "CLOSED";
                    stop.DistTripStop.DisplayStateKey = "CLOSED";
                    
                    if(disTripStop != null)
                    {
                        disTripStop.DisplayStateKey = "CLOSED";
                    }

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Closes the stop's TRIPSTOP.SIGNOFF task with a single JPEG signature built from the
        /// base64 image and signer name, stamped with UTC time. Any earlier signatures are replaced
        /// and the count is set to 1.
        /// </summary>
        public bool SignoffStop(long? distTripStopId, string signature, string name)
        {
            var allocated = _allocationTripService.GetAllocatedTrip();

            if(allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x=>x.DistTripStop.DistTripStopId == distTripStopId);

                if(stop != null)
                {
                    var task = stop.GetTripStopTask("TRIPSTOP.SIGNOFF");

                    if(task != null)
                    {
                        task.Response.StateKey = "CLOSED";
                        task.Response.TrxSignatures = new List<TrxSignature> {new TrxSignature{ SignatureBase64 = signature, SignedBy = name, SignDate = DateTime.UtcNow, SignatureComment = string.Empty, SignatureMimeType = "image/jpeg"}};
                        task.Response.NumberOfSignatures = 1;
                        task.DisplayStateKey = "CLOSED";

                        _allocationTripService.SetAllocatedTrip(allocated);

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Sets only the IsRead flag of the trip task; its states are left unchanged.
        /// </summary>
        public bool MarkTripTaskAsRead(string taskKey)
        {
            var allocated = _allocationTripService.GetAllocatedTrip();
            if(allocated != null)
            {
                var task = allocated.Trip.TrxTripTasks.FirstOrDefault(x => x.TrxCfgTaskKey == taskKey);
                if(task != null)
                {
                    task.IsRead = true;

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Sets only IsRead on the stop task found by key. Returns false when the trip, stop or
        /// task is missing.
        /// </summary>
        public bool MarkTripStopTaskAsRead(long? stopId, string taskKey)
        {
            var allocated = _allocationTripService.GetAllocatedTrip();
            if(allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x=>x.DistTripStop.DistTripStopId == stopId);
                if(stop != null)
                {
                    var task = stop.GetTripStopTask(taskKey);
                    if(task != null)
                    {
                        task.IsRead = true;

                        _allocationTripService.SetAllocatedTrip(allocated);

                        return true;
                    }
                }
            } 
            return false;
        }

        /// <summary>
        /// Opens a pause on the stop as a new interrupt with UTC start time and a JPEG signature.
        /// An interrupt counts as open while its EndDate is null, so a stop can have only one open
        /// pause, and a second PauseStop returns false until ResumeStop ends the first.
        /// </summary>
        public bool PauseStop(long? distTripStopId, string signatureImageBase64, string signatureName)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if(allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x=>x.DistTripStop.DistTripStopId == distTripStopId);

                if(stop != null)
                {
                    //Check if there is a open pause
                    var openPause = stop.TrxStop.TrxStopInterrupts.FirstOrDefault(x => x.EndDate == null);
                    if (openPause != null)
                        return false;

                    // The start time and the signature date are taken from two separate UtcNow
                    // reads.
                    TrxStopInterrupt interrupt = new TrxStopInterrupt()
                    {
                        StartDate = DateTime.UtcNow,
                        TrxSignature = new TrxSignature()
                        {
                            SignatureBase64 = signatureImageBase64,
                            SignedBy = signatureName,
                            SignDate = DateTime.UtcNow,
                            SignatureComment = string.Empty,
                            SignatureMimeType = "image/jpeg"
                        }
                    };

                    if(stop.TrxStop.TrxStopInterrupts == null)
                    {
                        stop.TrxStop.TrxStopInterrupts = new List<TrxStopInterrupt>();
                    }

                    stop.TrxStop.TrxStopInterrupts.Add(interrupt);

                    _allocationTripService.SetAllocatedTrip(allocated);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Ends the first open interrupt of the stop by stamping EndDate with UTC time. Returns
        /// false when there is no trip, no such stop or no open interrupt.
        /// </summary>
        public bool ResumeStop(long? distTripStopId)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == distTripStopId);

                if(stop != null)
                {
                    var openInterrupt = stop.TrxStop.TrxStopInterrupts.FirstOrDefault(x=>x.EndDate == null);

                    if(openInterrupt != null)
                    {
                        openInterrupt.EndDate = DateTime.UtcNow;

                        _allocationTripService.SetAllocatedTrip(allocated);

                        return true;
                    }                    
                }
            }

            return false;
        }

        /// <summary>
        /// Decides a stop's state in this order. The trip is not started while its start task is
        /// open. The stop is paused while it has an open interrupt. It is arrived when started but
        /// not departed, and closed once departed. Otherwise it tells whether the stop may be
        /// started, from the other stops' pauses and arrivals.
        /// </summary>
        public TripStopState GetTripStopState(long? distTripStopId)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var startTask = allocated.Trip?.TrxTripTasks?.FirstOrDefault(x=>x.TrxCfgTaskKey == DriverTaskKeys.Trip_StartTrip);

                // A missing start task skips this test, so the stop is judged on its own tasks.
                if(startTask != null && startTask.DisplayStateKey == StateKeys.StateOpen)
                {
                    return TripStopState.TripNotStarted;
                }

                // The stop must exist and have an interrupt list; both are used without null
                // checks.
                var tripStop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == distTripStopId);

                if(tripStop.TrxStop.TrxStopInterrupts.Any(x=>x.EndDate == null))
                {
                    return TripStopState.StopPaused;
                }

                var startStopTask = tripStop.GetTripStopTaskState(DriverTaskKeys.TripStop_StartTripStop);
                var departStopTask = tripStop.GetTripStopTaskState(DriverTaskKeys.TripStop_Depart);

                // Example: start CLOSED and depart OPEN gives StopArrived; depart CLOSED gives
                // StopClosed whatever the start state is.
                if(departStopTask != StateKeys.StateClosed && startStopTask != null && startStopTask == StateKeys.StateClosed)
                {
                    return TripStopState.StopArrived;
                }
                else if(departStopTask == StateKeys.StateClosed)
                {
                    return TripStopState.StopClosed;
                }

                //Now we need to check if the stop can be started!
                int openStops = 0;
                // openStops counts other stops with an open interrupt. arrivedStops counts stops
                // that are started and not departed; a paused stop is counted only as paused. This
                // stop cannot add to arrivedStops, because an arrived stop has already returned
                // above.
                int arrivedStops = 0;
                foreach(var stops in allocated.Trip.TripStops)
                {
                    if(stops.DistTripStop.DistTripStopId != tripStop.DistTripStop.DistTripStopId && stops.TrxStop.TrxStopInterrupts.Any(x => x.EndDate == null))
                    {
                        openStops++;
                        continue;
                    }

                    var startStopTaskOther = stops.GetTripStopTaskState(DriverTaskKeys.TripStop_StartTripStop);
                    var departStopTaskOther = stops.GetTripStopTaskState(DriverTaskKeys.TripStop_Depart);

                    if(departStopTaskOther != StateKeys.StateClosed && startStopTaskOther != null && startStopTaskOther == StateKeys.StateClosed)
                    {
                        //Another stop is openen
                        arrivedStops++;
                    }

                }
                // Example: one other stop paused and none arrived gives StopNotArrived. Two
                // paused, or any stop arrived elsewhere, gives StopInCoiteNoSave.
                if (openStops <= 1 && arrivedStops == 0)
                {
                    return TripStopState.StopNotArrived;
                }

                return TripStopState.StopInCoiteNoSave;
            }

            // Without an allocated trip every stop is reported as not arrived.
            return TripStopState.StopNotArrived;
        }
        /// <summary>
        /// Returns the first stop, other than the given one, that is started, not departed and has
        /// no open interrupt, or null when there is none. A non-null result means another stop is
        /// in progress.
        /// </summary>
        public TripStop CanResumeStop(long? distTripStopId)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                foreach(var item in allocated.Trip.TripStops)
                {
                    var startStopTask = item.GetTripStopTaskState("TRIPSTOP.START_TRIPSTOP");
                    var departStopTask = item.GetTripStopTaskState("TRIPSTOP.DEPART");

                    // Every stop's interrupt list is read here, so each must be non-null.
                    var openPause = item.TrxStop.TrxStopInterrupts.Any(y => y.EndDate == null);

                    // A null depart state excludes a stop here; the depart task must report a
                    // state other than CLOSED for the stop to count.
                    if(departStopTask != null && departStopTask != "CLOSED" && startStopTask != null && startStopTask == "CLOSED" && item.DistTripStop.DistTripStopId != distTripStopId && openPause == false)
                    {
                        return item;//Another stops has an arrived state!
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the task's own TrxNotes list, not a copy. An empty or null key, or a missing
        /// trip, stop or task, gives a new empty list.
        /// </summary>
        public IList<TrxNote> GetTripStopNotes(long? stopId, string driverTaskKey)
        {
            if (string.IsNullOrEmpty(driverTaskKey))
                return new List<TrxNote>();

            var allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x => x.DistTripStop.DistTripStopId == stopId);
                var task = stop.GetTripStopTask(driverTaskKey);

                if(stop != null && task != null)
                {
                    return task.Response.TrxNotes;
                }
            }

            return new List<TrxNote>();
        }
        /// <summary>
        /// Notes of the TRIP.NOTE task, returned as the list held by the fetched trip; an empty
        /// list when the trip or task is missing.
        /// </summary>
        public IList<TrxNote> GetTripNotes()
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var task = allocated.Trip.TrxTripTasks.FirstOrDefault(x => x.TrxCfgTaskKey == "TRIP.NOTE");
              
                if(task != null)
                {
                    return task.Response.TrxNotes;
                }
            }

            return new List<TrxNote>();
        }

        /// <summary>
        /// Replaces the TRIP.NOTE notes with the given list and closes the task in both states, so
        /// saving notes also marks the note task done.
        /// </summary>
        public bool SaveTripNotes(IList<TrxNote> notes)
        {
            DistTripExeAllocate allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var task = allocated.Trip.TrxTripTasks.FirstOrDefault(x => x.TrxCfgTaskKey == "TRIP.NOTE");

                if (task != null)
                {
                    task.Response.TrxNotes = notes;
                    task.Response.StateKey = "CLOSED";
                    task.DisplayStateKey = "CLOSED";

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Chooses the note task by key: QIP_NOTE, INTERNAL_NOTE or CUSTOMER_NOTE. Any other
        /// non-empty key falls back to the TRIPSTOP.QIP_NOTE task chosen before the switch. The
        /// task's notes are then replaced by the given list.
        /// </summary>
        public bool SaveTripStopNotes(long? stopId, string driverTaskKey, IList<TrxNote> notes)
        {
            if (string.IsNullOrEmpty(driverTaskKey))
                return false;

            var allocated = _allocationTripService.GetAllocatedTrip();

            if (allocated != null)
            {
                var stop = allocated.Trip.TripStops.FirstOrDefault(x=>x.DistTripStop.DistTripStopId == stopId);
                // This default pick is what the switch's default branch keeps for unrecognized
                // keys.
                var task = stop.GetTripStopTask("TRIPSTOP.QIP_NOTE");

                switch (driverTaskKey)
                {
                    case "TRIPSTOP.QIP_NOTE":
                        task = stop.GetTripStopTask("TRIPSTOP.QIP_NOTE");
                        break;

                    case "TRIPSTOP.INTERNAL_NOTE":
                        task = stop.GetTripStopTask("TRIPSTOP.INTERNAL_NOTE");
                        break;

                    case "TRIPSTOP.CUSTOMER_NOTE":
                        task = stop.GetTripStopTask("TRIPSTOP.CUSTOMER_NOTE");
                        break;

                    default:
                        break;
                }

                if(stop != null && task != null)
                {
                    task.Response.TrxNotes.Clear();
                    task.Response.TrxNotes = notes;

                    _allocationTripService.SetAllocatedTrip(allocated);

                    return true;
                }
            }

            return false;
        }

        //Delays
        public List<TripStopWithDelays> GetLocalDelays()
        {
            // Returns the cached delay list for the current user, or null when no entry exists.
            // UpdateLocalDelaysFromSync and AddLocalDelay turn null into an empty list.
            if(Barrel.Current.Exists(delaysKey))
            {
                var delays = Barrel.Current.Get<List<TripStopWithDelays>>(delaysKey);
                return delays;
            }

            return null;
        }
        /// <summary>
        /// Empties only the current user's entry; entries under other user keys stay in the barrel.
        /// </summary>
        public void ClearLocalDelays()
        {
            if(Barrel.Current.Exists(delaysKey))
            {
                Barrel.Current.Empty(delaysKey);
            }
        }
        /// <summary>
        /// Overwrites the user's entry: the old one is emptied, then the list is stored again with
        /// a 90-day expiry, so every save restarts the expiry.
        /// </summary>
        public void SetLocalDelays(List<TripStopWithDelays> delays)
        {
            if(delays != null)
            {
                if(Barrel.Current.Exists(delaysKey))
                {
                    Barrel.Current.Empty(delaysKey);
                }

                // Expires 90 days after this save, not after the first one.
                Barrel.Current.Add(delaysKey, delays, TimeSpan.FromDays(90));
            }
            else
            {
                // A null list is not stored. It is reported as an error, and the cached entry
                // stays as it was.
                _errorReportingService.ReportError(new Exception("Cannot cache delays."));
            }
        }
        /// <summary>
        /// Rebuilds the whole delay cache from the allocation's stops. Every delay is marked
        /// confirmed because it came with the allocation, and any pending local delays in the old
        /// entry are replaced.
        /// </summary>
        public void SetLocalDelaysFromAllocation(IList<DistTripStop> distTripStops)
        {   //Caching that the sync list already contains all the delays which the server side accepts.
            List<TripStopWithDelays> stopsWithDelays = new List<TripStopWithDelays>();

            foreach (var stop in distTripStops)
            {
                var stopWithDelays = stop.ToTripStopWithDelays();

                // Delays from the allocation are already held by the server, so they start out
                // confirmed.
                foreach(var delay in stopWithDelays.DelayEvents)
                {
                    delay.IsDelayConfirmed = true;
                }

                if (stopWithDelays != null)
                {
                    stopsWithDelays.Add(stopWithDelays);
                }
            }

            SetLocalDelays(stopsWithDelays);
        }

        /// <summary>
        /// Merges server delays into the cached list in three passes under balanceLock. First it
        /// drops locally deleted delays the server no longer reports. Then it copies server values
        /// onto delays both sides share and marks them confirmed. Last it adds server delays
        /// unknown locally. Stops present only on the server are not added. An exception is
        /// reported, and the cache then keeps its last saved content.
        /// </summary>
        public void UpdateLocalDelaysFromSync(IList<TripStopWithDelays> distTripStops)
        {
            try
            {
                lock (balanceLock)
                {
                    List<TripStopWithDelays> allocatedAndCachedStops = GetLocalDelays();

                    // A missing cache becomes an empty list; later passes then add nothing,
                    // because server delays are added only to stops already cached.
                    if (allocatedAndCachedStops == null)
                    {
                        allocatedAndCachedStops = new List<TripStopWithDelays>();
                    }

                    //Server side accepted delays => delete these if they were deleted changed. (GUID)
                    var acceptedDelays = distTripStops.SelectMany(x => x.DelayEvents).Select(x => x.DelayRefUuid).Distinct();

                    // A stop loses at most one delay per call: deletedDelay ends up holding the
                    // last matching deleting delay. The removal waits until the inner loop ends,
                    // because changing DelayEvents during its own enumeration would invalidate the
                    // enumerator.
                    foreach (var localStop in allocatedAndCachedStops)
                    {
                        DelayEvent deletedDelay = null;
                        foreach (var localDelay in localStop.DelayEvents)
                        {
                            // A deleting delay whose uuid the server still reports is kept, and is
                            // removed by the first sync in which the server no longer lists it.
                            if (localDelay.IsDelayDeleting && !acceptedDelays.Contains(localDelay.DelayRefUuid))
                            {
                                deletedDelay = localDelay;
                            }
                        }
                        //We remove this from the list, as we have already accepted the clients deletion but not notified the server side. (it might be because the grey wave)
                        if (deletedDelay != null)
                        {
                            localStop.DelayEvents.Remove(deletedDelay);
                        }
                    }

                    foreach (var localStop in allocatedAndCachedStops)
                    {
                        foreach (var localDelay in localStop.DelayEvents)
                        {

                            // The matching server stop is looked up once per local delay. Stops
                            // missing from the sync keep their delays unchanged.
                            var updatedStop = distTripStops.FirstOrDefault(x => x.DistTripStopId == localStop.DistTripStopId);

                            if (updatedStop != null)
                            {
                                // Delays are matched on DelayRefUuid, so server-set fields such as
                                // DelayEventId and the minutes are copied onto the local delay
                                // here.
                                DelayEvent changedDelay = updatedStop.DelayEvents.FirstOrDefault(x => x.DelayRefUuid == localDelay.DelayRefUuid);

                                if (changedDelay != null)
                                {
                                    localDelay.DelayLastModifiedAt = changedDelay.DelayLastModifiedAt;
                                    localDelay.IsDelayConfirmed = true;
                                    localDelay.DelayInitiatedForThisStop = changedDelay.DelayInitiatedForThisStop;
                                    localDelay.DelayWasPropagated = changedDelay.DelayWasPropagated;
                                    localDelay.DelayCreatedByUser = changedDelay.DelayCreatedByUser;
                                    localDelay.DelayEventId = changedDelay.DelayEventId;
                                    localDelay.DelayMinutes = changedDelay.DelayMinutes;

                                    // The stop's revised arrival is taken from the server only
                                    // when at least one of its local delays matched.
                                    localStop.RevisedPlannedArrivDate = updatedStop.RevisedPlannedArrivDate;
                                    localStop.RevisedPlannedArrivValidDate = updatedStop.RevisedPlannedArrivValidDate;
                                }
                            }
                        }
                    }

                    //Then we check for remote additions - we can trust the remote data, as we've checked before is there changes in our local existing data first.
                    foreach (var remoteStop in distTripStops)
                    {
                        // A server delay is added only to a stop already in the cache, and only
                        // when no local delay has its uuid. For example, server u1 and u2 with
                        // local u1 adds u2.
                        foreach (var remoteDelay in remoteStop.DelayEvents)
                        {
                            var localStop = allocatedAndCachedStops.FirstOrDefault(x => x.DistTripStopId == remoteStop.DistTripStopId);
                            if (localStop != null)
                            {
                                var existingLocalDelay = localStop.DelayEvents.FirstOrDefault(x => x.DelayRefUuid == remoteDelay.DelayRefUuid);
                                if (existingLocalDelay == null) //previous check would allow changes of delay times, but not if it the same activity
                                {
                                    //change the arrival times to avoid showing a grey wave on a stop without any local changes.
                                    localStop.RevisedPlannedArrivDate = remoteStop.RevisedPlannedArrivDate;
                                    // Adding a server delay also overwrites the stop's revised
                                    // arrival times with the server's values.
                                    localStop.RevisedPlannedArrivValidDate = remoteStop.RevisedPlannedArrivValidDate;

                                    //Its the same as when allocation - so it was synced
                                    remoteDelay.IsDelayConfirmed = true;

                                    //Add the added
                                    localStop.DelayEvents.Add(remoteDelay);
                                }
                            }
                        }
                    }
                    //All deletes, modifak and additions added - We cahce again.
                    SetLocalDelays(allocatedAndCachedStops);
                }
            }
            catch(Exception ex)
            {
                _errorReportingService.ReportError(ex);
            }
        } //Two way sync that merges local + server

        /// <summary>
        /// Adds a delay to its cached stop and moves the revised arrival later by its minutes,
        /// counting from the current revised time when one is set and from the planned time
        /// otherwise. Example: planned 10:00, no revision, 15 minutes gives 10:15; another 5-minute
        /// delay then gives 10:20. The isInitiating flag is stored on the new delay.
        /// </summary>
        public void AddLocalDelay(DelayRequest delay, bool isInitiating = false)
        {
            List<TripStopWithDelays> delays = GetLocalDelays();

            if(delays == null)
            {
                delays = new List<TripStopWithDelays>();
            }

            var stop = delays.FirstOrDefault(d=>d.DistTripStopId == delay.DistTripStopIdWithDelayEvent.DistTripStopId);

            // A stop that is not cached ends the call without saving; with no cache at all the new
            // empty list never contains it.
            if (stop == null)
                return;

            var local = delay.DistTripStopIdWithDelayEvent.DelayEvent.ToDelayEvent();
            local.DelayInitiatedForThisStop = isInitiating;
            stop.DelayEvents.Add(local);

            if(stop.RevisedPlannedArrivDate != null)
            {
                // A null DelayMinutes adds 0 minutes.
                stop.RevisedPlannedArrivDate = stop.RevisedPlannedArrivDate.Value.AddMinutes(delay.DistTripStopIdWithDelayEvent.DelayEvent.DelayMinutes.GetValueOrDefault());
            }
            else
            {
                // PlannedArrivDate must have a value when there is no revised time; Value is read
                // directly.
                stop.RevisedPlannedArrivDate = stop.PlannedArrivDate.Value.AddMinutes(delay.DistTripStopIdWithDelayEvent.DelayEvent.DelayMinutes.GetValueOrDefault());
            }

            SetLocalDelays(delays);
        }
        /// <summary>
        /// Sets new minutes on every cached delay with this uuid and shifts the revised arrival by
        /// the difference. Example: 10 changed to 25 moves it 15 minutes later, and 25 changed to
        /// 10 moves it 15 earlier. The delay becomes unconfirmed until a sync confirms it, and a
        /// stop without a revised time keeps none.
        /// </summary>
        public void UpdateLocalDelay(Guid delayRefUuid, long minutes)
        {
            List<TripStopWithDelays> delays = GetLocalDelays();

            // Requires an existing cache, since the list from GetLocalDelays is enumerated without
            // a null check.
            foreach (var item in delays)
            {
                var delay = item.DelayEvents.FirstOrDefault(x => x.DelayRefUuid == delayRefUuid);

                if (delay != null)
                {
                    var old = delay.DelayMinutes;

                    delay.DelayMinutes = minutes;
                    delay.IsDelayConfirmed = false;

                    if(item.RevisedPlannedArrivDate != null)
                    {
                        item.RevisedPlannedArrivDate = item.RevisedPlannedArrivDate.Value.AddMinutes(minutes - old.GetValueOrDefault());
                    }
                }
            }

            SetLocalDelays(delays);
        }
        /// <summary>
        /// Marks instead of removing: the delay stays cached, flagged as deleting and unconfirmed,
        /// and its minutes are taken off the revised arrival. UpdateLocalDelaysFromSync drops it
        /// once the server no longer reports its uuid.
        /// </summary>
        public void DeleteLocalDelay(Guid delayRefUuid)
        {
            List<TripStopWithDelays> delays = GetLocalDelays();

            foreach (var item in delays)
            {
                var delay = item.DelayEvents.FirstOrDefault(x => x.DelayRefUuid == delayRefUuid);

                if (delay != null)
                {
                    delay.IsDelayDeleting = true;
                    delay.IsDelayConfirmed = false;

                    if(item.RevisedPlannedArrivDate != null)
                    {
                        // Example: a revised 10:20 with a 5-minute delay deleted becomes 10:15; a
                        // null DelayMinutes subtracts nothing.
                        item.RevisedPlannedArrivDate = item.RevisedPlannedArrivDate.Value.AddMinutes(-delay.DelayMinutes.GetValueOrDefault());
                    }
                }
            }

            SetLocalDelays(delays);
        }
    }
}
