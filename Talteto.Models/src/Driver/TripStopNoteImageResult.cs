/*
 * Carries one note image as Base64 text with its extension and description. ObjId and the kind in
 * ObjType tie it to an object.
 */
using System;

namespace Talteto.Models.Driver
{
    public class TripStopNoteImageResult
    {
        #region Properties

        public Guid? NoteRefUuid { get; set; }
        public string Extension { get; set; }
        public string Base64Image { get; set; }
        public string Description { get; set; }
        public int ObjId { get; set; }
        public NoteObjectType ObjType { get; set; }

        #endregion

        /// <summary>
        /// Members count from 0 in declaration order, so DistTrip is 0 and RetReq is 10. _2 and _5
        /// reuse the values at those positions.
        /// </summary>
        public enum NoteObjectType
        {
            DistTrip,
            TrxTrip,
            TrxTripTask,
            DistTripStop,
            TrxStop,
            TrxStopTask,
            LocationEquipment,
            LocationEquipmentModel,
            Promotion,
            PromotionDetail,
            RetReq,
            // Numbered names the callers use.
            _2 = TrxTripTask,
            _5 = TrxStopTask
        }
    }
}
