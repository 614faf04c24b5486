/*
 * Pairs a domain name with a list of name server strings. The list is null until set, and the
 * setter keeps the caller's reference.
 */
using System.Collections.Generic;

namespace ZARegistry.Dtos;

public class DomainNameServersDto
{
	private string domainName;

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
