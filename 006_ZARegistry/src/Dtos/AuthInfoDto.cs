namespace ZARegistry.Dtos;

/// <summary>
/// The transfer secret (EPP code) of a domain.
/// </summary>
public class AuthInfoDto
{
	public bool IsSuccess { get; set; }

	public string DomainName { get; set; }

	public string AuthInfo { get; set; }
}
