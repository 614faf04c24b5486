/*
 * Holds the class fixture that opens the agents' service hosts on the port App.config names as
 * AgentPort, plus three tests of the transaction layer below the controllers. The first resolves
 * IEndpointsTransaction from the program's Autofac container and drives the agent at the address
 * of a server row. The second checks TransactionBase's quota rule through the nested QuotaCheck
 * subclass. The third checks which address GetServerRoleDetails picks for a server with remote
 * PowerShell enabled.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.Threading;
using Autofac;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Provisioning.Dtos.ActiveDirectory;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis;
using BRARENEX.Workflow.Apis.Models.ServerRoles;
using BRARENEX.Workflow.Apis.Transactions;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>
    /// The agents' stand-in on the AgentPort of App.config, where EndpointsTransaction looks. It is
    /// opened on a thread of its own: opening its service hosts leaves an ambient System.Transactions
    /// transaction on the opening thread (seen under Mono), which MySqlConnector would enlist in.
    /// </summary>
    public class ConfiguredAgentsFixture : IDisposable
    {
        /// <summary>
        /// The hosts that Agents.Program.Start returned; Dispose closes each of them.
        /// </summary>
        readonly ServiceHost[] _hosts;

        public ConfiguredAgentsFixture()
        {
            // int.Parse throws if AgentPort is missing or not a number, and that fails every test
            // in the classes using this fixture.
            _hosts = AgentsFixture.OnOwnThread(() => Agents.Program.Start(int.Parse(ConfigurationManager.AppSettings["AgentPort"])));
        }

        public void Dispose()
        {
            // Closing runs on a separate thread as well. The lambda returns _hosts only because
            // OnOwnThread takes a function with a result.
            AgentsFixture.OnOwnThread(() => { foreach (var host in _hosts) host.Close(); return _hosts; });
        }
    }

    public class TransactionTests : IClassFixture<ConfiguredAgentsFixture>
    {
        /// <summary>Opens TransactionBase's rules to the test.</summary>
        class QuotaCheck : TransactionBase
        {
            public QuotaCheck() : base(null, nameof(QuotaCheck)) { }

            /// <summary>
            /// Forwards to the base class's five-argument IsQuotaOk with the last argument fixed at
            /// 0.
            /// </summary>
            public bool IsQuotaOk(IUnitOfWork uow, int ownerId, int cResourceId, string existingQuantity) => IsQuotaOk(uow, ownerId, cResourceId, existingQuantity, 0);
        }

        public TransactionTests()
        {
            DatabaseSchema.EnsureCreated();
        }

        [Fact]
        public void Endpoint_built_from_a_server_row_creates_and_reads_at_the_agent()
        {
            Assert.NotNull(ApiStartTests.Client); // the program started as its WebApiConfig does: AutofacWebApiConfig.Container is its container
            using (var lifetime = AutofacWebApiConfig.Container.BeginLifetimeScope())
            using (new UnitOfWorkScope()) // never completed: the server row is not kept
            {
                // The row's Ip is the address passed to GetActiveDirectoryEndpoint below, so the
                // endpoint is built from this row.
                new UnitOfWork().Repository<Server>().Add(new Server { Name = "dc1", Ip = "127.0.0.77" });
                // Resolved from a child lifetime scope, so disposing that scope releases what this
                // resolve created.
                var endpoints = lifetime.Resolve<IEndpointsTransaction>();

                using (var activeDirectory = endpoints.GetActiveDirectoryEndpoint("127.0.0.77"))
                {
                    Assert.True(activeDirectory.CreateActiveDirectoryOrganization(new ActiveDirectoryOrganizationPDto { OrganizationName = "Northwind" }).IsSucceed);
                    // This call's result is not asserted; the property read below shows whether
                    // the user was made.
                    activeDirectory.CreateActiveDirectoryUser(new ActiveDirectoryUserPDto { OrganizationName = "Northwind", UserName = "asmith", FirstName = "Ann", LastName = "Smith", DisplayName = "Ann Smith", Password = "Secret1!" });

                    var properties = activeDirectory.GetUserProperties(new ActiveDirectoryUserPDto { OrganizationName = "Northwind", UserName = "asmith" });
                    Assert.Equal("Ann Smith", properties.DisplayName);
                }
            }
        }

        [Fact]
        public void Quota_holds_up_to_the_smaller_maximum_and_fails_above_it()
        {
            using (new UnitOfWorkScope()) // never completed: the rows are not kept
            {
                var uow = new UnitOfWork();
                // Builds the chain component, resource, cResource, link and quota report for owner
                // 4711. Each row is keyed by the Id of the row before it.
                var component = uow.Repository<ResourceComponent>().Add(new ResourceComponent { Name = "Mailboxes", ResourceProviderType = "quota-test" });
                var resource = uow.Repository<Resource>().Add(new Resource { Name = "Mailbox", ComponentId = component.Id, Divisor = 1, MaxQty = 100 });
                var cResource = uow.Repository<CResource>().Add(new CResource { Provider = "quota-test", FQDN = "acme.example.com" });
                var link = uow.Repository<CResourceResource>().Add(new CResourceResource { CResourceId = cResource.Id, ResourceId = resource.Id, Divisor = 1, QuotaMax = 10 });
                uow.Repository<QuotaReport>().Add(new QuotaReport { AppOwnerId = 4711, CResourceResourceId = link.Id, Quantities = "2", QuotaMax = 15 });

                // 2 products held: the link allows 10 x 2 = 20, the report 15, so 2 + 13 is the most.
                Assert.True(new QuotaCheck().IsQuotaOk(uow, 4711, cResource.Id, "13"));
                // With 14, the total is 2 + 14 = 16, one above the report's 15, so the check fails
                // even though the link's 20 would allow it.
                Assert.False(new QuotaCheck().IsQuotaOk(uow, 4711, cResource.Id, "14"));
            }
        }

        [Fact]
        public void Role_on_a_remote_PowerShell_server_is_reached_at_its_external_address()
        {
            Assert.NotNull(ApiStartTests.Client); // AutoMapper configured as the program does
            using (new UnitOfWorkScope()) // never completed: the rows are not kept
            {
                var uow = new UnitOfWork();
                // A full GUID in the name ties the server's VendorBindingName to this binding
                // only.
                var binding = uow.Repository<Binding>().Add(new Binding { Name = "exchange-" + Guid.NewGuid().ToString("N") });
                // Internal and external addresses differ, so the assertion can tell which one was
                // chosen.
                var server = uow.Repository<Server>().Add(new Server { VendorBindingName = binding.Name, IsRemotePowerShellEnabled = true, InternalIpAddress = "10.0.0.5", ExternalIpAddress = "192.0.2.5" });
                uow.Repository<ServerCredential>().Add(new ServerCredential { ServerId = server.Id, BindingId = binding.Id, IsRemotePowerShellEnabled = true });
                var role = uow.Repository<ServerRole>().Add(new ServerRole { Name = ServerRoleNames.Exchange, BindingId = binding.Id });
                // An empty ExchangeServerRole element is enough for the settings to deserialise to
                // a non-null object.
                uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = server.Id, ServerRoleId = role.Id, Settings = "<ExchangeServerRole />" });

                string targetServerIp = null;
                // QuotaCheck is created directly, not by the container, so the mapper is set by
                // hand. targetServerIp is filled through the ref argument.
                var settings = new QuotaCheck { Mapper = AutoMapper.Mapper.Instance }.GetServerRoleDetails<ExchangeServerRole>(role.Id, ref targetServerIp);

                Assert.NotNull(settings);
                Assert.Equal("192.0.2.5", targetServerIp);
            }
        }
    }
}
