/*
 * Exposes VLAN create, update, read, list and delete endpoints, plus assigning VLANs to a user and
 * unassigning them, under virtualization/vlans. Each action works out which user it acts for,
 * checks the ViewUserRecord right through Authorise, then calls the injected VLAN transaction. The
 * result is wrapped in a ServerResponse envelope. A failed right check answers NotFound. A
 * non-null Message from the transaction means failure and becomes BadRequest with that message and
 * its errors.
 */
using System;
using System.Net;
using Newtonsoft.Json;
using System.Linq;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Logging;
using BRARENEX.Workflow.Apis.ApiLogic.Shared;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Extensions;
using BRARENEX.Workflow.Apis.Models.Virtualisation;
using System.Net.Http;
using System.Web.Http;
using AutoMapper;
using BRARENEX.Provisioning.Endpoints;
using BRARENEX.Common.Provisioning.Dtos;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.ViewModels.Apis;
using BRARENEX.Workflow.Apis.ViewModels.Virtualisation;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [RoutePrefix("virtualization/vlans")]
    [ValidateRights]
    public class VLANsController : BaseController
    {
        private readonly IUserPermissionsTransaction userPermTransaction;
        private readonly IVLANTransaction vLANTransaction;

        public VLANsController(IVLANTransaction vLANTransaction, IUserPermissionsTransaction userPermTransaction)
        {
            this.userPermTransaction = userPermTransaction;
            this.vLANTransaction = vLANTransaction;
        }

        [Audit(ControllerName.VLANs, ActionName.AddVLAN, "", "input.VLANName")]
        [HttpPost]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage AddVLAN(VLANDto input)
        {
            // A zero UserId means none was sent, so the call acts for ApiUserId; e.g. UserId 0
            // with ApiUserId 7 adds for user 7, while UserId 5 stays 5.
            input.UserId = input.UserId == 0? input.ApiUserId: input.UserId;

            if (!Authorise(input.UserId, SecurityActions.ViewUserRecord))
                return Request.CreateResponse(HttpStatusCode.NotFound);

            // ModelState is examined only after this call, so the transaction has already run when
            // an invalid model turns into BadRequest.
            var result = vLANTransaction.AddVLAN(input, input.UserId);

            // Either an invalid model or a non-null Message yields BadRequest; only a valid model
            // with a null Message reaches OK.
            if (ModelState.IsValid == false || result.Message != null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, ServerResponse.GetResponse(false, result.Message, errors: result.Errors));

            return Request.CreateResponse(HttpStatusCode.OK, ServerResponse.GetResponse(true));
        }

        [Audit(ControllerName.VLANs, ActionName.UpdateVLAN, "input.VLANId", "")]
        [HttpPut]
        [Route("{vLANId:int:min(1)}")]
        [ValidateModel]
        public HttpResponseMessage UpdateVLAN(int vLANId, VLANDto input)
        {
            // Same fallback as AddVLAN; the route id picks the VLAN, and the resolved user is used
            // for the right check and the update.
            input.UserId = input.UserId == 0 ? input.ApiUserId : input.UserId;

            if (!Authorise(input.UserId, SecurityActions.ViewUserRecord))
                return Request.CreateResponse(HttpStatusCode.NotFound);

            var result = vLANTransaction.UpdateVLAN(vLANId, input, input.UserId);

            if (ModelState.IsValid == false || result.Message != null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, ServerResponse.GetResponse(false, result.Message, errors: result.Errors));

            return Request.CreateResponse(HttpStatusCode.OK, ServerResponse.GetResponse(true));
        }

        [Route("{vLANId:int:min(1)}", Name = "GetVLANDetails")]
        [HttpGet]
        public HttpResponseMessage GetVLANDetails(int vLANId)
        {
            var result = vLANTransaction.GetVLAN(vLANId);

            // A missing VLAN answers Conflict with the ModelState error list; this action calls no
            // Authorise.
            if (result.Value == null)
                return Request.CreateResponse(HttpStatusCode.Conflict, ModelState.GetErrorsList());

            return Request.CreateResponse(HttpStatusCode.OK, ServerResponse.GetResponse(true, value: result.Value));
        }

        private bool AreEqual(int a, int b) { return a == b; }
        [HttpGet]
        [Route("")]
        public HttpResponseMessage GetAllVLANs([FromUri]VLANSearchDto searchDto)
        {
            // The resolved id drives only the right check, while the whole search dto, with its
            // original UserId, goes to the transaction.
            var userId = searchDto.UserId == 0? searchDto.ApiUserId: searchDto.UserId;
            if (!Authorise(userId, SecurityActions.ViewUserRecord))
                return Request.CreateResponse(HttpStatusCode.NotFound);

            var result = vLANTransaction.GetAllVLANs(searchDto);

            return Request.CreateResponse(HttpStatusCode.OK, ServerResponse.GetResponse(true, result.Message, result.Value, paging: result.Paging));

        }

        [Audit(ControllerName.VLANs, ActionName.DeleteVLAN, "vLANId", "")]
        [Route("{vLANId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteVLAN(int vLanId)
        {
            // The VLAN is found by running a default search and filtering in memory, so a VLAN
            // absent from that result answers NotFound.
            var vlan = vLANTransaction.GetAllVLANs(new VLANSearchDto()).Value.FirstOrDefault(x=>x.VLANId == vLanId);
            if (vlan == null)
                return Request.CreateResponse(HttpStatusCode.NotFound);
            // Here the API user is preferred and UserId is the fallback; e.g. ApiUserId 0 with
            // UserId 4 checks and removes as user 4.
            var userId = vlan.ApiUserId;
            if (userId == 0)
                userId = vlan.UserId;


            if (!Authorise(userId, SecurityActions.ViewUserRecord))
                return Request.CreateResponse(HttpStatusCode.NotFound);

            var result = vLANTransaction.RemoveVLAN(vLanId, userId);

            if (result.Message != null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, ServerResponse.GetResponse(false, result.Message, errors: result.Errors));

            return Request.CreateResponse(HttpStatusCode.OK, ServerResponse.GetResponse(true));
        }

        [HttpPut]
        [Route("user/{userId:int:min(1)}")]
        public HttpResponseMessage AssignVLANs2User(int userId, VLANSPublicPrivateDto input)
        {
            // The route userId is the one checked, while the DTO's ApiUserId is passed as a
            // separate third argument.
            if (!Authorise(userId, SecurityActions.ViewUserRecord))
                return Request.CreateResponse(HttpStatusCode.NotFound);

            var result = vLANTransaction.AssignVLANs2User(input, userId, input.ApiUserId);

            if (ModelState.IsValid == false || result.Message != null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, ServerResponse.GetResponse(false, result.Message, errors: result.Errors));

            return Request.CreateResponse(HttpStatusCode.OK, ServerResponse.GetResponse(true));
        }

        [Audit(ControllerName.VLANs, ActionName.DeleteVLAN, "vLANId", "")]
        [Route("{vLANId:int:min(1)}/user/{userId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteAssignedVLAN(int vLANId, int userId)
        {
            var conditionalVlan = vLANTransaction.GetAllVLANs(new VLANSearchDto()).Value.FirstOrDefault(x => x.VLANId == vLANId);
            if (conditionalVlan == null)
                return Request.CreateResponse(HttpStatusCode.NotFound);
            var conditionalApiUserId = conditionalVlan.ApiUserId;

            int apiUserId = 0;
            // ownerId re-reads the userId route value, so it starts equal to the userId parameter.
            int ownerId = Convert.ToInt32(Request.GetRouteData().Values["userId"]);
            // A VLAN with no API user makes the route user the API user and clears the owner; e.g.
            // route user 9 gives apiUserId 9 and ownerId 0, otherwise apiUserId 0 and ownerId 9.
            if (conditionalApiUserId == 0)
            {
                apiUserId = ownerId;
                ownerId = 0;
            }

            // Access is refused only when both ids fail the check, so passing for either one is
            // enough.
            if (!Authorise(apiUserId, SecurityActions.ViewUserRecord) && !Authorise(ownerId, SecurityActions.ViewUserRecord))
                return Request.CreateResponse(HttpStatusCode.NotFound);

            // The route user is passed both as userId and as whichever of ownerId or apiUserId
            // kept its value.
            var result = vLANTransaction.DissociateVLANs2User(vLANId, ownerId, userId, apiUserId);
            if (result.Message != null)
                return Request.CreateResponse(HttpStatusCode.BadRequest, ServerResponse.GetResponse(false, result.Message, errors: result.Errors));

            return Request.CreateResponse(HttpStatusCode.OK, ServerResponse.GetResponse(true));
        }
    }
}
