namespace BRARENEX.DAL.Exceptions
{
    /// <summary>A change that the managed server refused or could not make; its message says why.</summary>
    public class ProvisioningFailedError : System.Exception
    {
        public ProvisioningFailedError(string message) : base(message)
        {
        }
    }
}
