/*
 * Runs the Windows provisioning endpoints against in-process agent service hosts. AgentsFixture
 * finds a free loopback port and starts Agents.Program on it, on a thread of its own. It exposes
 * the address as a ServiceDetailDto and closes the hosts on another fresh thread when disposed.
 * xUnit creates one fixture for the whole test class and injects it into each test's constructor.
 * Each test connects an endpoint to that agent, creates an object and reads it back through the
 * same endpoint.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.Common.Provisioning.Dtos.DnsServer;
using BRARENEX.Common.Provisioning.Dtos.Exchange;
using BRARENEX.Common.Provisioning.Dtos.Skype;
using BRARENEX.Provisioning.Endpoints.Windows;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>The agents' stand-in, started in this process on a free port of 127.0.0.1.</summary>
    public class AgentsFixture : IDisposable
    {
        /// <summary>
        /// The hosts that Agents.Program.Start returns. Dispose closes them all.
        /// </summary>
        readonly ServiceHost[] _hosts;
        public ServiceDetailDto Agent { get; }

        public AgentsFixture()
        {
            // Binding to port 0 makes the system pick a free port. The listener is stopped right
            // away, so the agents can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            // Started through OnOwnThread, as the existing remark on that method explains.
            _hosts = OnOwnThread(() => Agents.Program.Start(port));
            Agent = new ServiceDetailDto { HostName = "127.0.0.1", Port = port };
        }

        public void Dispose()
        {
            // Closing is moved to a fresh thread for the same reason as starting. Returning _hosts
            // only satisfies the Func<T> signature.
            OnOwnThread(() => { foreach (var host in _hosts) host.Close(); return _hosts; });
        }

        /// <summary>
        /// Opening or closing the stand-in's service hosts leaves a completed System.Transactions
        /// scope on that thread under Mono, which the data layer would then trip over: do it on a
        /// thread of its own.
        /// </summary>
        internal static T OnOwnThread<T>(Func<T> work)
        {
            // The lambda assigns result on the new thread. Join waits for it, so the assigned
            // value is visible when it is returned.
            var result = default(T);
            var thread = new System.Threading.Thread(() => result = work());
            thread.Start();
            thread.Join();
            return result;
        }
    }

    /// <summary>
    /// Shares one AgentsFixture, and so one agent, across all tests in this class.
    /// </summary>
    public class EndpointsTests : IClassFixture<AgentsFixture>
    {
        readonly ServiceDetailDto _agent;

        public EndpointsTests(AgentsFixture agents)
        {
            _agent = agents.Agent;
        }

        [Fact]
        public void ActiveDirectoryUserIsCreatedAndReadBack()
        {
            using (var endpoint = new WinActiveDirectoryEndpoint())
            {
                // ConnectTo must come before any call. Disposing the endpoint at the end of the
                // using block releases the connection.
                endpoint.ConnectTo(_agent);
                var org = new ActiveDirectoryOrganizationPDto { OrganizationName = "Contoso" };
                // The organization is created first, because the user is created within it and
                // read back by its name.
                Assert.True(endpoint.CreateActiveDirectoryOrganization(org).IsSucceed);
                endpoint.CreateActiveDirectoryUser(new ActiveDirectoryUserPDto { OrganizationName = "Contoso", UserName = "jdoe", FirstName = "John", LastName = "Doe", DisplayName = "John Doe", Password = "Secret1!" });

                var properties = endpoint.GetUserProperties(new ActiveDirectoryUserPDto { OrganizationName = "Contoso", UserName = "jdoe" });
                Assert.Equal("John Doe", properties.DisplayName);
                var user = Assert.Single(endpoint.GetOrganizationUsers(org).Users);
                // Listing the organization's users must not return passwords.
                Assert.Null(user.Password);
            }
        }

        [Fact]
        public void ExchangeContactIsCreatedAndReadBack()
        {
            using (var endpoint = new WinExchangeServerEndpoint())
            {
                endpoint.ConnectTo(_agent);
                Assert.True(endpoint.CreateVirtualOrganization(new ExchangeOrganizationPDto { OrganizationName = "Fabrikam" }).IsSucceed);
                endpoint.CreateContact(new ExchangeContactSettingPDto { OrganizationName = "Fabrikam", Alias = "partner", DisplayName = "Partner", ExternalEmailAddress = "partner@example.org" });

                // The contact is looked up by the alias it was created with, passed as Identity.
                var contact = endpoint.GetContactGeneralSettings(new ExchangeContactSettingPDto { OrganizationName = "Fabrikam", Identity = "partner" });
                Assert.Equal("partner@example.org", contact.EmailAddress);
            }
        }

        [Fact]
        public void DnsRecordIsCreatedAndReadBack()
        {
            using (var endpoint = new WinDnsServerEndpoint())
            {
                endpoint.ConnectTo(_agent);
                Assert.True(endpoint.CreateDnsZone(new DnsServerPDto { DomainName = "example.test" }).IsSucceed);
                Assert.True(endpoint.CreateGeneralRecord(new DnsServerPDto { DomainName = "example.test", RecordName = "www", RecordType = "A", RecordData = "127.0.0.1", Ttl = 3600 }).IsSucceed);

                // The test expects the new zone to hold only the A record just created.
                var record = Assert.Single(endpoint.GetDnsZone(new DnsServerPDto { DomainName = "example.test" }).Records);
                Assert.Equal("127.0.0.1", record.RecordData);
            }
        }

        [Fact]
        public void SkypePinPolicyIsCreatedAndReadBack()
        {
            using (var endpoint = new WinSkypeEndpoint())
            {
                endpoint.ConnectTo(_agent);
                // The same empty settings object serves both the add and the read.
                var settings = new SkypeServerSettingsPDto();
                Assert.True(endpoint.AddPinPolicy(settings, new PinPolicyPDto { Name = "Strict", MinPasswordLength = 8 }).IsSucceed);

                var policy = Assert.Single(endpoint.GetAllPinPolicies(settings).Policies);
                Assert.Equal(8, policy.MinPasswordLength);
            }
        }
    }
}
