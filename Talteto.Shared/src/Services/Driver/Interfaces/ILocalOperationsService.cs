/*
 * Declares operations on a driver's current trip: starting and closing the trip and its stops,
 * reading and finishing trip and stop tasks, saving question answers, scanning and removing items
 * at stops and at checkout, and recording returnable assets, promo returns, notes, signatures,
 * pauses and delays. Most write operations report their outcome as a bool result. Stops are
 * addressed by a nullable long id, and tasks by either a string key or an int id through paired
 * overloads.
 */
using Talteto.Models.Driver;
using System;
using System.Collections.Generic;

namespace Talteto.Shared.Services.Driver.Interfaces
{
    public interface ILocalOperationsService
    {
        bool IsTripStarted();

        bool HasOpenStop(long? stopId);

        void SetEndDCState(string key);

        bool HasTripTask(string taskKey);

        bool HasTripStopTask(long? stopId, string taskKey);

        TrxStopTask GetTripStopTask(long? stopId, string taskKey);

        bool MarkTripStopTaskAsRead(long? stopId, string taskKey);

        bool MarkTripTaskAsRead(string taskKey);

        TrxTripTask GetTripTask(string taskKey);

        /// <summary>
        /// Overload of GetTripStopTask that finds the stop task by int id instead of by string key.
        /// </summary>
        TrxStopTask GetTripStopTask(long? stopId, int taskId);

        /// <summary>
        /// Overload of GetTripTask that finds the trip task by int id instead of by string key.
        /// </summary>
        TrxTripTask GetTripTask(int taskId);

        string GetTripTaskState(string taskKey);

        bool StartTrip();

        bool CloseTrip();

        /// <summary>
        /// Unlike StartTrip and CloseTripStop, this returns the started TripStop rather than a
        /// bool.
        /// </summary>
        TripStop StartTripStop(long? id);

        bool CloseTripStop(long? id);

        bool SaveTripQuestionAnswer(string taskKey, long? questionId, object value);

        /// <summary>
        /// Batch form of SaveTripQuestionAnswer, keyed by question id; each value is an untyped
        /// object, so the answer's type is set by caller and implementation.
        /// </summary>
        bool SaveTripQuestionAnswers(string taskKey, Dictionary<long?, object> values);

        bool SaveTripStopQuestionAnswer(long? tripStopId, long? questionId, object value);

        bool SaveTripStopQuestionAnswers(long? tripStopId, Dictionary<long?, object> values);

        IList<TrxAnswer> GetTripStopQuestionAnswers(long? stopId);

        /// <summary>
        /// The manual flag defaults to false when the caller omits it.
        /// </summary>
        bool ScanSSCC(long? id, string ssccKey, bool manual = false);

        bool ScanOneWayEmpty(long? id, string ssccKey);

        bool ScanChildAidBag(long? id, string childAidKey);

        bool RemoveOneWayEmpty(long? id, string ssccKey);

        bool RemoveChildAidBag(long? id, string childAidKey);

        /// <summary>
        /// Checkout scans take only a barcode and no stop id, unlike the stop-level scan methods
        /// above.
        /// </summary>
        bool ScanChildAidBagCheckout(string barcode);

        bool ScanOneWayEmptyCheckout(string barcode);

        int GetChildAidBagsCount();
        int GetOneWayEmptiesCount();

        /// <summary>
        /// Gets a list of child aid bags picked up from dc and not linked to zone
        /// </summary>
        /// <returns></returns>
        CheckOutScannedItemsLocation GetPickedUpChildAidBags();


        /// <summary>
        /// Gets a list of one way empties picked up from dc and not linked to zone
        /// </summary>
        /// <returns></returns>
        CheckOutScannedItemsLocation GetPickedUpOneWayEmpties();


        /// <summary>
        /// Counterpart to GetPickedUpChildAidBags: takes the zone id as a string for the child aid
        /// bags being checked out.
        /// </summary>
        bool SaveChildAidBagsCheckoutZone(string zoneId);

        bool SaveOneWayEmptyCheckoutZone(string zoneId);


        /// <summary>
        /// Returns nothing, so the caller gets no result for the SSCC keys passed in.
        /// </summary>
        void AddUnscannedSSCCs(long? id, List<string> ssccKeys);

        IList<ReturnableAsset> GetUnloadedReturnableAssets(long? stopId);

        bool SaveUnloadedReturnableAssets(long? stopId, List<ReturnableAsset> assets);

        bool SaveUnloadedReturnableAsset(long? stopId, ReturnableAsset asset);

        IList<ReturnableAsset> GetPickedUpReturnableAssets(long? stopId);

        bool SavePickedUpReturnableAssets(long? stopId, List<ReturnableAsset> assets);

        bool SavePickedUpReturnableAsset(long? stopId, ReturnableAsset asset);
	
		bool SavePromoReturns(long? stopId, List<TrxPromoReturn> promoReturns);

        bool FinishTripStopTask(long? distTripStopId, string taskKey);

        /// <summary>
        /// Overload of FinishTripStopTask that names the task by int id instead of by string key.
        /// </summary>
        bool FinishTripStopTask(long? distTripStopId, int trxStopTaskId);

        bool FinishTripTask(string taskKey);

        bool SignoffStop(long? distTripStopId, string signature, string name);

        void UpdateAllocatedTripStop(TripStop tripStop);

        bool SignOffTrip(TrxSignature signature);

        IList<TrxNote> GetTripStopNotes(long? stopId, string driverTaskKey);

        bool SaveTripStopNotes(long? stopId, string driverTaskKey, IList<TrxNote> notes);

        IList<TrxNote> GetTripNotes();

        bool SaveTripNotes(IList<TrxNote> notes);

        /// <summary>
        /// Besides the stop id, pausing takes a base64 signature image and a signer name.
        /// </summary>
        bool PauseStop(long? distTripStopId, string signatureImageBase64, string signatureName);

        bool ResumeStop(long? distTripStopId);

        /// <summary>
        /// Returns a TripStop rather than a bool, unlike ResumeStop.
        /// </summary>
        TripStop CanResumeStop(long? distTripStopId);

        Models.Enums.TripStopState GetTripStopState(long? distTripStopId);

        List<TripStopWithDelays> GetLocalDelays();

        void SetLocalDelays(List<TripStopWithDelays> delays);

        void ClearLocalDelays();

        /// <summary>
        /// Takes DistTripStop records, while UpdateLocalDelaysFromSync takes TripStopWithDelays,
        /// the same type that GetLocalDelays returns.
        /// </summary>
        void SetLocalDelaysFromAllocation(IList<DistTripStop> distTripStops);

        void UpdateLocalDelaysFromSync(IList<TripStopWithDelays> distTripStops);

        /// <summary>
        /// isInitiating defaults to false when omitted.
        /// </summary>
        void AddLocalDelay(DelayRequest delay, bool isInitiating = false);

        /// <summary>
        /// Existing delays are addressed by a Guid reference, unlike stops, which use nullable long
        /// ids.
        /// </summary>
        void UpdateLocalDelay(Guid delayRefUuid, long minutes);

        void DeleteLocalDelay(Guid delayRefUuid);
    }
}
