/*
 * Exposes HTTP endpoints under the "message-center" prefix that let a user post a message to
 * contacts, change or delete its status, list sent and received messages, read and add replies,
 * and fetch a message's details. Storage goes through the message center transaction, names and
 * addresses come from GetUserDetails, and email notifications go through the email transaction.
 * Actions on an existing message first call ValidUser or ValidUsers and answer 403 when that
 * returns null. Where GetConditionalApiUserId returns a non-zero id, that id replaces the supplied
 * one. A null or false result from the transaction layer becomes a 500 response with a short text.
 */
using AutoMapper;
using BRARENEX.Workflow.Apis.Attributes.Filters;
using BRARENEX.Workflow.Apis.Helper;
using BRARENEX.Workflow.Apis.Helpers;
using BRARENEX.Workflow.Apis.Models.Base;
using BRARENEX.Workflow.Apis.Models.MessageCenter;
using BRARENEX.Workflow.Apis.Models.User;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;

namespace BRARENEX.Workflow.Apis.Controllers
{
    [ValidateRights]
    [RoutePrefix("message-center")]
    public partial class MessageCenterController : BaseController
    {
        /// <summary>
        /// Set once in the constructor and never reassigned, so every action on an instance shares
        /// the same collaborators.
        /// </summary>
        private readonly IMessageCenterTransaction _messageCenterTransaction;
        private readonly IUserPermissionsTransaction _userPermTransaction;
        private readonly IEmailsTransaction _emailTransaction;
        private readonly IUserTransaction _userTransaction;

        public MessageCenterController(IMessageCenterTransaction messageCenterTransaction, IUserPermissionsTransaction userPermTransaction, IUserTransaction userTransaction,
            IEmailsTransaction emailTransaction)
        {
            _messageCenterTransaction = messageCenterTransaction;
            _userPermTransaction = userPermTransaction;
            _emailTransaction = emailTransaction;
            _userTransaction = userTransaction;
        }

        /// <summary>
        /// Stores one message, then one MessagesSent row per contact, and emails each contact whose
        /// row was stored; the audit records input.MessageSubject as the new value.
        /// </summary>
        [HttpPost]
        [Route("")]
        [Audit(feature:"MessageCenter", action:"AddNewMessage", newValueProperties:"input.MessageSubject")] 
        [ValidateModel]
        public HttpResponseMessage AddNewMessage(MessageDto input)
        {
            // A non-zero conditional id replaces the owner; for example a result of 0 keeps
            // input.OwnerId, while a result of 17 makes 17 the owner used for lookup and storage.
            int conditionalApiUserId = base.GetConditionalApiUserId(input.OwnerId);
            var ownerId = (conditionalApiUserId != 0) ? conditionalApiUserId : input.OwnerId;
            input.OwnerId = ownerId;
            var ownerDetails = GetUserDetails(ownerId);

            // Owner email and full name are copied onto the DTO before it is stored; the name is
            // joined with one space, so "Ann" and "Lee" give "Ann Lee".
            input.OwnerEmail = ownerDetails.EmailAddress;
            input.OwnerName = ownerDetails.FirstName + " " + ownerDetails.Surname;
            // Every new message is stored with IsFirstTimeSender set to the fixed value 2.
            input.IsFirstTimeSender = 2;
            // The caller's own id, not the possibly replaced owner id, fills CreatedBy and
            // ModifiedBy on each sent row.
            int dId = UserId;
            var messageDto = _messageCenterTransaction.AddNewMessage(input);

            // When the message cannot be stored, no contact rows or emails are produced and the
            // action returns 500.
            if(messageDto != null)
            {
                // An empty contact list still stores the message and returns 200, with no rows and
                // no emails.
                foreach (var k in input.ContactId)
                {
                    var information = _emailTransaction.GetMessageNotificationBindData(input.MessageSubject, input.MessageDescription, ownerDetails.FirstName, ownerDetails.Surname);
                    var userDetails = GetUserDetails(k);
                    // Each row links the new message to one contact and starts active, unread and
                    // not deleted by either side, with both timestamps in UTC.
                    var sent = _messageCenterTransaction.MessageSent(new Resources.Messenger.MessagesSent
                    { MessageId = messageDto.Id,
                        Flag = null,
                        IsActive = true,
                        DateCreated = DateTime.UtcNow,
                        DateModified = DateTime.UtcNow,
                        CreatedBy = dId,
                        ModifiedBy = dId,
                        ContactId = k,
                        IsActiveDate = null,
                        DeletedDate = null,
                        IsDeletedByOwner = false,
                        IsDeletedByReceiver = false,
                        IsRead = false
                    });
                    // A null result skips only this contact's email; the loop goes on with the
                    // next contact.
                    if (sent != null)
                    {
                        _emailTransaction.SendGeneralNotifications(information.Subject, information.Message, userDetails.EmailAddress);
                    }
                }

                // The response is 200 however many per-contact rows or emails failed.
                return Request.BuildResponse(HttpStatusCode.OK, messageDto);
            }
            return Request.BuildResponse(HttpStatusCode.InternalServerError, "Unable to add new message.");
        }

