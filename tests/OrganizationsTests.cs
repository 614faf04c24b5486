using System;
using System.Linq;
using System.Net;
using Autofac;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis;
using BRARENEX.Workflow.Apis.Models.Organization;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>Organizations, Active Directory and SharePoint, through the program's own container.</summary>
    public class OrganizationsTests : IClassFixture<ConfiguredAgentsFixture>
    {
        public OrganizationsTests()
        {
            DatabaseSchema.EnsureCreated();
        }

        /// <summary>A server holding the Active Directory role, as the servers' rows record it.</summary>
        internal static int DirectoryRole(UnitOfWork uow)
        {
            var server = uow.Repository<Server>().Add(new Server { Name = "dc-" + Guid.NewGuid().ToString("N"), Ip = "127.0.0.14" });
            var role = uow.Repository<ServerRole>().Add(new ServerRole { Name = ServerRoleNames.ActiveDirectory });
            uow.Repository<ServerRoleSetting>().Add(new ServerRoleSetting { ServerId = server.Id, ServerRoleId = role.Id, Settings = "<ActiveDirectoryServerRole />" });
            return role.Id;
        }

        [Fact]
        public void Active_directory_organization_is_made_on_the_directory_and_a_taken_name_refused()
        {
            Assert.NotNull(ApiStartTests.Client);
            using (var lifetime = AutofacWebApiConfig.Container.BeginLifetimeScope())
            using (new UnitOfWorkScope()) // never completed: the rows are not kept
            {
                var uow = new UnitOfWork();
                var roleId = DirectoryRole(uow);
                var host = uow.Repository<User>().FirstOrDefault(x => x.UserName == "host").Id;
                var organizations = lifetime.Resolve<IOrganizationTransaction>();
                var name = "org" + Guid.NewGuid().ToString("N").Substring(0, 8);

                var added = organizations.SaveActiveDirectoryOrganization(new ActiveDirectoryOrganizationDto { SystemName = name, ServerRoleId = roleId }, host);
                var again = organizations.SaveActiveDirectoryOrganization(new ActiveDirectoryOrganizationDto { SystemName = name, ServerRoleId = roleId }, host);
                var listed = organizations.GetActiveDirectoryOrganizations(new OrganizationSearchDto { SearchTerm = name }, host);
                var deleted = organizations.DeleteActiveDirectoryOrganization(added.OrganizationId, host);

                Assert.True(added.Success, added.Message);
                Assert.Equal(host, added.OwnerId);
                Assert.Equal(name, Assert.Single(listed.Organizations).SystemName);
                Assert.Equal(HttpStatusCode.Conflict, again.HttpStatus);
                Assert.Equal("Organization " + name + " already exists", again.Message);
                Assert.True(deleted.Success, deleted.Message);
                Assert.Equal(HttpStatusCode.NotFound, organizations.GetOrganizationDetails(host, added.OrganizationId).HttpStatus);
            }
        }
    }
}
