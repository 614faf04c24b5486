/*
 * ASP.NET Web API controller serving REST endpoints under skype/response-groups to add, list, read
 * and delete response groups and to read or update their properties. Each action passes its input
 * to the injected skype group transaction and wraps the result with CreateResponseMessage from
 * BaseController. The class-level ValidateRights filter applies to every action, and the Audit
 * attribute marks the add, delete and property-update actions. Route constraints int:min(1) make
 * ids below 1 fail to match any route, so those actions are not reached.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Skype;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// Response Group related activities
    /// </summary> 
    [RoutePrefix("skype/response-groups")]
    [ValidateRights]
    public class SkypeGroupController: BaseController
    {
        private readonly IUserPermissionsTransaction _userPermissionsTransaction;
        private readonly IOrganizationTransaction _organizationTransaction;
        private readonly ISkypeGroupTransaction _skypeGroupTransaction;
        private readonly ISkypeServerTransaction _skypeServerTransaction;
        private readonly IServersTransaction _serversTransaction;
        private readonly IServerResourcesReportTransaction _serverResourcesReportTransaction;

        /// <summary>
        /// Each parameter is stored by role rather than by position: the first parameter,
        /// serversTransaction, goes to _serversTransaction.
        /// </summary>
        public SkypeGroupController( IServersTransaction serversTransaction
                                    , IServerResourcesReportTransaction serverResourceTransaction
                                    , IUserPermissionsTransaction userPermTransaction
                                    , IOrganizationTransaction orgTransaction
                                    , ISkypeGroupTransaction     skypeGroupTransaction
                                    , ISkypeServerTransaction skypeServerTransaction)
        {
            _serversTransaction = serversTransaction;
            _serverResourcesReportTransaction = serverResourceTransaction;
            _userPermissionsTransaction = userPermTransaction;
            _organizationTransaction = orgTransaction;
            _skypeGroupTransaction = skypeGroupTransaction;
            _skypeServerTransaction = skypeServerTransaction;
        }

        /// <summary>
        /// Add Skype Response Group
        /// </summary>
        [Audit("SkypeGroup", "AddSkypeResponseGroup", "", "")]
        [ValidateModel]
        [Route("")]
        [HttpPost]
        public HttpResponseMessage AddSkypeResponseGroup(SkypeGroupDto input)
        {
            // The body is checked by ValidateModel before this runs, and the transaction result is
            // returned as is.
            return CreateResponseMessage(_skypeGroupTransaction.AddResponseGroup(input));
        
        }
        

        /// <summary>
        /// List skype Response Groups
        /// </summary>
        [ValidateModel]
        [HttpGet]
        [Route("")]
        public HttpResponseMessage ListSkypeGroups([FromUri] SkypeGroupSearchDto searchDetails)
        {
            // When no query-string values bind, searchDetails can be null, so an empty search
            // object is passed and the transaction always gets a non-null argument.
            return CreateResponseMessage(_skypeGroupTransaction.ListSkypeGroups(searchDetails ?? new SkypeGroupSearchDto()));
            
        }

        /// <summary>
        /// Get Skype response group Details
        /// </summary>
        [HttpGet]
        [Route("{skypeResponseGroupId:int:min(1)}",  Name = "GetSkypeGroupDetails")]
        public HttpResponseMessage GetSkypeGroupDetails(int skypeResponseGroupId)
        {
            
            return CreateResponseMessage(_skypeGroupTransaction.GetSkypeGroupDetails(skypeResponseGroupId));
        }

        /// <summary>
        /// Delete Skype response group
        /// </summary>
        [Route("{skypeResponseGroupId:int:min(1)}")]
        [Audit("SkypeGroup", "DeleteSkypeGroup", "", "")]
        [HttpDelete]
        public HttpResponseMessage DeleteSkypeGroup(int skypeResponseGroupId)
        {
            // The delete request carries only the route id, which is wrapped in a
            // SkypeGroupDeleteDto before the call.
            return CreateResponseMessage(_skypeGroupTransaction.DeleteSkypeGroup(new SkypeGroupDeleteDto { SkypeGroupId = skypeResponseGroupId }));


        }

        [HttpPut]
        [Audit("SkypeGroup", "UpdateSkypeGroupProperties", "", "")]
        [Route("{skypeResponseGroupId:int:min(1)}/properties", Name = "UpdateSkypeGroupProperties")]
        public HttpResponseMessage UpdateSkypeGroupProperties(int skypeResponseGroupId, SkypeGroupDto skypeGroupDto)
        {
            // The route id overwrites any SkypeGroupId in the body, so the URL decides which group
            // changes: a PUT to 7/properties with a body id of 3 updates group 7.
            skypeGroupDto.SkypeGroupId = skypeResponseGroupId;
            return CreateResponseMessage(_skypeGroupTransaction.UpdateResponseGroupProperties(skypeGroupDto));


        }

        /// <summary>
        /// This shares its route template with the PUT above, and Web API picks between the two by
        /// HTTP verb.
        /// </summary>
        [Route("{skypeResponseGroupId:int:min(1)}/properties", Name = "GetSkypeGroupProperties")]
        [HttpGet]
        public HttpResponseMessage GetSkypeGroupProperties(int skypeResponseGroupId)
        {
            

            return CreateResponseMessage(_skypeGroupTransaction.GetResponseGroupProperties(skypeResponseGroupId));


        }

    
    }
}