        /// <summary>
        /// The route id must be at least 1 and is copied over any MessageId sent in the body.
        /// </summary>
        [HttpPut]
        [Route("{messageId:int:min(1)}")]
        [Audit(feature:"MessageCenter", action:"UpdateMessageStatus", oldValueProperties:"messageId")]        
        public HttpResponseMessage UpdateMessageStatus(int messageId, MessageDto input)
        {
            // Ownership is checked before any change; a null result stops the action with 403.
            var validationConstraint = _messageCenterTransaction.ValidUser(UserId, messageId);
            if (validationConstraint == null)
            {
                return Request.BuildResponse(HttpStatusCode.Forbidden, "Unauthorized Access!");
            }

            input.MessageId = messageId;
            int conditionalApiUserId = base.GetConditionalApiUserId(Request.GetRouteData().GetQueryOrFormValue<int?>("apiUserId"));
            var ownerId = (conditionalApiUserId != 0) ? conditionalApiUserId : UserId;
            
            // Status 2 marks the message deleted by its owner and status 3 deleted by its
            // receiver; both stamp DeletedDate in UTC and deactivate it, while any other status is
            // passed on unchanged.
            if (input.MessageStatus == 2)
            {
                input.DeletedDate = DateTime.UtcNow;
                input.IsDeletedByOwner = true;
                input.IsActive = false;
            }
            if (input.MessageStatus == 3)
            {
                input.DeletedDate = DateTime.UtcNow;
                input.IsDeletedByReceiver = true;
                input.IsActive = false;
            }

            var messageDto = _messageCenterTransaction.UpdateMessageStatus(input);

            // The failure text mentions marking as read whatever status was requested.
            return messageDto != null
                ? Request.BuildResponse(HttpStatusCode.OK, messageDto)
                : Request.BuildResponse(HttpStatusCode.InternalServerError, "Unable to mark message as read.");
        }

        [HttpGet]
        [Route("sent-messages")]
        public HttpResponseMessage GetSentMessages()
        {
            // Sent messages are always looked up for the current user; unlike received messages,
            // no apiUserId override applies.
            var messages = _messageCenterTransaction.GetSentMessages(UserId);

            return messages != null
                ? Request.BuildResponse(HttpStatusCode.OK, messages)
                : Request.BuildResponse(HttpStatusCode.InternalServerError, "Failed to get messages.");
        }

