/*
 * Pairs a domain name with a success flag and two independent lock booleans, each with plain
 * accessors.
 */
namespace ZARegistry.Dtos;

public class DomainLockDto
{
	private bool isSuccess;

	private string domainName;

	/// <summary>
	/// Setting this leaves IsLocked unchanged, because the two flags are separate fields.
	/// </summary>
	private bool lockDomain;

	private bool isLocked;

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

	public bool LockDomain
	{
		get
		{
			return lockDomain;
		}
		set
		{
			lockDomain = value;
		}
	}

	public bool IsLocked
	{
		get
		{
			return isLocked;
		}
		set
		{
			isLocked = value;
		}
	}
}
