using System;
using System.Text;
using System.Web.Security;

namespace BRARENEX.Web.Services.Account
{
    /// <summary>Protects a value that a page hands to the browser (the application's machine key).</summary>
    public class HCEncryptHelper
    {
        public static HCEncryptHelper Instance { get; } = new HCEncryptHelper();

        public string Encrypt(string value)
        {
            return Convert.ToBase64String(MachineKey.Protect(Encoding.UTF8.GetBytes(value ?? ""), nameof(HCEncryptHelper)));
        }
    }
}
