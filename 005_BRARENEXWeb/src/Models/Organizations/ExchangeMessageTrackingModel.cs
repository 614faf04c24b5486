/*
 * Shapes one traced message of the message trace report and the parts it is built from.
 * ExchangeMessageTrackingModel keeps flat fields such as the ids, server and recipients. It also
 * nests an event, a header, a report and a query model, each created up front so a new instance
 * can be read through without null checks unless a caller replaces one.
 */
using System;
using System.Collections.Generic;

namespace BRARENEX.Web.Models.Organizations
{
    /// <summary>One event of a traced message: what happened to it, where and when.</summary>
    public class MessageTrackingEventModel
    {
        public string EventId { get; set; }

        public string Source { get; set; }

        public string Action { get; set; }

        /// <summary>
        /// Read-only copy of Action with no formatting of its own, so it changes whenever Action
        /// does.
        /// </summary>
        public string ActionToString { get { return Action; } }

        public string MessageKey { get; set; }

        public string Result { get; set; }

        public string Queue { get; set; }

        public string MessageType { get; set; }

        /// <summary>
        /// Not nullable here, unlike Created on ExchangeMessageTrackingModel, so a time that was
        /// never set reads as DateTime.MinValue.
        /// </summary>
        public DateTime Created { get; set; }

        public DateTime Originalclienttimestamp { get; set; }
    }

    public class MessageTrackingRecipientModel
    {
        public string Address { get; set; }

        public string Queue { get; set; }

        public string Status { get; set; }
    }

    public class MessageTrackingTransportModel
    {
        public string DsnCode { get; set; }

        public string Delay { get; set; }

        public string IpEndpoint { get; set; }
    }

    public class MessageTrackingReportModel
    {
        public string Summary { get; set; }

        public string Detail { get; set; }
    }

    public class MessageTrackingHeaderModel
    {
        public string From { get; set; }

        public string Subject { get; set; }
    }

    public class MessageTrackingQueryModel
    {
        public string QueryId { get; set; }
    }

    /// <summary>A traced message of the message trace report.</summary>
    public class ExchangeMessageTrackingModel
    {
        public string MSGID { get; set; }

        public string MessageId { get; set; }

        public string Domain { get; set; }

        public string ServerID { get; set; }

        public string ServerName { get; set; }

        public string Tracking_From { get; set; }

        public string KeyName { get; set; }

        public string RecipientList { get; set; }

        public string MessageInfo { get; set; }

        public int MessageLatencyType { get; set; }

        public DateTime? Created { get; set; }

        /// <summary>
        /// Starts empty and sits alongside the RecipientList string. The two are separate, and
        /// nothing here keeps them in step.
        /// </summary>
        public List<string> Recipients { get; set; } = new List<string>();

        public MessageTrackingEventModel Event { get; set; } = new MessageTrackingEventModel();

        public MessageTrackingHeaderModel Tracking { get; set; } = new MessageTrackingHeaderModel();

        public MessageTrackingReportModel Report { get; set; } = new MessageTrackingReportModel();

        public MessageTrackingQueryModel Message { get; set; } = new MessageTrackingQueryModel();

        /// <summary>
        /// Typed object, so any value can be assigned. The default is a
        /// MessageTrackingRecipientModel, but code reading its fields must cast and check the type,
        /// and the same holds for Transport.
        /// </summary>
        public object Recipient { get; set; } = new MessageTrackingRecipientModel();

        public object Transport { get; set; } = new MessageTrackingTransportModel();
    }
}
