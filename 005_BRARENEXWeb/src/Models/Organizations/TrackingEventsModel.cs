/*
 * Defines simple view models for message tracking events and message report entries. The two list
 * wrappers create empty lists in their constructors, so callers can add items without first
 * checking for null. TrackingEventModel maps its raw status to a display value.
 */
using System.Collections.Generic;
using System.Web;


namespace BRARENEX.Web.Models.Organizations
{
    public class TrackingEventsModel
    {
        /// <summary>
        /// A public field, not a property. The constructor fills it with an empty list.
        /// </summary>
        public List<TrackingEventModel> TrackingEvents;
        public TrackingEventsModel()
        {
            TrackingEvents = new List<TrackingEventModel>();
        }
    }

    public class TrackingEventModel
    {
        public string Recipient { get; set; }
        public string Status { get; set; }
        public string StatusToDisplay 
        {
            get
            {
                // Only the exact value "Delivered" becomes "Success". Any other value, null
                // included, passes through unchanged.
                string status = Status;
                if (Status == "Delivered")
                    status = "Success";

                return status;
            }
        }
        public string Server { get; set; }
        public string SubmittedDateTime { get; set; }
        public string Data { get; set; }

    }

    public class ReportMessageListModel
    {
        private List<ReportMessageModel> _reportMessage;

        public ReportMessageListModel()
        {
            _reportMessage = new List<ReportMessageModel>();
        }
        public List<ReportMessageModel> MessageDetails
        {
            get { return _reportMessage; }
            // Assigning null here replaces the empty list that the constructor created.
            set { _reportMessage = value; }
        }
    }

    public class ReportMessageModel
    {
        private string _reportStatus;
        private string _messageDetail;
        private string _time;

        /// <summary>
        /// The arguments are stored as rs to ReportStatus, st to SubmissionTime and msg to Message,
        /// so the time comes second. The class has no parameterless constructor.
        /// </summary>
        public ReportMessageModel(string rs, string st, string msg)
        {
            _reportStatus = rs;
            _time = st;
            _messageDetail = msg;
        }

        public string ReportStatus
        {
            get { return _reportStatus; }
            set { _reportStatus = value; }
        }

        public string SubmissionTime
        {
            get { return _time; }
            set { _time = value; }
        }

        public string Message
        {
            get { return _messageDetail; }
            set { _messageDetail = value; }
        }
    }
}
