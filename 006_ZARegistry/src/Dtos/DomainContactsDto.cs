/*
 * Holds a domain name and four contact identifiers (registrant, admin, tech, bill). Each property
 * reads and writes its own private field directly with no checks, so unset values stay null and
 * any string, including an empty one, is accepted.
 */
namespace ZARegistry.Dtos;

public class DomainContactsDto
{
	private string domainName;

	private string registrantContactId;

	private string adminContactId;

	private string techContactId;

	private string billContactId;

	public string DomainName
	{
		get
		{
			return domainName;
		}
		set
		{
			domainName = value;
		}
	}

	public string RegistrantContactId
	{
		get
		{
			return registrantContactId;
		}
		set
		{
			registrantContactId = value;
		}
	}

	public string AdminContactId
	{
		get
		{
			return adminContactId;
		}
		set
		{
			adminContactId = value;
		}
	}

	public string TechContactId
	{
		get
		{
			return techContactId;
		}
		set
		{
			techContactId = value;
		}
	}

	public string BillContactId
	{
		get
		{
			return billContactId;
		}
		set
		{
			billContactId = value;
		}
	}
}
