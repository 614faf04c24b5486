/*
 * Holds a domain name and an integer RenewPeriod, which defaults to 0 and accepts any int value.
 */
namespace ZARegistry.Dtos;

public class DomainRenewDto
{
	private string domainName;

	private int renewPeriod;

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

	public int RenewPeriod
	{
		get
		{
			return renewPeriod;
		}
		set
		{
			renewPeriod = value;
		}
	}
}
