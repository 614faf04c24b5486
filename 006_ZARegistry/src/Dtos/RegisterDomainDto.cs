/*
 * Gathers a domain name, four contact identifiers, a registration period, an IsCozaAccount flag
 * and a list of name servers. All members are plain get/set pairs over private fields, so nothing
 * is validated or defaulted beyond the language defaults of null, 0 and false.
 */
using System.Collections.Generic;

namespace ZARegistry.Dtos;

public class RegisterDomainDto
{
	private string domainName;

	private string registrantContactId;

	private string adminContactId;

	private string techContactId;

	private string billContactId;

	/// <summary>
	/// Any int is accepted, so zero or negative periods pass through unchanged.
	/// </summary>
	private int registrationPeriod;

	private bool isCozaAccount;

	/// <summary>
	/// Null until set, and the setter stores the caller's list instance rather than a copy.
	/// </summary>
	private IList<string> nameServers;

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

	public int RegistrationPeriod
	{
		get
		{
			return registrationPeriod;
		}
		set
		{
			registrationPeriod = value;
		}
	}

	public bool IsCozaAccount
	{
		get
		{
			return isCozaAccount;
		}
		set
		{
			isCozaAccount = value;
		}
	}

	public IList<string> NameServers
	{
		get
		{
			return nameServers;
		}
		set
		{
			nameServers = value;
		}
	}
}
