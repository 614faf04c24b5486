using System;
using System.Linq;
using Autofac;
using BRARENEX.Common.Constants;
using BRARENEX.DAL.Core;
using BRARENEX.DAL.Entities;
using BRARENEX.Workflow.Apis;
using BRARENEX.Workflow.Apis.Models.QueuedOperation;
using BRARENEX.Workflow.Apis.Transactions;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using Xunit;

namespace BRARENEX.Tests
{
    /// <summary>Servers and infrastructure: the shared transactions as the API's container joins them.</summary>
    public class ServersAreaTests
    {
        internal static T Resolve<T>()
        {
            ApiCoreTests.SignIn("host", "host-password");
            return AutofacWebApiConfig.Container.BeginLifetimeScope().Resolve<T>();
        }

        internal static (Server, ServerRole, ServerRoleSetting[]) Record(int roleSettings)
        {
            DatabaseSchema.EnsureCreated();
            var name = "srv-" + Guid.NewGuid().ToString("N");
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                var server = uow.Repository<Server>().Add(new Server { Name = name, Ip = "127.0.0.1" });
                var role = uow.Repository<ServerRole>().Add(new ServerRole { Name = name + "-role" });
                var settings = Enumerable.Range(0, roleSettings).Select(i => uow.Repository<ServerRoleSetting>()
                    .Add(new ServerRoleSetting { ServerId = server.Id, ServerRoleId = role.Id, Settings = "<x/>" })).ToArray();
                scope.Complete();
                return (server, role, settings);
            }
        }

        internal static void Forget(Server server, ServerRole role)
        {
            using (var scope = new UnitOfWorkScope())
            {
                var uow = new UnitOfWork();
                foreach (var setting in uow.Repository<ServerRoleSetting>().Where(x => x.ServerId == server.Id).ToList())
                    uow.Repository<ServerRoleSetting>().Delete(setting);
                uow.Repository<ServerRole>().Delete(role);
                uow.Repository<Server>().Delete(server);
                scope.Complete();
            }
        }

        [Fact]
        public void Server_resources_count_the_roles_of_a_server_and_transactions_reach_the_servers_transaction()
        {
            var (server, role, _) = Record(2);
            try
            {
                var report = Resolve<IServerResourcesReportTransaction>();

                Assert.NotNull(((TransactionBase)report)._serversTransaction);
                Assert.Equal(2, report.GetServerResources(server.Id).Roles.Single().Count);
                Assert.Equal(2, report.GetServerResources(server.Id, false).Roles.Count);
                Assert.Equal("404", report.GetServerResources(int.MaxValue).Code);
            }
            finally
            {
                Forget(server, role);
            }
        }

        [Fact]
        public void A_queued_operation_is_found_by_its_hash_and_cancelled_only_before_it_runs()
        {
            DatabaseSchema.EnsureCreated();
            var queue = Resolve<IQueuedOperationTransaction>();
            var added = queue.AddQueuedOperation(new QueuedOperationDto
            {
                ApiUserId = 1, UserId = 1, OperationTypeId = (int)OperationTypes.REVERT_USER,
                Operations = new[] { new OperationDto { OperationsDetail = "revert MFA" } }.ToList()
            });
            try
            {
                Assert.Equal(added.Id, queue.GetQueuedOperationByHashId(added.HashId).QueuedOperationId);
                Assert.Null(queue.GetQueuedOperationByQueueOperationIdAndApi(2, added.Id));
                Assert.True(queue.CheckValidOperationForBreak(added.Id));
                Assert.True(queue.CancelQueuedOperation(added.Id));
                Assert.False(queue.CheckValidOperationForBreak(added.Id));
                Assert.Equal((int)QueuedOperationStatus.Cancelled, queue.GetAllOperationsDetail(added.Id).Single().StatusId);
            }
            finally
            {
                Assert.True(queue.DeleteQueuedOperation(added.Id));
            }
        }
    }
}
