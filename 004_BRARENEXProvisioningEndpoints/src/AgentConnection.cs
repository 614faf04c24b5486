using System.ServiceModel;
using System.ServiceModel.Channels;
using BRARENEX.Common.Provisioning.Dtos;

namespace BRARENEX.Provisioning.Endpoints
{
    /// <summary>
    /// How an endpoint reaches the agent of its server: BasicHttpBinding (no transport security) to
    /// http://{HostName}:{Port}/{Service}.svc, the port defaulting to DefaultPort.
    /// </summary>
    public static class AgentConnection
    {
        public const int DefaultPort = 8090;

        public static Binding Binding() => new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };

        public static EndpointAddress Address(ServiceDetailDto serviceDetail, string service) =>
            new EndpointAddress("http://" + serviceDetail.HostName + ":" + (serviceDetail.Port > 0 ? serviceDetail.Port : DefaultPort) + "/" + service + ".svc");

        /// <summary>True when there is no client yet or the one there can no longer be used.</summary>
        public static bool NeedsNew(ICommunicationObject client) =>
            client == null || client.State == CommunicationState.Faulted || client.State == CommunicationState.Closed;

        /// <summary>Aborts a faulted client (Close would throw on it) and closes an open one.</summary>
        public static void Release(ICommunicationObject client)
        {
            if (client == null)
                return;
            if (client.State == CommunicationState.Faulted)
                client.Abort();
            else if (client.State != CommunicationState.Closed)
                client.Close();
        }
    }
}
