using System;
using System.Collections.Generic;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Utilities.Helpers
{
    /// <summary>Runs a call for each item; a failing item does not stop the others, its message is collected.</summary>
    public static class BulkServiceHelper
    {
        public static int BulkCall<T>(IEnumerable<T> items, Func<T, int> call, out string exceptionMessage)
        {
            var messages = new List<string>();
            var done = 0;
            foreach (var item in items ?? new List<T>())
            {
                try
                {
                    call(item);
                    done++;
                }
                catch (Exception exception)
                {
                    messages.Add(exception.Message);
                }
            }
            exceptionMessage = messages.Count == 0 ? null : string.Join("; ", messages);
            return done;
        }
    }

    /// <summary>The transactions that work started outside a request uses, from the API's container.</summary>
    public static class ServiceUnitOfWork
    {
        public static IDomainRegistrationTransaction DomainRegistrationService => BRARENEX.Common.Helpers.DependencyResolver.Resolve<IDomainRegistrationTransaction>();
    }
}