        [HttpGet]
        [Route("received-messages")]
        public HttpResponseMessage GetReceivedMessages([FromUri]int ownerId = 0, string flag = "")
        {
            // A non-zero conditional id from the apiUserId query or form value replaces the
            // ownerId parameter; otherwise the defaults 0 and an empty flag are passed on as
            // given.
            int conditionalApiUserId = base.GetConditionalApiUserId(Request.GetRouteData().GetQueryOrFormValue<int?>("apiUserId"));
            var _ownerId = (conditionalApiUserId != 0) ? conditionalApiUserId : ownerId;
            var messages = _messageCenterTransaction.GetReceivedMessages(UserId, _ownerId, flag);

            return messages != null
                ? Request.BuildResponse(HttpStatusCode.OK, messages)
                : Request.BuildResponse(HttpStatusCode.InternalServerError, "Failed to get messages.");
        }

        [HttpDelete]
        [Route("{messageId:int:min(1)}")]
        [Audit(feature: "MessageCenter", action: "DeleteMessage", oldValueProperties: "messageId")]
        public HttpResponseMessage DeleteMessage(int messageId)
        {
            // Deletion uses the same ValidUser check as the status update, whereas replies and
            // details use ValidUsers.
            var validation = _messageCenterTransaction.ValidUser(UserId, messageId);
            if (validation == null)
            {
                return Request.BuildResponse(HttpStatusCode.Forbidden, "Unauthorized Access!");
            }

            // DeleteMessage reports success as a bool; false becomes a 500.
            var deleted = _messageCenterTransaction.DeleteMessage(messageId, UserId);
            return deleted
                ? Request.BuildResponse(HttpStatusCode.OK, "Message Deleted!")
                : Request.BuildResponse(HttpStatusCode.InternalServerError, "An error occured! Try again.");
        }

        [Route("{messageId:int:min(1)}/message-replies")]
        [HttpGet]
        [Audit(feature:"MessageCenter", action:"MessageReplies", oldValueProperties:"messageId")]
        public HttpResponseMessage MessageReplies(int messageId)
        {
            // Replies are listed only when ValidUsers returns a non-null result for the current
            // user and message.
            var validationConstraint = _messageCenterTransaction.ValidUsers(UserId, messageId);
            if (validationConstraint == null)
            {
                return Request.BuildResponse(HttpStatusCode.Forbidden, "Unauthorized Access!");
            }

            var replies = _messageCenterTransaction.MessageReplies(messageId);
            return replies != null
                ? Request.BuildResponse(HttpStatusCode.OK, replies)
                : Request.BuildResponse(HttpStatusCode.InternalServerError, "Failed to get message replies.");
        }

