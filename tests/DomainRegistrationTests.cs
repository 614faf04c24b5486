using System.Collections.Generic;
using Registrars;
using Xunit;
using ZARegistry;
using ZARegistry.Dtos;
using ZARegistry.Interfaces;

namespace BRARENEX.Tests
{
    /// <summary>The .za registry client (006) against the registry's stand-in (stubs/Registrars).</summary>
    public class DomainRegistrationTests
    {
        private static IZARegistryClient Client(EppRegistry registry, string password = "secret")
        {
            var client = new ZARegistryClient();
            client.Init(new Settings { EppDomain = "127.0.0.1", EppPort = registry.Port, Username = "registrar", Password = password });
            return client;
        }

        [Fact]
        public void Za_registry_client_registers_and_manages_a_domain()
        {
            var registry = EppRegistry.Start(0);
            try
            {
                var client = Client(registry);
                Assert.True(client.CheckConnectivity(), client.ErrorMsg);
                Assert.True(client.CreateContact(new DomainContactDto { ContactId = "c1", Name = "Ann", Street = "1 Main", City = "Durban", CountryCode = "ZA", Phone = "+27.1", Email = "a@example.co.za" }), client.ErrorMsg);
                Assert.True(client.CheckDomainAvailability("shop.co.za"), client.ErrorMsg);
                Assert.True(client.RegisterDomain(new RegisterDomainDto { DomainName = "shop.co.za", RegistrantContactId = "c1", AdminContactId = "c1", RegistrationPeriod = 1, NameServers = new List<string> { "ns1.example.com" } }), client.ErrorMsg);

                Assert.False(client.CheckDomainAvailability("shop.co.za"));
                Assert.False(client.RegisterDomain(new RegisterDomainDto { DomainName = "shop.co.za", RegistrationPeriod = 1 }));
                Assert.StartsWith("2302", client.ErrorMsg);

                Assert.True(client.UpdateDomainNameServers(new DomainNameServersDto { DomainName = "shop.co.za", NameServers = new List<string> { "ns2.example.com", "ns3.example.com" } }), client.ErrorMsg);
                Assert.True(client.SetDomainLockStatus(new DomainLockDto { DomainName = "shop.co.za", LockDomain = true }), client.ErrorMsg);
                Assert.True(client.GetDomainLockStatus("shop.co.za").IsLocked);
                var before = client.GetDomainInfo("shop.co.za");
                Assert.True(client.RenewDomain(new DomainRenewDto { DomainName = "shop.co.za", RenewPeriod = 2 }), client.ErrorMsg);
                Assert.True(client.UpdateContact(new DomainContactDto { ContactId = "c1", Name = "Ann B", Street = "2 Main", City = "Durban", CountryCode = "ZA", Phone = "+27.1", Email = "b@example.co.za" }), client.ErrorMsg);

                var info = client.GetDomainInfo("shop.co.za", getContactInfo: true);
                Assert.True(info.IsSuccess, client.ErrorMsg);
                Assert.Equal(before.ExpirationYear + 2, info.ExpirationYear);
                Assert.Equal(new[] { "ns2.example.com", "ns3.example.com" }, new[] { info.PNameServer, info.SNameServer });
                Assert.Equal("b@example.co.za", Assert.Single(info.Contacts).Email);
                Assert.Equal(16, client.GetAuthInfo("shop.co.za").AuthInfo.Length);
                Assert.False(client.DeleteContact("c1"));
                Assert.StartsWith("2305", client.ErrorMsg);
            }
            finally
            {
                registry.Stop();
            }
        }

        [Fact]
        public void Za_registry_client_reports_a_refused_login()
        {
            var registry = EppRegistry.Start(0);
            try
            {
                var client = Client(registry, password: "");
                Assert.False(client.CheckDomainAvailability("free.co.za"));
                Assert.Equal("2200: Authentication error", client.ErrorMsg);
            }
            finally
            {
                registry.Stop();
            }
        }
    }
}
