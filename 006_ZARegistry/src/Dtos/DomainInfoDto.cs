/*
 * Collects a success flag, registration and expiration details, four contact identifiers, three
 * name server strings and a list of contact objects for one domain. Every property just stores or
 * returns its backing field, so the object makes no checks and keeps no link between related
 * values.
 */
using System.Collections.Generic;

namespace ZARegistry.Dtos;

public class DomainInfoDto
{
	/// <summary>
	/// Defaults to false, so an instance that is never filled in reads as unsuccessful.
	/// </summary>
	private bool isSuccess;

	/// <summary>
	/// Dates are strings and years are separate ints, and nothing derives one from the other, so a
	/// caller must set both to keep them consistent.
	/// </summary>
	private string expirationDate;

	private int expirationYear;

	private string registrationDate;

	private int registrationYear;

	private string registrantContactId;

	private string adminContactId;

	private string techContactId;

	private string billContactId;

	private string pNameServer;

	private string sNameServer;

	private string tNameServer;

	/// <summary>
	/// Not initialised, so Contacts is null until it is assigned and must be checked before
	/// iterating.
	/// </summary>
	private IList<DomainContactDto> contacts;

	public bool IsSuccess
	{
		get
		{
			return isSuccess;
		}
		set
		{
			isSuccess = value;
		}
	}

	public string ExpirationDate
	{
		get
		{
			return expirationDate;
		}
		set
		{
			expirationDate = value;
		}
	}

	public int ExpirationYear
	{
		get
		{
			return expirationYear;
		}
		set
		{
			expirationYear = value;
		}
	}

	public string RegistrationDate
	{
		get
		{
			return registrationDate;
		}
		set
		{
			registrationDate = value;
		}
	}

	public int RegistrationYear
	{
		get
		{
			return registrationYear;
		}
		set
		{
			registrationYear = value;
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

	public string PNameServer
	{
		get
		{
			return pNameServer;
		}
		set
		{
			pNameServer = value;
		}
	}

	public string SNameServer
	{
		get
		{
			return sNameServer;
		}
		set
		{
			sNameServer = value;
		}
	}

	public string TNameServer
	{
		get
		{
			return tNameServer;
		}
		set
		{
			tNameServer = value;
		}
	}

	public IList<DomainContactDto> Contacts
	{
		get
		{
			return contacts;
		}
		set
		{
			contacts = value;
		}
	}
}
