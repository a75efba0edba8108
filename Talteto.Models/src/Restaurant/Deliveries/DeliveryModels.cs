/*
 * Gathers the small value types of a delivery summary. These cover the signature, scanned
 * barcodes, QIP questions and notes, pickup and unload lines with header totals, freight groups
 * and trip identifiers. Header types own their line lists, and every collection starts empty so
 * callers can add to it directly. None of these types compute anything, and sums are stored
 * exactly as given.
 */
using System;
using System.Collections.Generic;

namespace Talteto.Models.Restaurant.Deliveries
{
	public class SignatureInfo
	{
		public string SignedBy { get; set; }
		public string SignatureBase64 { get; set; }
		public string SignatureComment { get; set; }
		public DateTime? SignDate { get; set; }
	}

    public class BarcodeInfo
	{
		/// <summary>
		/// A public field rather than a property, and Newtonsoft.Json still serializes public
		/// fields by default.
		/// </summary>
		public string Barcode;
	}

    public class NoteImage
	{
		public string Description { get; set; }
		public string Url { get; set; }
		public string SasUrl { get; set; }
		public string Extension { get; set; }
	}

    /// <summary>
    /// Use to show a selected QIP question
    /// </summary>
    public class QIPInfo
	{
		public long? TrxQuestId { get; set; }
		public string TrxCfgQuestKey { get; set; }
		public string LongDescr { get; set; }
		public string QipConstraintMessage { get; set; }
		public double? NumVal { get; set; }
		public string TrxCfgTaskType { get; set; }
		public IList<Note> QipNotes { get; set; } = new List<Note>();
	}

    /// <summary>
    /// Use to show QIP types in the QIP dropdown menu
    /// </summary>
    public class QIPConfiguration
	{
		public IList<string> AvailableQIPTypes { get; set; } = new List<string>();
	}

    public class PickupRa
	{
		public long? DistRaId { get; set; }
		public string DistRaKey { get; set; }
		public string DistRaLongDescr { get; set; }
		public double? Price { get; set; }
		/// <summary>
		/// The sum is stored, not computed, and nothing here ties Sum to Price times QtyUnload.
		/// </summary>
		public double? Sum { get; set; }
		public double? QtyUnload { get; set; }
		public string UomKey { get; set; }
		public string CurrencyKey { get; set; }
		public string PicturePath { get; set; }
	}

    public class PickupRaHead
	{
		/// <summary>
		/// The header total is held apart from the PickupRas lines and is not recomputed when lines
		/// change. CurrencyKey below is a public field, not a property.
		/// </summary>
		public double? Sum { get; set; }
		public string CurrencyKey;
		public IList<PickupRa> PickupRas { get; set; } = new List<PickupRa>();
	}

    public class UnloadRa
	{
		public long? DistRaId { get; set; }
		public string DistRaKey { get; set; }
		public string DistRaLongDescr { get; set; }
		public double? Price { get; set; }
		public double? Sum { get; set; }
		public double? QtyUnload { get; set; }
		/// <summary>
		/// Unload lines carry both planned and actual quantities, whereas PickupRa has only
		/// QtyUnload.
		/// </summary>
		public double? PlannedQtyUnload { get; set; }
		public string UomKey { get; set; }
		public string CurrencyKey { get; set; }
		public string PicturePath { get; set; }
	}

    public class UnloadRaHead
	{
		public double? Sum { get; set; }
		public string CurrencyKey { get; set; }
		public IList<UnloadRa> UnloadRas { get; set; } = new List<UnloadRa>();
	}

    public class FreightGroup
	{
		/// <summary>
		/// The two SSCC lists are independent, and nothing here keeps them in step or removes
		/// duplicates.
		/// </summary>
		public IList<string> Ssccs { get; set; } = new List<string>();
		public IList<string> PlannedSsccs { get; set; } = new List<string>();
		public string TemperatureZone { get; set; }
	}

    public class Note
    {
		public string NoteComment { get; set; }
		public IList<NoteImage> NoteImageUrls { get; set; } = new List<NoteImage>();
	}

	public class TripInfo
	{
		public string GroupKey { get; set; }
		public int OrderId { get; set; }
		/// <summary>
		/// Non-nullable, so an unset date reads as DateTime.MinValue.
		/// </summary>
		public DateTime DeliveryDate { get; set; }
		public DateTime OrderDate { get; set; }
	}
}
