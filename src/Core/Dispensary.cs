/*
 * Holds one dispensary's contact and location details as text.
 */
using System;

namespace Dispensaries.Core
{
	/// <summary>
	/// Every text field starts empty, so two new objects can be compared with Equals.
	/// </summary>
	[Serializable]
	public class Dispensary
	{
		public string Name { get; set; }
		public string Phone { get; set; }
		public string Email { get; set; }
		public string City { get; set; }
		public string Website { get; set; }
		public string Address { get; set; }
		public string Region { get; set; }

		public Dispensary()
		{
			Name = string.Empty;
			Phone = string.Empty;
			Email = string.Empty;
			City = string.Empty;
			Website = string.Empty;
			Address = string.Empty;
			Region = string.Empty;
		}

		/// <summary>
		/// Only Name, City, Region and Address are compared, with case-sensitive ordinal matching.
		/// Two records that differ only in Phone, Email or Website are therefore equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			var dispensary = obj as Dispensary;
			if (dispensary == null)
			{
				return false;
			}

			return dispensary.Name.Equals(Name) &&
					dispensary.City.Equals(City) &&
					dispensary.Region.Equals(Region) &&
					dispensary.Address.Equals(Address);
		}
	}
}
