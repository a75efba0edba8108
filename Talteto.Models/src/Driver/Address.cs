/*
 * Holds a postal and contact address and builds two comma-separated display strings from it.
 * Country supplies the trailing country name.
 */
using System.Collections.Generic;

namespace Talteto.Models.Driver
{
    public class Address
	{
		public string Name { get; set; }
		public object Name2 { get; set; }
		public string Street { get; set; }
		public object Street2 { get; set; }
		public string ZipCode { get; set; }
		public object PostBox { get; set; }
		public string City { get; set; }
		public Country Country { get; set; }
		public string Telephone { get; set; }
		public string Fax { get; set; }
		public string Email { get; set; }
		public string Gln { get; set; }

		/// <summary>
		/// Joins Street and City with ", " and drops null or empty parts. Street "Main 1" with an
		/// empty City gives "Main 1", and both empty give an empty string.
		/// </summary>
		public string StreetCity
		{
			get
			{
				List<string> list = new List<string>();
				if (!string.IsNullOrEmpty(Street))
				{
					list.Add(Street);
				}

				if (!string.IsNullOrEmpty(City))
				{
					list.Add(City);
				}

				return string.Join(", ", list);
			}
		}

		/// <summary>
		/// Joins Street, ZipCode, City and the country's LongDescr in that order, the same way
		/// StreetCity does. A null Country is skipped rather than dereferenced.
		/// </summary>
		public string FullAddress
		{
			get
			{
				List<string> list = new List<string>();
				if (!string.IsNullOrEmpty(Street))
				{
					list.Add(Street);
				}

				if (!string.IsNullOrEmpty(ZipCode))
				{
					list.Add(ZipCode);
				}

				if (!string.IsNullOrEmpty(City))
				{
					list.Add(City);
				}

				if (Country != null && !string.IsNullOrEmpty(Country.LongDescr))
				{
					list.Add(Country.LongDescr);
				}

				return string.Join(", ", list);
			}
		}
	}
}
