using System;
using System.Net.NetworkInformation;

namespace BRARENEX.Common.Helpers
{
    /// <summary>Reachability checks of a cluster's machines and virtual addresses: "Success" when the address answers a ping, else why not.</summary>
    public static class WinServices
    {
        /// <summary>Pings the machine; the administrator's credentials are those a Windows remote check signs in with (a plain ping needs none).</summary>
        public static string PingComputer(string address, string adminUserName, string adminPassword)
        {
            return PingComputerVip(address);
        }

        public static string PingComputerVip(string address)
        {
            try
            {
                using (var ping = new Ping())
                {
                    var reply = ping.Send(address, 2000);
                    return reply.Status == IPStatus.Success ? "Success" : reply.Status.ToString();
                }
            }
            catch (Exception ex)
            {
                return ex.GetBaseException().Message;
            }
        }
    }
}
