using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Core.Resource_Config
{
    /// <summary>The checks and values ExchangeResourceMailboxController reads around its transaction.</summary>
    public static class ResourceConfigHelper
    {
        /// <summary>Null when the organization can take a resource mailbox (it is an organization of the panel), else the refusal.</summary>
        public static HttpResponseMessage IsExchangeResourceMailbox(IExgConfTransaction exgConfTransaction, int organizationId)
        {
            try
            {
                exgConfTransaction.GetOrganizationDetails(organizationId);
                return null;
            }
            catch (HttpResponseException e)
            {
                return e.Response;
            }
        }

        public static int GetIDValue(object id) => Convert.ToInt32(id);
    }
}

namespace BRARENEX.Workflow.Core.DBIContext
{
    /// <summary>The values of the record the last write of a transaction stored, by column name.</summary>
    public class RestResult : Dictionary<string, object>
    {
    }
}

namespace BRARENEX.Workflow.Apis.Models.Error
{
    /// <summary>The outcome of the last call of a transaction: its HTTP status and, on failure, the error.</summary>
    public class ApiStatusDto
    {
        public HttpStatusCode StatusCode { get; set; }
        public string ErrorMessage { get; set; }
    }
}

namespace BRARENEX.Workflow.Apis.Models
{
    /// <summary>The answer to a successful add: the id of the record made.</summary>
    public class Success
    {
        public int ID { get; set; }
    }
}
