/*
 * Models one domain contact: name, address, phone, email and account fields, tied to a TLD id,
 * domain name and registration id. A nested class carries the owner's birth details.
 */
namespace BRARENEX.Workflow.Apis.Models.DomainRegistration
{
	public class DomainContactDto : BRARENEX.Workflow.Apis.Models.Shared.StatusDto
	{
		public int TldId
		{
			get;
			set;
		}

		public string Address1
		{
			get;
			set;
		}

		public string Address2
		{
			get;
			set;
		}

		public string City
		{
			get;
			set;
		}

		public string ContactType
		{
			get;
			set;
		}

		public string Country
		{
			get;
			set;
		}

		public string CountryAbbrevation
		{
			get;
			set;
		}

		public string EmailAddress
		{
			get;
			set;
		}

		public string Fax
		{
			get;
			set;
		}

		/// <summary>
		/// FName and LName are separate from Family, Given and FullName, and nothing here keeps
		/// them in step, so each set must be filled on its own.
		/// </summary>
		public string FName
		{
			get;
			set;
		}

		public string LName
		{
			get;
			set;
		}

		public string Organization
		{
			get;
			set;
		}

		public string Phone
		{
			get;
			set;
		}

		public string PhoneExt
		{
			get;
			set;
		}

		/// <summary>
		/// PostalCode and Zip, like StateProvince and State, are unrelated properties with no
		/// shared storage.
		/// </summary>
		public string PostalCode
		{
			get;
			set;
		}

		public string StateProvince
		{
			get;
			set;
		}

		public string DomainName
		{
			get;
			set;
		}

		public int RegistrationId
		{
			get;
			set;
		}

		public string Family
		{
			get;
			set;
		}

		public string Given
		{
			get;
			set;
		}

		public string Lang
		{
			get;
			set;
		}

		public string Mobile
		{
			get;
			set;
		}

		public string SecurityQuestionAnswer
		{
			get;
			set;
		}

		public string VatNumber
		{
			get;
			set;
		}

		public string Zip
		{
			get;
			set;
		}

		public string Handle
		{
			get;
			set;
		}

		public string Password
		{
			get;
			set;
		}

		public string State
		{
			get;
			set;
		}

		public string ContactId
		{
			get;
			set;
		}

		public string FullName
		{
			get;
			set;
		}

		/// <summary>
		/// Telephone and TelephoneExt are separate from Phone and PhoneExt, just as CompanyName is
		/// separate from Organization.
		/// </summary>
		public string Telephone
		{
			get;
			set;
		}

		public string TelephoneExt
		{
			get;
			set;
		}

		public string CompanyName
		{
			get;
			set;
		}

		public string FaxExt
		{
			get;
			set;
		}

		public string Address3
		{
			get;
			set;
		}

		public string CompanyNumber { get; set; }

		/// <summary>The owner's birth details that a Gandi contact carries.</summary>
		public ContactOwnerInfoDto OwnerInfo { get; set; }
	}

	/// <summary>
	/// Unlike the other DTOs, it inherits no status fields. BirthDate is a string, so no date
	/// parsing or format check happens here.
	/// </summary>
	public class ContactOwnerInfoDto
	{
		public string Country { get; set; }
		public string BirthDate { get; set; }
		public string BirthCity { get; set; }
		public string BirthDepartement { get; set; }
		public string BirthCountry { get; set; }
	}
}
