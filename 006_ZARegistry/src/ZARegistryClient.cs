/*
 * Runs each public operation as one short EPP session. Run opens the session through Login, hands
 * it to the operation's lambda, and always sends logout and disconnects afterwards. Operations
 * build command bodies with Command and the namespace constants, and Execute frames each one with
 * a fresh transaction id and keeps only replies with a success code. Most updates first read the
 * domain through Info and send only what differs. Init must come first, and ErrorMsg and the
 * transaction counter are instance state shared by every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ZARegistry.Dtos;
using ZARegistry.Interfaces;

namespace ZARegistry;

/// <summary>
/// The .za registry client: builds the EPP commands (RFC 5730-5733: domain and contact mappings),
/// sends them through an EppLib session and reads the answers. Each operation logs in, runs its
/// commands and logs out. A failure returns false (or IsSuccess false) with the registry's message
/// in ErrorMsg.
/// </summary>
public class ZARegistryClient : IZARegistryClient
{
	/// <summary>
	/// Every element that is built or read is qualified with one of these namespaces, and Login
	/// announces the two mapping URIs in svcs.
	/// </summary>
	private static readonly XNamespace Epp = "urn:ietf:params:xml:ns:epp-1.0";
	private static readonly XNamespace Dom = "urn:ietf:params:xml:ns:domain-1.0";
	private static readonly XNamespace Con = "urn:ietf:params:xml:ns:contact-1.0";

	/// <summary>The status that a registrar lock sets on a domain.</summary>
	public const string LockStatus = "clientTransferProhibited";

	/// <summary>
	/// Login reads the host, port, user name and password from here, so Init must run before any
	/// operation.
	/// </summary>
	private Settings settings;

	/// <summary>
	/// Incremented for every framed command, logins and logouts included, and never reset, so ids
	/// keep rising over the life of the instance.
	/// </summary>
	private int transactionNumber;

	/// <summary>
	/// Cleared at the start of each Run and set by the step that failed, so after a failed result
	/// it holds that step's message.
	/// </summary>
	public string ErrorMsg { get; set; }

	public void Init(Settings s)
	{
		settings = s;
	}

	/// <summary>
	/// The session is handed out only after the login command returns a success code. Otherwise the
	/// exception message is kept and the session is disconnected here, so Run never receives a
	/// half-open session.
	/// </summary>
	public bool Login(out EppLib.Service service)
	{
		service = null;
		var session = new EppLib.Service(settings.EppDomain, settings.EppPort);
		try
		{
			session.Connect();
			var login = new XElement(Epp + "login",
				new XElement(Epp + "clID", settings.Username),
				new XElement(Epp + "pw", settings.Password),
				new XElement(Epp + "options", new XElement(Epp + "version", "1.0"), new XElement(Epp + "lang", "en")),
				new XElement(Epp + "svcs", new XElement(Epp + "objURI", Dom.NamespaceName), new XElement(Epp + "objURI", Con.NamespaceName)));
			if (Execute(session, login) != null)
			{
				service = session;
				return true;
			}
		}
		catch (Exception e)
		{
			ErrorMsg = e.Message;
		}
		session.Disconnect();
		return false;
	}

	public bool CheckConnectivity()
	{
		// Succeeds exactly when a login does. Run then logs out, so this checks the host, port and
		// credentials without touching any object.
		return Run(s => true);
	}

	public bool CheckDomainAvailability(string domainName)
	{
		return Run(s =>
		{
			var answer = Execute(s, Command("check", Dom, new XElement(Dom + "name", domainName)));
			var name = answer?.Descendants(Dom + "name").FirstOrDefault();
			if (name == null)
			{
				return false;
			}
			// The avail attribute is an XML Schema boolean, so both "1" and "true" mean free. A
			// missing attribute reads as null and counts as taken.
			var available = (string)name.Attribute("avail") is "1" or "true";
			if (!available)
			{
				ErrorMsg = (string)answer.Descendants(Dom + "reason").FirstOrDefault() ?? "Domain is not available";
			}
			return available;
		});
	}

	public bool RegisterDomain(RegisterDomainDto input)
	{
		// LINQ to XML skips null content, so a missing name server list, registrant or contact
		// leaves its element out. The auth password is the first 16 of the 32 hex digits of a new
		// Guid and is not returned.
		return Run(s => Execute(s, Command("create", Dom,
			new XElement(Dom + "name", input.DomainName),
			new XElement(Dom + "period", new XAttribute("unit", "y"), input.RegistrationPeriod),
			input.NameServers == null ? null : new XElement(Dom + "ns", input.NameServers.Select(n => new XElement(Dom + "hostObj", n))),
			input.RegistrantContactId == null ? null : new XElement(Dom + "registrant", input.RegistrantContactId),
			Contacts(input.AdminContactId, input.TechContactId, input.BillContactId),
			new XElement(Dom + "authInfo", new XElement(Dom + "pw", Guid.NewGuid().ToString("N").Substring(0, 16))))) != null);
	}

	public DomainInfoDto GetDomainInfo(string domainName, bool getContactInfo = false, string password = "")
	{
		// Run returns null when the login fails or the work throws. The ?? turns that into an
		// empty DTO whose IsSuccess stays false.
		return Run(s =>
		{
			var info = Info(s, domainName, password);
			if (info == null)
			{
				return new DomainInfoDto();
			}
			// Name servers are taken in document order and only the first three reach the DTO.
			// With one server, SNameServer and TNameServer stay null.
			var nameServers = info.Descendants(Dom + "hostObj").Select(n => n.Value).ToList();
			var result = new DomainInfoDto
			{
				IsSuccess = true,
				RegistrationDate = (string)info.Element(Dom + "crDate"),
				ExpirationDate = (string)info.Element(Dom + "exDate"),
				RegistrantContactId = (string)info.Element(Dom + "registrant"),
				AdminContactId = ContactOf(info, "admin"),
				TechContactId = ContactOf(info, "tech"),
				BillContactId = ContactOf(info, "billing"),
				PNameServer = nameServers.ElementAtOrDefault(0),
				SNameServer = nameServers.ElementAtOrDefault(1),
				TNameServer = nameServers.ElementAtOrDefault(2)
			};
			result.RegistrationYear = Year(result.RegistrationDate);
			result.ExpirationYear = Year(result.ExpirationDate);
			if (getContactInfo)
			{
				// Ids are de-duplicated first, so a contact that is both registrant and admin is
				// fetched only once. Contacts whose info command fails are dropped from the list,
				// but their message still lands in ErrorMsg.
				result.Contacts = new[] { result.RegistrantContactId, result.AdminContactId, result.TechContactId, result.BillContactId }
					.Where(id => id != null).Distinct().Select(id => ContactInfo(s, id)).Where(c => c != null).ToList();
			}
			return result;
		}) ?? new DomainInfoDto();
	}

	public bool UpdateDomainContacts(DomainContactsDto input)
	{
		return Run(s =>
		{
			var info = Info(s, input.DomainName);
			if (info == null)
			{
				return false;
			}
			// A role is changed only when its new id is given and differs from the current one.
			// Example: current admin A and tech T, input admin B and tech T gives wanted = [admin
			// B], and removed becomes the existing admin A element.
			var wanted = new Dictionary<string, string> { ["admin"] = input.AdminContactId, ["tech"] = input.TechContactId, ["billing"] = input.BillContactId }
				.Where(c => c.Value != null && c.Value != ContactOf(info, c.Key)).ToList();
			var removed = info.Elements(Dom + "contact").Where(c => wanted.Any(w => w.Key == (string)c.Attribute("type")));
			// The parts go in add, rem, chg order. Removed elements are copied with new XElement
			// because the originals still belong to the info reply. When nothing differs, the
			// command carries only the name and is still sent.
			return Execute(s, Command("update", Dom, new XElement(Dom + "name", input.DomainName),
				wanted.Count == 0 ? null : new XElement(Dom + "add", wanted.Select(c => new XElement(Dom + "contact", new XAttribute("type", c.Key), c.Value))),
				removed.Any() ? new XElement(Dom + "rem", removed.Select(c => new XElement(c))) : null,
				input.RegistrantContactId == null ? null : new XElement(Dom + "chg", new XElement(Dom + "registrant", input.RegistrantContactId)))) != null;
		});
	}

	public DomainLockDto GetDomainLockStatus(string domainName)
	{
		return Run(s =>
		{
			var info = Info(s, domainName);
			// IsSuccess reports whether the info command worked, not whether the domain is locked.
			return new DomainLockDto { DomainName = domainName, IsSuccess = info != null, IsLocked = info != null && IsLocked(info) };
		}) ?? new DomainLockDto { DomainName = domainName };
	}

	public bool SetDomainLockStatus(DomainLockDto input)
	{
		return Run(s =>
		{
			var info = Info(s, input.DomainName);
			if (info == null)
			{
				return false;
			}
			// When the domain is already in the wanted state, this returns true without sending an
			// update.
			if (IsLocked(info) == input.LockDomain)
			{
				return true;
			}
			var status = new XElement(Dom + "status", new XAttribute("s", LockStatus));
			return Execute(s, Command("update", Dom, new XElement(Dom + "name", input.DomainName),
				new XElement(Dom + (input.LockDomain ? "add" : "rem"), status))) != null;
		});
	}

	public bool RenewDomain(DomainRenewDto input)
	{
		return Run(s =>
		{
			var info = Info(s, input.DomainName);
			// curExpDate is the first ten characters of exDate, which is the date part of the
			// timestamp. A missing exDate throws here, and Run turns that into false.
			return info != null && Execute(s, Command("renew", Dom, new XElement(Dom + "name", input.DomainName),
				new XElement(Dom + "curExpDate", ((string)info.Element(Dom + "exDate")).Substring(0, 10)),
				new XElement(Dom + "period", new XAttribute("unit", "y"), input.RenewPeriod))) != null;
		});
	}

	public bool UpdateDomainNameServers(DomainNameServersDto input)
	{
		return Run(s =>
		{
			var info = Info(s, input.DomainName);
			if (info == null)
			{
				return false;
			}
			var current = info.Descendants(Dom + "hostObj").Select(n => n.Value).ToList();
			var wanted = input.NameServers ?? new List<string>();
			// This is a case-insensitive set difference that also drops duplicates. Example:
			// current ns1, ns2 and wanted NS2, ns3 give added ns3 and removed ns1. A null
			// NameServers list removes every current server.
			var added = wanted.Except(current, StringComparer.OrdinalIgnoreCase).ToList();
			var removed = current.Except(wanted, StringComparer.OrdinalIgnoreCase).ToList();
			return Execute(s, Command("update", Dom, new XElement(Dom + "name", input.DomainName),
				added.Count == 0 ? null : new XElement(Dom + "add", new XElement(Dom + "ns", added.Select(n => new XElement(Dom + "hostObj", n)))),
				removed.Count == 0 ? null : new XElement(Dom + "rem", new XElement(Dom + "ns", removed.Select(n => new XElement(Dom + "hostObj", n)))))) != null;
		});
	}

	public DomainTransferResultDto TransferDomain(RegisterDomainDto input, string authInfo)
	{
		return Run(s =>
		{
			// Built by hand instead of through Command, because the transfer element needs
			// op="request" on the outer EPP element.
			var transfer = new XElement(Epp + "transfer", new XAttribute("op", "request"), new XElement(Dom + "transfer",
				new XElement(Dom + "name", input.DomainName),
				new XElement(Dom + "period", new XAttribute("unit", "y"), input.RegistrationPeriod),
				new XElement(Dom + "authInfo", new XElement(Dom + "pw", authInfo))));
			var answer = Execute(s, transfer);
			return new DomainTransferResultDto
			{
				IsSuccess = answer != null,
				DomainName = input.DomainName,
				TransferStatus = (string)answer?.Descendants(Dom + "trStatus").FirstOrDefault(),
				ExpirationDate = (string)answer?.Descendants(Dom + "exDate").FirstOrDefault()
			};
		}) ?? new DomainTransferResultDto { DomainName = input.DomainName };
	}

	public AuthInfoDto GetAuthInfo(string domainName)
	{
		return Run(s =>
		{
			// Reads the first pw element under the info data. When there is none, AuthInfo is null
			// and IsSuccess is false.
			var password = (string)Info(s, domainName)?.Descendants(Dom + "pw").FirstOrDefault();
			return new AuthInfoDto { IsSuccess = password != null, DomainName = domainName, AuthInfo = password };
		}) ?? new AuthInfoDto { DomainName = domainName };
	}

	public bool CreateContact(DomainContactDto input)
	{
		return Run(s => Execute(s, Command("create", Con, new XElement(Con + "id", input.ContactId),
			PostalInfo(input),
			new XElement(Con + "voice", input.Phone),
			input.Fax == null ? null : new XElement(Con + "fax", input.Fax),
			new XElement(Con + "email", input.Email),
			new XElement(Con + "authInfo", new XElement(Con + "pw", Guid.NewGuid().ToString("N").Substring(0, 16))))) != null);
	}

	public bool UpdateContact(DomainContactDto input)
	{
		// Everything goes inside one chg, so postal info, voice and email are all replaced. A null
		// value is sent as an empty element.
		return Run(s => Execute(s, Command("update", Con, new XElement(Con + "id", input.ContactId),
			new XElement(Con + "chg", PostalInfo(input),
				new XElement(Con + "voice", input.Phone),
				input.Fax == null ? null : new XElement(Con + "fax", input.Fax),
				new XElement(Con + "email", input.Email)))) != null);
	}

	public DomainContactDto GetContactInfo(string contactId)
	{
		// Returns null when the login, the command or the parsing fails.
		return Run(s => ContactInfo(s, contactId));
	}

	public bool DeleteContact(string contactId)
	{
		return Run(s => Execute(s, Command("delete", Con, new XElement(Con + "id", contactId))) != null);
	}

	/// <summary>Logs in, runs the work and logs out; default(T) when the login or the work fails.</summary>
	private T Run<T>(Func<EppLib.Service, T> work)
	{
		// Cleared first, so a message left by an earlier call cannot be read as this call's
		// failure.
		ErrorMsg = null;
		if (!Login(out var service))
		{
			return default;
		}
		try
		{
			return work(service);
		}
		catch (Exception e)
		{
			ErrorMsg = e.Message;
			return default;
		}
		finally
		{
			try
			{
				// Logout is sent through the session directly, not through Execute, so its reply
				// never overwrites ErrorMsg. Any failure in it is ignored so that Disconnect still
				// runs.
				service.Execute(Frame(new XElement(Epp + "logout")));
			}
			catch (Exception)
			{
			}
			service.Disconnect();
		}
	}

	/// <summary>Sends one command; the response element when its result code is a success (1xxx), else null with the message in ErrorMsg.</summary>
	private XElement Execute(EppLib.Service service, XElement command)
	{
		// A missing response or result code is treated as 2400, so an empty or unexpected reply
		// counts as a failure. Codes below 2000 return the whole response element. A reply that is
		// not XML throws from Parse, and Run or Login catches it.
		var answer = XDocument.Parse(service.Execute(Frame(command))).Root?.Element(Epp + "response");
		var result = answer?.Element(Epp + "result");
		var code = (int?)result?.Attribute("code") ?? 2400;
		if (code >= 2000)
		{
			ErrorMsg = code + ": " + ((string)result?.Element(Epp + "msg") ?? "No answer from the registry");
			return null;
		}
		return answer;
	}

	private string Frame(XElement command)
	{
		// The prefix increment means the first frame of a new instance, its login, carries ZA-1
		// and the next frame carries ZA-2.
		return new XDocument(new XDeclaration("1.0", "UTF-8", "no"), new XElement(Epp + "epp",
			new XElement(Epp + "command", command, new XElement(Epp + "clTRID", "ZA-" + ++transactionNumber)))).ToString();
	}

	private static XElement Command(string verb, XNamespace mapping, params object[] content)
	{
		// The verb appears twice. For example, Command("check", Dom, name) gives an EPP check
		// element holding a domain:check element that holds the name.
		return new XElement(Epp + verb, new XElement(mapping + verb, content));
	}

	private XElement Info(EppLib.Service s, string domainName, string password = "")
	{
		// authInfo is added only for a non-empty password. Returns the infData element, or null
		// when the command failed.
		var answer = Execute(s, Command("info", Dom, new XElement(Dom + "name", domainName),
			string.IsNullOrEmpty(password) ? null : new XElement(Dom + "authInfo", new XElement(Dom + "pw", password))));
		return answer?.Descendants(Dom + "infData").FirstOrDefault();
	}

	private DomainContactDto ContactInfo(EppLib.Service s, string contactId)
	{
		var info = Execute(s, Command("info", Con, new XElement(Con + "id", contactId)))?.Descendants(Con + "infData").FirstOrDefault();
		if (info == null)
		{
			return null;
		}
		// Only the first postalInfo and its addr are read. Missing parts leave their DTO fields
		// null instead of failing.
		var postal = info.Element(Con + "postalInfo");
		var address = postal?.Element(Con + "addr");
		return new DomainContactDto
		{
			ContactId = (string)info.Element(Con + "id"),
			Name = (string)postal?.Element(Con + "name"),
			Organization = (string)postal?.Element(Con + "org"),
			Street = (string)address?.Element(Con + "street"),
			City = (string)address?.Element(Con + "city"),
			Province = (string)address?.Element(Con + "sp"),
			PostalCode = (string)address?.Element(Con + "pc"),
			CountryCode = (string)address?.Element(Con + "cc"),
			Phone = (string)info.Element(Con + "voice"),
			Fax = (string)info.Element(Con + "fax"),
			Email = (string)info.Element(Con + "email")
		};
	}

	private static XElement PostalInfo(DomainContactDto input)
	{
		// Sent as the "loc" form. Organisation, province and postal code are left out when null,
		// while name, street, city and country are always sent.
		return new XElement(Con + "postalInfo", new XAttribute("type", "loc"),
			new XElement(Con + "name", input.Name),
			input.Organization == null ? null : new XElement(Con + "org", input.Organization),
			new XElement(Con + "addr",
				new XElement(Con + "street", input.Street),
				new XElement(Con + "city", input.City),
				input.Province == null ? null : new XElement(Con + "sp", input.Province),
				input.PostalCode == null ? null : new XElement(Con + "pc", input.PostalCode),
				new XElement(Con + "cc", input.CountryCode)));
	}

	private static IEnumerable<XElement> Contacts(string admin, string tech, string billing)
	{
		// Pairs each role with its id and drops null ids, so only the contacts that were given are
		// added.
		return new[] { ("admin", admin), ("tech", tech), ("billing", billing) }
			.Where(c => c.Item2 != null).Select(c => new XElement(Dom + "contact", new XAttribute("type", c.Item1), c.Item2));
	}

	private static string ContactOf(XElement info, string type)
	{
		return (string)info.Elements(Dom + "contact").FirstOrDefault(c => (string)c.Attribute("type") == type);
	}

	private static bool IsLocked(XElement info)
	{
		// A domain counts as locked when any of its status elements carries LockStatus. Other
		// statuses are ignored.
		return info.Elements(Dom + "status").Any(s => (string)s.Attribute("s") == LockStatus);
	}

	private static int Year(string date)
	{
		// Takes the first four characters as the year. Null, text shorter than four characters, or
		// non-digits give 0; text starting "abcd" gives 0.
		return date != null && date.Length >= 4 && int.TryParse(date.Substring(0, 4), out var year) ? year : 0;
	}
}
