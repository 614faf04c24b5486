namespace ZARegistry.Dtos;

/// <summary>
/// Outcome of a transfer request: the transfer status the registry reports (e.g. pending).
/// </summary>
public class DomainTransferResultDto
{
	public bool IsSuccess { get; set; }

	public string DomainName { get; set; }

	public string TransferStatus { get; set; }

	public string ExpirationDate { get; set; }
}