        /// <summary>
        /// No messageId parameter is bound; the message is identified by input.MessageId from the
        /// body for both the check and the stored reply.
        /// </summary>
        [HttpPost]
        [Route("{messageId:int:min(1)}/message-replies")]
        [ValidateModel]
        [Audit(feature:"MessageCenter", action:"AddMessageReply", newValueProperties:"input.ReplySubject")]
        public HttpResponseMessage AddMessageReply(MessageReplyDto input)
        {
            // These locals are filled in the branch below and used only after the reply has been
            // stored.
            UserDto emailResources;
            IList<string> userEmailAddresses;
            string[] emailContentArgs;
            string emailTemplate;

            // Same override as for new messages, applied to the sender id.
            int conditionalApiUserId = base.GetConditionalApiUserId(input.SenderId);
            var senderId = (conditionalApiUserId != 0) ? conditionalApiUserId : input.SenderId;
            input.SenderId = senderId;
            var senderDetails = GetUserDetails(senderId);

            int receiverId = 0;
            input.SenderName = senderDetails.FirstName + " " + senderDetails.Surname;
            int dId = UserId;
            // ValidUsers returns a collection of message records; its first entry decides who
            // receives the reply.
            var validation = _messageCenterTransaction.ValidUsers(UserId, input.MessageId);
            if (validation == null)
            {
                return Request.BuildResponse(HttpStatusCode.Forbidden, "Unauthorized Access!");
            }
            if (validation != null)
            {
                // The receiver is the other party: with owner 5 and contact 9, sender 5 gives
                // receiver 9 and sender 9 gives receiver 5.
                receiverId = validation.FirstOrDefault().OwnerId == senderId ? (int)validation.FirstOrDefault().ContactId : (int)validation.FirstOrDefault().OwnerId;

                input.ReplyStatus = 2;
                emailResources = _emailTransaction.GetReplyNotificationBindData(input.ReplySubject, input.ReplyMessage, senderDetails.FirstName, senderDetails.Surname);
                // The parent message is made active, unread and not deleted by either side again,
                // with the caller recorded as modifier, before the reply is added.
                var message = _messageCenterTransaction.GetMessageDetails(input.MessageId);
                message.IsActive = true;
                message.IsActiveDate = null;
                message.IsDeletedByOwner = false;
                message.IsDeletedByReceiver = false;
                message.IsRead = false;
                message.ModifiedBy = dId;
                message.DeletedDate = null;
                var messagee = _messageCenterTransaction.UpdateMessageStatus(message);

                // Only the receiver is emailed; "[OWNER]" is paired with the sender's full name,
                // and the char space gives the same text as a string space.
                userEmailAddresses = new List<string> { GetUserDetails(receiverId).EmailAddress };
                emailContentArgs = new[] { "[OWNER]", senderDetails.FirstName + ' ' + senderDetails.Surname };
                emailTemplate = "MsgMsgNotificationTemplate";
            }
            else
            {
                var ownerDetails = GetUserDetails(input.SenderId);
                receiverId = input.ReceiverId;
                emailResources = _emailTransaction.GetNewReplyNotificationBindData(input.ReplySubject, input.ReplyMessage, ownerDetails.FirstName, ownerDetails.Surname);
                input.ReplyStatus = 3;
                userEmailAddresses = new List<string> { ownerDetails.EmailAddress };
                emailContentArgs = new[] { "[USER]", ownerDetails.FirstName + ' ' + ownerDetails.Surname };
                emailTemplate = "MsgMsgReplyNotificationTemplate";
            }
            
            // The reply is stored against the resolved receiver; a null result returns 500 before
            // any email is sent.
            var messageDto = _messageCenterTransaction.AddMessageReply(input, receiverId);
            if (messageDto != null)
            {
                // The bind data is replaced by the processed template, whose subject and message
                // are sent; the reply stays stored even when the send returns false and the action
                // answers 500.
                emailResources = this._userTransaction.ProcessEmailTemplate(emailResources.FirstName, emailResources.Surname, emailTemplate);
                return _emailTransaction.SendGeneralNotifications(emailResources.Subject, emailResources.Message, emailContentArgs, userEmailAddresses)
                    ? Request.BuildResponse(HttpStatusCode.OK, "Sent!")
                    : Request.BuildResponse(HttpStatusCode.InternalServerError, "Failed to create notification for reply.");
            }
            return Request.BuildResponse(HttpStatusCode.InternalServerError, "Something went wrong. Please contact the administrator.");
        }

        /// <summary>
        /// The route name lets other code build a link to this action; access is checked with
        /// ValidUsers and a null detail result gives 500.
        /// </summary>
        [Route("{messageId:int:min(1)}", Name = "GetMessageDetails")]
        [HttpGet]
        public HttpResponseMessage GetMessageDetails(int messageId)
        {
            var validationConstraint = _messageCenterTransaction.ValidUsers(UserId, messageId);
            if (validationConstraint == null)
            {
                return Request.BuildResponse(HttpStatusCode.Forbidden, "Unauthorized Access!");
            }

            var message = _messageCenterTransaction.GetMessageDetails(messageId);

            return message != null
                ? Request.BuildResponse(HttpStatusCode.OK, message)
                : Request.BuildResponse(HttpStatusCode.InternalServerError, "Failed to get message.");
        }
    }
}
