namespace ZARegistry.Dtos;

/// <summary>
/// A contact object at the registry (EPP contact mapping): its id and postal details.
/// </summary>
public class DomainContactDto
{
	public string ContactId { get; set; }

	public string Name { get; set; }

	public string Organization { get; set; }

	public string Street { get; set; }

	public string City { get; set; }

	public string Province { get; set; }

	public string PostalCode { get; set; }

	public string CountryCode { get; set; }

	public string Phone { get; set; }

	public string Fax { get; set; }

	public string Email { get; set; }
}
