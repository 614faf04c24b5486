using System;
using BRARENEX.Common.Provisioning.Dtos;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    /// <summary>
    /// Contract for a connector to a mail server, handed out by the API's IEndpointsTransaction. No caller
    /// uses an operation of it yet, so it holds only what every endpoint has.
    /// </summary>
    public interface IMailServerEndpoint : IDisposable
    {
        void ConnectTo(ServiceDetailDto serviceDetail);
    }
}
