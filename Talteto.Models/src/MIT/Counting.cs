/*
 * Defines the JSON shapes for warehouse counting, with Newtonsoft.Json attributes naming each
 * property. Incoming data nests as CountingListResult, then Result, then Data. Data holds
 * warehouse entries and count lines, and each line holds per-warehouse Counting records. The
 * Export types carry a reduced subset of these fields, grouped under a business day and a counting
 * type.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Talteto.Models.MIT
{
    public class WarehouseList
    {
		[JsonProperty("ID")]
		public int ID { get; set; }
		[JsonProperty("Name")]
		public string Name { get; set; }
	}

    public class Counting
	{
		[JsonProperty("WarehouseID")]
		public int WarehouseID { get; set; }
		[JsonProperty("StoragePosition")]
		public int StoragePosition { get; set; }
		/// <summary>
		/// The counts are nullable, so an uncounted quantity stays distinct from zero. Under
		/// Newtonsoft's default settings a null is written as JSON null.
		/// </summary>
		[JsonProperty("UnitCount")]
		public double? UnitCount { get; set; }
		[JsonProperty("SlaveUnitCount")]
		public double? SlaveUnitCount { get; set; }
		[JsonProperty("CaseUnitCount")]
		public double? CaseUnitCount { get; set; }
		[JsonProperty("TotalUnitCount")]
		public int? TotalUnitCount { get; set; }
		[JsonProperty("ExpectedUnitCount")]
		public double? ExpectedUnitCount { get; set; }
		[JsonProperty("IsCounted")]
		public bool IsCounted { get; set; }
	}

    public class CountingList
	{
		[JsonProperty("PosRefID")]
		public int PosRefID { get; set; }
		[JsonProperty("Name")]
		public string Name { get; set; }
		[JsonProperty("MeasureCode")]
		public string MeasureCode { get; set; }
		[JsonProperty("UnitsPerCase")]
		public double UnitsPerCase { get; set; }
		[JsonProperty("SlaveUnitsPerCase")]
		public double SlaveUnitsPerCase { get; set; }
		[JsonProperty("PricePerCase")]
		public double PricePerCase { get; set; }
		[JsonProperty("Counting")]
		public IList<Counting> Counting { get; set; }
	}

    public class Data
	{
		[JsonProperty("IsCompleted")]
		public bool IsCompleted { get; set; }
		[JsonProperty("WarehouseList")]
		public IList<WarehouseList> WarehouseList { get; set; }
		[JsonProperty("CountingList")]
		public IList<CountingList> CountingList { get; set; }
	}

    public class Result
    {
		[JsonProperty("Successful")]
		public bool Successful { get; set; }
		/// <summary>
		/// Typed as object, so any JSON value deserializes without a type error. Newtonsoft stores
		/// primitives as themselves and objects or arrays as JToken instances.
		/// </summary>
		[JsonProperty("ErrorCode")]
		public object ErrorCode { get; set; }
		[JsonProperty("Data")]
		public Data Data { get; set; }
	}

    /// <summary>
    /// This is the outermost wrapper, because the payload sits under a top-level "Result" key.
    /// Deserializing into Result directly would not reach Data.
    /// </summary>
    public class CountingListResult
    {
		[JsonProperty("Result")]
		public Result Result { get; set; }
	}

	/// <summary>
	/// Drops StoragePosition, TotalUnitCount and ExpectedUnitCount from Counting. Only the
	/// warehouse, the three entered counts and the counted flag are serialized.
	/// </summary>
	public class ExportCounting
	{
		[JsonProperty("WarehouseID")]
		public int WarehouseID { get; set; }
		[JsonProperty("UnitCount")]
		public double? UnitCount { get; set; }
		[JsonProperty("SlaveUnitCount")]
		public double? SlaveUnitCount { get; set; }
		[JsonProperty("CaseUnitCount")]
		public double? CaseUnitCount { get; set; }
		[JsonProperty("IsCounted")]
		public bool IsCounted { get; set; }
	}

	public class ExportCountingList
	{
		[JsonProperty("PosRefID")]
		public int PosRefID { get; set; }
		[JsonProperty("Counting")]
		public IList<ExportCounting> Counting { get; set; }
	}

	public class ExportList
	{
		/// <summary>
		/// Kept as a string, so no date parsing or formatting happens here and the value goes out
		/// exactly as set.
		/// </summary>
		[JsonProperty("BusinessDay")]
		public string BusinessDay { get; set; }
		[JsonProperty("CountingType")]
		public string CountingType { get; set; }
		[JsonProperty("CountingList")]
		public IList<ExportCountingList> CountingList { get; set; }
	}
}
