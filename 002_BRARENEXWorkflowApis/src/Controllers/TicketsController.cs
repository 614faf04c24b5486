/*
 * Exposes the ticket REST endpoints under the tickets prefix and category endpoints under
 * panel-conf, and forwards each request to the ticket transaction. Each action that targets one
 * ticket first calls OwnTicket, which returns the ticket only to its opener or to a host. A
 * missing ticket and a ticket owned by someone else therefore get the same not-found response. Ids
 * from the route and the caller's own user id overwrite the matching body fields before anything
 * is saved. New tickets and replies then trigger an email through the email helper transaction.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using BRARENEX.Common.Constants;
using BRARENEX.Common.Helpers;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Models.Shared;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using HCTicketDtos = BRARENEX.Workflow.Apis.Models.Ticket;

namespace BRARENEX.Workflow.Apis.Controllers
{
    /// <summary>
    /// These class-level filters and the route prefix cover every action; a route template that
    /// starts with ~ ignores the prefix.
    /// </summary>
    [ValidateRights]
    [RoutePrefix("tickets")]
    public class TicketsController : BaseController
    {
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly ITicketTransaction _ticketsTransaction;
        private readonly IEmailHelperTransaction _emailHelperTransaction;
        private readonly IUserTransaction _userTransaction;

        public TicketsController(IUserPermissionsTransaction userPermTransaction, ITicketTransaction ticketsTransaction,
            IEmailHelperTransaction emailHelperTransaction, IUserTransaction userTransaction)
        {
            _userPermTransaction = userPermTransaction;
            _ticketsTransaction = ticketsTransaction;
            _emailHelperTransaction = emailHelperTransaction;
            _userTransaction = userTransaction;
        }

        /// <summary>The ticket when the caller opened it or is the host; null otherwise.</summary>
        private HCTicketDtos.TicketDto OwnTicket(int ticketId)
        {
            // The lookup runs first; ownership is then decided from the loaded ticket's UserId.
            var ticket = _ticketsTransaction.GetTicketDetail(ticketId);
            // A host sees any ticket, and anyone else sees only tickets whose UserId equals their
            // own, so a caller cannot tell another user's ticket from one that does not exist.
            return ticket != null && (IsHost || ticket.UserId == ApiUserId) ? ticket : null;
        }

        private int RouteId(string name)
        {
            // The name must match the parameter name in the route template, as shown by the
            // capitalized TicketId used for attachments.
            return System.Convert.ToInt32(Request.GetRouteData().Values[name]);
        }

        #region Tickets Methods

        /// <summary>
        /// Get All Stats for Tickets
        /// </summary>
        [ValidateModel]
        [HttpGet]
        [Route("summary")]
        public HttpResponseMessage GetAllStats()
        {
            // Hosts send an owner id of 0 instead of their own id, while other callers always get
            // stats for their own id only.
            return CreateResponseMessage(_ticketsTransaction.ListStats(new StatsSearchDto { OwnerId = IsHost ? 0 : ApiUserId }));
        }

        /// <summary>
        /// Get All  Tickets
        /// </summary>
        /// <param name="input">Filters Model</param>
        [ValidateModel]
        [HttpGet]
        [Route("")]
        public HttpResponseMessage GetAllTickets([FromUri] HCTicketDtos.TicketSearchDto input)
        {
            // Model binding can leave input null when the query string has no filter values, so an
            // empty filter is used instead.
            input = input ?? new HCTicketDtos.TicketSearchDto();
            // For a non-host, any UserId in the query is replaced with the caller's id, so only a
            // host can filter by another user.
            input.UserId = IsHost ? input.UserId : ApiUserId;
            return CreateResponseMessage(_ticketsTransaction.GetAllTickets(input));
        }

        /// <summary>
        /// Get Full Tickets with all Replies
        /// </summary>
        [Route("{ticketId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetTicketDetail(int ticketId)
        {
            var ticket = OwnTicket(ticketId);
            return ticket == null ? SendNotFoundResponse("ticket not found") : CreateResponseMessage(ticket);
        }

        /// <summary>
        /// Delete Tickets 
        /// </summary>
        [HttpDelete]
        [Route("{ticketId:int:min(1)}")]
        [Audit("Tickets", "DeleteTicket", "ticketId", "")]
        public HttpResponseMessage DeleteTicket(int ticketId)
        {
            // The ownership check must succeed before the delete runs; the caller's id is passed
            // along with the ticket id.
            return OwnTicket(ticketId) == null ? SendNotFoundResponse("ticket not found") : CreateResponseMessage(_ticketsTransaction.DeleteTicket(ticketId, ApiUserId));
        }

        /// <summary>
        /// Add new ticket message
        /// </summary>
        /// <param name="input">Input Ticket message, ticket-typeId and context-typeId</param>
        [Audit("Tickets", "AddTicket", nameOfPropertyValueForRefrenceId: "", nameOfPropertyValueForTitle: "input.Subject")]
        [HttpPost]
        [Route("")]
        [ValidateModel]
        public HttpResponseMessage AddTicket(HCTicketDtos.TicketDto input)
        {
            // The owner always comes from the authenticated caller, never from the request body.
            input.UserId = ApiUserId;
            var ticket = _ticketsTransaction.AddTicket(input);
            // The email is built from the ticket returned by AddTicket, so it runs only after the
            // ticket is saved.
            _emailHelperTransaction.SendEmail("NewTicket", ApiUserId, ticket);
            return CreateResponseMessage(ticket);
        }

        /// <summary>
        /// Update Ticket
        /// </summary>
        [Route("{ticketId:int:min(1)}")]
        [Audit("Tickets", "UpdateTicket", nameOfPropertyValueForRefrenceId: "", nameOfPropertyValueForTitle: "input.TicketNumber")]
        [HttpPut]
        public HttpResponseMessage UpdateTicket(HCTicketDtos.TicketDto input)
        {
            // The route id overwrites any TicketId in the body, so the ownership check and the
            // update act on the same ticket.
            input.TicketId = RouteId("ticketId");
            return OwnTicket(input.TicketId) == null ? SendNotFoundResponse("ticket not found") : CreateResponseMessage(_ticketsTransaction.UpdateTicket(input));
        }

        /// <summary>
        /// Reply To Message
        /// </summary>
        [ValidateModel]
        [Audit("Tickets", "ReplyTicket", "input.TicketResponseId", "")]
        [HttpPost]
        [Route("{ticketId:int:min(1)}/replies")]
        public HttpResponseMessage ReplyTicket(int ticketId, HCTicketDtos.TicketResponseDto input)
        {
            // The loaded ticket is kept because its owner is needed for the notification below.
            var ticket = OwnTicket(ticketId);
            if (ticket == null)
            {
                return SendNotFoundResponse("ticket not found");
            }
            // Route id and caller id overwrite the body values, so a reply cannot be attached to a
            // ticket other than the one just checked.
            input.TicketId = ticketId;
            input.UserId = ApiUserId;
            var reply = _ticketsTransaction.ReplyTicket(input);
            // The notification goes to the ticket's opener, not to the caller who wrote the reply.
            _emailHelperTransaction.SendEmail("TicketReply", ticket.UserId, reply);
            return CreateResponseMessage(reply);
        }

        /// <summary>
        /// Get Ticket All Replys by TicketId
        /// </summary>
        [ValidateModel]
        [Route("{ticketId:int:min(1)}/replies")]
        [HttpGet]
        public HttpResponseMessage GetTicketReply(int ticketId)
        {
            // Replies are returned only after the same ownership check as the ticket itself.
            return OwnTicket(ticketId) == null ? SendNotFoundResponse("ticket not found") : CreateResponseMessage(_ticketsTransaction.GetTicketReply(ticketId));
        }

        #endregion

        #region Tickets Categories
        #region Add/Remove

        /// <summary>
        /// Add Category
        /// </summary>
        [Audit("Tickets", "AddCategory", nameOfPropertyValueForRefrenceId: "", nameOfPropertyValueForTitle: "input.DisplayName")]
        [Route("~/panel-conf/tickets/categories")]
        [HttpPost]
        [ValidateModel]
        public HttpResponseMessage AddCategory(HCTicketDtos.CategoryDto input)
        {
            // Category actions do not check ticket ownership and do not depend on the caller's id,
            // except for the delete.
            return CreateResponseMessage(_ticketsTransaction.AddCategory(input));
        }

        /// <summary>
        /// Delete Category
        /// </summary>
        [Audit("Tickets", "DeleteCategory", nameOfPropertyValueForRefrenceId: "", nameOfPropertyValueForTitle: "input.DisplayName")]
        [Route("~/panel-conf/tickets/categories/{categoryId:int:min(1)}")]
        [HttpDelete]
        public HttpResponseMessage DeleteCategory(int categoryId)
        {
            return CreateResponseMessage(_ticketsTransaction.DeleteCategory(categoryId, ApiUserId));
        }
        #endregion
        #region Get All/Detail
        /// <summary>
        /// Get All Categories 
        /// </summary>
        [Route("~/panel-conf/tickets/categories")]
        [HttpGet]
        public HttpResponseMessage GetAllCategory()
        {
            return CreateResponseMessage(_ticketsTransaction.GetAllCategory());
        }
        /// <summary>
        /// Get Category Detail
        /// </summary>
        [Route("~/panel-conf/tickets/categories/{categoryId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetCategoryDetail(int categoryId)
        {
            // Unlike the other actions, this one passes the result to HandleResponse.
            return HandleResponse(_ticketsTransaction.GetCategoryDetail(categoryId));
        }

        #endregion

        /// <summary>
        /// Update Category
        /// </summary>
        [Route("~/panel-conf/tickets/categories/{categoryId:int:min(1)}")]
        [Audit("Tickets", "UpdateCategory", nameOfPropertyValueForRefrenceId: "", nameOfPropertyValueForTitle: "input.DisplayName")]
        [HttpPut]
        [ValidateModel]
        public HttpResponseMessage UpdateCategory(HCTicketDtos.CategoryDto input)
        {
            // The category id from the route replaces any CategoryId in the body.
            input.CategoryId = RouteId("categoryId");
            return CreateResponseMessage(_ticketsTransaction.UpdateCategory(input));
        }



        #endregion

        #region Attachments
        /// <summary>
        /// Upload Attachment
        /// </summary>
        [ValidateModel]
        [HttpPost]
        [Route("{TicketId:int:min(1)}/attachments")]
        [Audit("Tickets", "AddTicketAttachment", nameOfPropertyValueForRefrenceId: "input.TicketId", nameOfPropertyValueForTitle: "")]
        public HttpResponseMessage AddTicketAttachment(HCTicketDtos.AttachmentsDto input)
        {
            // The route parameter is spelled TicketId here, so the lookup must use that exact
            // name.
            input.TicketId = RouteId("TicketId");
            input.UserId = ApiUserId;
            // Route id and caller id are set before the check, and the attachment is stored only
            // if the caller owns the ticket.
            return OwnTicket(input.TicketId) == null ? SendNotFoundResponse("ticket not found") : CreateResponseMessage(_ticketsTransaction.AddTicketAttachment(input));
        }
        /// <summary>
        /// Get File Attachatachments
        /// </summary>
        /// <returns>list of attachments info</returns>
        [Route("{TicketId:int:min(1)}/attachments")]
        [HttpGet]
        public HttpResponseMessage GetAllAttachments(int ticketId)
        {
            // Attachments are listed only after the caller's ownership of the ticket is confirmed.
            return OwnTicket(ticketId) == null ? SendNotFoundResponse("ticket not found") : CreateResponseMessage(_ticketsTransaction.GetAllAttachments(ticketId));
        }

        /// <summary>
        /// Get Single Attachment By AttachmentId
        /// </summary>
        /// <returns>Attachment Info</returns>
        [Route("{TicketId:int:min(1)}/attachments/{AttachmentId:int:min(1)}")]
        [HttpGet]
        public HttpResponseMessage GetAttachmentDetail(int ticketId, int attachmentId)
        {
            // The attachment is loaded only when the caller owns the ticket; otherwise it stays
            // null.
            var attachment = OwnTicket(ticketId) == null ? null : _ticketsTransaction.GetAttachmentData(attachmentId);
            // The attachment's own TicketId must match the route. For example, a caller who owns
            // ticket 5 and asks for attachment 9 of ticket 7 gets not-found, the same reply as for
            // a missing attachment.
            return attachment == null || attachment.TicketId != ticketId ? SendNotFoundResponse("attachment not found") : CreateResponseMessage(attachment);
        }
        #endregion
    }
}
