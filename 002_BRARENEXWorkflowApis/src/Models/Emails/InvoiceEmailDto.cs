using System.Runtime.Serialization;

namespace BRARENEX.Workflow.Apis.Models.Emails
{
    /// <summary>
    /// invoice email dto
    /// </summary>
    public class InvoiceEmailDto
    {
        /// <summary>
        /// Get/sets the File Name
        /// </summary>
        public string FileName { get; set; } = null;
        /// <summary>
        /// Gets the Email Subject
        /// </summary>
        /// <value>
        /// The Email Subject
        /// </value>
        public string EmailSubject { get; set; } = null;
        /// <summary>
        /// Gets the Email Body
        /// </summary>
        /// <value>
        /// The Email Body
        /// </value>
        public string EmailBody { get; set; } = null;
        /// <summary>
        /// Gets the User Id
        /// </summary>
        /// <value>
        /// The User Id
        /// </value>
        public int UserId { get; set; }
        /// <summary>
        /// Gets or sets the To email address.
        /// </summary>
        /// <value>
        /// The TO email address.
        /// </value>
        public string ToEmailAddress { get; set; } = null;
        /// <summary>
        /// Gets or sets the File Path.
        /// </summary>
        /// <value>
        /// The File Path.
        /// </value>
        [IgnoreDataMember]
        public string FilePath { get; set; } = null;
    }
}
