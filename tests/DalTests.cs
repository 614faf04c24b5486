/*
 * Tests the data layer against the configured MySQL database. It checks that
 * DatabaseSchema.EnsureCreated seeds the host administrator and adds columns an entity gained
 * after its table was made. It also checks that UnitOfWorkScope commits only when every scope
 * reaches Complete. The constructor runs EnsureCreated before each test.
 */
using System;
using System.Linq;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using Xunit;

namespace BRARENEX.Tests
{
    public class DalTests
    {
        public DalTests()
        {
            DatabaseSchema.EnsureCreated();
        }

        /// <summary>
        /// The GUID suffix means every query here finds only the rows this test added, whatever
        /// earlier runs left behind.
        /// </summary>
        private static string NewName() => "dal-" + Guid.NewGuid().ToString("N");

        [Fact]
        public void EnsureCreated_makes_the_host_administrator_from_the_settings()
        {
            using (var uow = new UnitOfWork())
            {
                var admin = uow.Repository<User>().Single(u => u.UserName == "host");
                // The seeded row holds the settings value exactly as given and compares equal as
                // plain text.
                Assert.Equal("host-password", admin.Password);
                Assert.True(admin.IsHost);
            }
        }

        [Fact]
        public void EnsureCreated_gives_a_table_made_before_its_entity_gained_members_their_columns()
        {
            using (var connection = new MySqlConnector.MySqlConnection(System.Configuration.ConfigurationManager.ConnectionStrings["BRARENEX"].ConnectionString))
            using (var command = new MySqlConnector.MySqlCommand("ALTER TABLE `Ssl` DROP COLUMN Vips", connection))
            {
                connection.Open();
                // Dropping Vips mimics a table older than its entity. EnsureCreated must add the
                // column back, or the insert below could not store Vips.
                command.ExecuteNonQuery();
            }
            DatabaseSchema.EnsureCreated();
            var vips = NewName();
            using (var uow = new UnitOfWork())
            using (var scope = new UnitOfWorkScope())
            {
                uow.Repository<Ssl>().Add(new Ssl { Name = vips, Vips = vips });
                scope.Complete();
                // The same UnitOfWork reads the value back after Complete.
                Assert.Equal(vips, uow.Repository<Ssl>().Single(x => x.Name == vips).Vips);
            }
        }

        [Fact]
        public void Completed_scope_stores_an_entity_that_GetWithInclude_reads_back_with_its_navigation()
        {
            var provider = NewName();
            using (var uow = new UnitOfWork())
            using (var scope = new UnitOfWorkScope())
            {
                var cResource = uow.Repository<CResource>().Add(new CResource { Provider = provider, FQDN = "tenant.example" });
                // The link uses the Id returned by the first Add, so Add must fill in the key
                // before Complete.
                uow.Repository<CResourceResource>().Add(new CResourceResource { CResourceId = cResource.Id, Divisor = 1 });
                scope.Complete();
            }

            using (var uow = new UnitOfWork())
            using (var scope = new UnitOfWorkScope())
            {
                // GetWithInclude loads the CResource navigation, so a fresh unit of work can
                // filter on Provider and read FQDN.
                var link = uow.Repository<CResourceResource>().GetWithInclude(x => x.CResource).FirstOrDefault(x => x.CResource.Provider == provider);
                Assert.NotNull(link);
                Assert.Equal("tenant.example", link.CResource.FQDN);
                scope.Complete();
            }
        }

        [Fact]
        public void Uncompleted_scope_stores_nothing()
        {
            var provider = NewName();
            using (var uow = new UnitOfWork())
            {
                using (new UnitOfWorkScope())
                {
                    uow.Repository<CResource>().Add(new CResource { Provider = provider });
                    // Inside the open scope the added row is visible. Leaving the scope without
                    // Complete removes it again.
                    Assert.True(uow.Repository<CResource>().Any(x => x.Provider == provider));
                }
                Assert.False(uow.Repository<CResource>().Any(x => x.Provider == provider));
            }
        }

        [Fact]
        public void Uncompleted_inner_scope_rolls_back_the_completed_outer_one()
        {
            var provider = NewName();
            using (var uow = new UnitOfWork())
            {
                using (var outer = new UnitOfWorkScope())
                {
                    uow.Repository<CResource>().Add(new CResource { Provider = provider });
                    // This inner scope ends without Complete, which rolls back the whole
                    // transaction even though the outer scope completes afterwards.
                    using (new UnitOfWorkScope())
                    {
                    }
                    outer.Complete();
                }
                Assert.False(uow.Repository<CResource>().Any(x => x.Provider == provider));
            }
        }
    }
}
