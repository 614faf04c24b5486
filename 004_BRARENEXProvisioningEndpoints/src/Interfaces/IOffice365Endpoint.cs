using System;
using BRARENEX.Common.Provisioning.Dtos;

namespace BRARENEX.Provisioning.Endpoints.Interfaces
{
    /// <summary>
    /// Contract for a connector to Office 365, handed out by the API's IEndpointsTransaction. No caller
    /// uses an operation of it yet, so it holds only what every endpoint has.
    /// </summary>
    public interface IOffice365Endpoint : IDisposable
    {
        void ConnectTo(ServiceDetailDto serviceDetail);
    }
}
