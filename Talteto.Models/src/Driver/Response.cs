/*
 * Response gathers what is recorded for a stop: unloaded SSCCs, returnable assets picked up and
 * unloaded, scanned one-way empties and child aid bags with their drop locations, answers,
 * signatures, notes, returnable goods, a state key and actual arrival, departure and return times.
 * The other classes in the file are its item types, and most collections start empty so items can
 * be added directly.
 */
using System;
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class Response
    {
        /// <summary>
        /// AICE-2190
        /// </summary>
        public string __DBTarget { get; set; }

        public IList<UnloadSSCC> UnloadSSCCs { get; set; } = new List<UnloadSSCC>();

        public IList<ReturnableAsset> PickupRas { get; set; } = new List<ReturnableAsset>();

        public IList<ReturnableAsset> UnloadRas { get; set; } = new List<ReturnableAsset>();

        public IList<ScannedItem> OneWayEmpties { get; set; } = new List<ScannedItem>();

        public IList<ScannedItem> ChildAidBags { get; set; } = new List<ScannedItem>();

        public IList<TrxAnswer> TrxAnswers { get; set; } = new List<TrxAnswer>();

        public IList<TrxAnswer> TrxQuests { get; set; } = new List<TrxAnswer>();

        /// <summary>
        /// Kept separate from TrxSignatures, and nothing here ties this number to that list's
        /// count.
        /// </summary>
        public int? NumberOfSignatures { get; set; }

        public IList<TrxSignature> TrxSignatures { get; set; } = new List<TrxSignature>();

        public IList<TrxNote> TrxNotes { get; set; } = new List<TrxNote>();

        public TrxReturnableGoods TrxReturnableGoods { get; set; } = new TrxReturnableGoods();

        /// <summary>
        /// This and ChildAidBagsDropLocation are public fields rather than properties, so code that
        /// reflects over properties alone skips them; both start as empty locations.
        /// </summary>
        public CheckOutScannedItemsLocation OneWayEmptiesDropLocation = new CheckOutScannedItemsLocation();

        public CheckOutScannedItemsLocation ChildAidBagsDropLocation = new CheckOutScannedItemsLocation();

        /// <summary>
        /// Every new Response starts as "OPEN" until a caller sets a different key.
        /// </summary>
        public string StateKey { get; set; } = "OPEN";

        public DateTime? ActArrivalDate { get; set; }

        public DateTime? ActDepartDate { get; set; }

        public DateTime? ActReturnDate { get; set; }

    }

    public class TrxAnswer
    {
        public long TrxQuestId { get; set; }

        public string TrxCfgQuestKey { get; set; }

        public string LongDescr { get; set; }

        /// <summary>
        /// Typed slots sit beside a generic Value string and AnswerType, and nothing in this class
        /// decides which one is filled; BoolVal is non-nullable and reads false when unset.
        /// </summary>
        public double? NumVal { get; set; }

        public string CharVal { get; set; }

        public string DateVal { get; set; }

        public bool BoolVal { get; set; }

        public string Value { get; set; }

        public string AnswerType { get; set; }
    }

    public class TrxSignature
    {
        public string SignedBy { get; set; }
        public string SignatureBase64 { get; set; }
        public string SignatureMimeType { get; set; }
        public string SignatureComment { get; set; }
        public DateTime SignDate { get; set; }
    }

    public class ReturnableAsset
    {
        public long? DistRaId { get; set; }

        public string DistRaKey { get; set; }

        public string DistRaLongDescr { get; set; }
        
        public int? QtyPickedUp { get; set; }

        public int? QtyUnload { get; set; }
    }

    public class ScannedItem
    {
        public string Barcode { get; set; }

        /// <summary>
        /// Date the barcode was scanned on the device
        /// </summary>
        public DateTime RegisterDate { get; set; }

        public long? CustRetReqId { get; set; }
    }

    public class CheckOutScannedItem : ScannedItem
    {
        public bool CheckedOut { get; set; }

        public DateTime DropDate { get; set; }

        public DistBusp DistBusp { get; set; }
    }

    /// <summary>
    /// Derives from ScannedItem, so a location also carries Barcode, RegisterDate and CustRetReqId
    /// alongside its key and its checked-out items.
    /// </summary>
    public class CheckOutScannedItemsLocation : ScannedItem
    {
        public string DropLocationKey { get; set; }

        public IList<CheckOutScannedItem> BarcodeItems { get; set; } = new List<CheckOutScannedItem>();
    }

    public class UnloadSSCC
    {
        public string SSCCKey { get; set; }

        /// <summary>
        /// Kept next to SSCCKey so the current key and the original key travel together.
        /// </summary>
        public string OriginalSSCCKey { get; set; }

        public bool WasUnloaded { get; set; }

        public bool WasEnteredManually { get; set; }

        public DateTime? UnloadDate { get; set; }
    }

    public class TrxNote
    {
        public string NoteText { get; set; }
        public Guid NoteRefUuid { get; set; }
        /// <summary>
        /// Unlike the lists in Response, Images has no initializer and is null until set.
        /// </summary>
        public IList<string> Images { get; set; }
    }
}
