/*
 * Maps event notification records to stored procedures through the helpers inherited from
 * RepositoryBase. AddOrUpdate packs every field of an EventNotifications object into a
 * ParameterCollection, runs the upsert procedure and reads the row Id back from that same
 * collection. Delete sends an Id together with the acting user. Get turns one procedure result
 * into a single entity, and List runs the same read procedure to build a collection. Each method
 * builds its own parameter collection, so calls share no state and need no set order.
 */
using BRARENEX.DAL.Core.Base;
using BRARENEX.DAL.Core.Interfaces;
using BRARENEX.DAL.Entities;
using System;
using System.Collections.Generic;
using System.Data;

namespace BRARENEX.DAL.Repositories
{
    /// <summary>
    /// Event notifications Repository - Responsible for performing all CRUD operations in the event notifications table
    /// </summary>
    public class EventNotificationsRepository : RepositoryBase, IRepository<EventNotifications>
    {
        /// <summary>
        /// Insert or update a entity
        /// </summary>
        /// <param name="obj">Event Notification</param>
        /// <returns>Entity Id</returns>
        public int AddOrUpdate(EventNotifications obj)
        {
            var procName = "stp_AddOrUpdateEventNotifications";

            var parameters = new ParameterCollection();

            // Id is sent as InputOutput, so one parameter carries the current key in and takes
            // back the key the procedure leaves in it; an Id of 0 marks a new record.
            parameters.Add(new Parameter { ParameterName = "Id", DBType = DbType.Int32, ParameterValue = obj.Id, Direction = ParameterDirection.InputOutput });
            parameters.Add(ParameterType.Int32, "ActionType", obj.ActionType);
            parameters.Add(ParameterType.Int32, "UserId", obj.UserId);
            // MessageId is the only 64-bit value here; every other numeric key is sent as Int32.
            parameters.Add(ParameterType.Int64, "MessageId", obj.MessageId);
            parameters.Add(ParameterType.Int32, "EventEntityId", obj.EventEntityId);
            parameters.Add(ParameterType.Int32, "MailboxId", obj.MailboxId);
            parameters.Add(ParameterType.Int32, "SectionId", obj.SectionId);
            parameters.Add(ParameterType.Int32, "TransactionType", obj.TransactionType);
            parameters.Add(ParameterType.Int32, "Category", obj.Category);
            // The fourth argument sets the parameter size: 1024 for the entity number and name,
            // and 2048 for Comment below.
            parameters.Add(ParameterType.String, "EventEntityNo", obj.EventEntityNo, 1024);
            parameters.Add(ParameterType.String, "EventEntityName", obj.EventEntityName, 1024);
            parameters.Add(ParameterType.DateTime, "EventEntityDate", obj.EventEntityDate);
            parameters.Add(ParameterType.Int32, "TransactionId", obj.TransactionId);
            parameters.Add(ParameterType.DateTime, "TransactionDate", obj.TransactionDate);
            parameters.Add(ParameterType.DateTime, "AccessDate", obj.AccessDate);
            parameters.Add(ParameterType.String, "Comment", obj.Comment, 2048);
            parameters.Add(ParameterType.Boolean, "CommentAllowed", obj.CommentAllowed);
            parameters.Add(ParameterType.Int32, "ReplyToUserId", obj.ReplyToUserId);
            parameters.Add(ParameterType.Int32, "ReplyToMessageUserId", obj.ReplyToMessageUserId);
            // ReplyThread is added without a size argument, unlike the other string fields.
            parameters.Add(ParameterType.String, "ReplyThread", obj.ReplyThread);
            parameters.Add(ParameterType.Boolean, "IsApproved", obj.IsApproved);
            parameters.Add(ParameterType.Boolean, "ApprovalCanceled", obj.ApprovalCanceled);
            parameters.Add(ParameterType.Int32, "NoOfApprovers", obj.NoOfApprovers);
            parameters.Add(ParameterType.Int32, "NoOfApprovalsGiven", obj.NoOfApprovalsGiven);
            parameters.Add(ParameterType.Boolean, "ReSubmittedAfterApproval", obj.ReSubmittedAfterApproval);
            parameters.Add(ParameterType.Boolean, "IsCleared", obj.IsCleared);
            parameters.Add(ParameterType.Boolean, "IsDeleted", obj.IsDeleted);
            // Only one audit column is sent, and both take LoggedInUserId: CreatedBy when Id is 0,
            // ModifiedBy otherwise. For example, Id 0 with LoggedInUserId 7 sends CreatedBy = 7
            // and no ModifiedBy.
            if (obj.Id == 0)
                parameters.Add(ParameterType.Int32, "CreatedBy", obj.LoggedInUserId);
            else
                parameters.Add(ParameterType.Int32, "ModifiedBy", obj.LoggedInUserId);

            //// output parameter will be received here
            ExecuteNonQueryWithOutput(CommandType.StoredProcedure, procName, ref parameters);

            // This must run after the call above, because the key is read from the collection
            // passed by ref. If the indexer gives null the method returns 0; otherwise the value
            // is converted, so a procedure that leaves 42 in Id yields 42.
            return parameters["Id"] != null ? Convert.ToInt32(parameters["Id"]) : 0;
        }

        /// <summary>
        /// Delete a entity
        /// </summary>
        /// <param name="id">Entity Id</param>
        public void Delete(int id, int deletedBy)
        {
            var sqlCommand = "stp_DeleteEventNotifications";
            var parameters = new ParameterCollection();
            // The acting user is passed beside the key; what deletion does to the row is up to the
            // procedure.
            parameters.Add(ParameterType.Int32, "Id", id);
            parameters.Add(ParameterType.Int32, "DeletedBy", deletedBy);

            ExecuteNonQuery(CommandType.StoredProcedure, sqlCommand, parameters);
        }

        /// <summary>
        /// Get the details of the entity
        /// </summary>
        /// <param name="id">Entity Id</param>
        /// <returns>Entity object</returns>
        public EventNotifications Get(int id)
        {
            var sqlCommand = "stp_GetEventNotifications";
            var parameters = new ParameterCollection();
            parameters.Add(ParameterType.Int32, "Id", id);

            // BuildEntity maps the DataSet from the read procedure to one EventNotifications.
            return ExecuteDataSet(CommandType.StoredProcedure, sqlCommand, parameters).BuildEntity<EventNotifications>();
        }


        /// <summary>
        /// Get the collection of event notifications
        /// </summary>
        /// <returns>Collection of event notifications</returns>
        public EntityCollection<EventNotifications> List(EventNotifications creteria)
        {
            var sqlCommand = "stp_GetEventNotifications";
            var parameters = new ParameterCollection();

            // This uses the same procedure as Get, but the collection stays empty, so no Id
            // reaches it. BuildEntities maps the result set to a collection instead of a single
            // entity.
            return ExecuteDataSet(CommandType.StoredProcedure, sqlCommand, parameters).BuildEntities<EventNotifications>();
        }
    }
}
