namespace ZARegistry;

/// <summary>
/// Where the registry's EPP server is and the registrar's login there.
/// </summary>
public class Settings
{
	public string EppDomain { get; set; }

	public int EppPort { get; set; }

	public string Username { get; set; }

	public string Password { get; set; }
}
