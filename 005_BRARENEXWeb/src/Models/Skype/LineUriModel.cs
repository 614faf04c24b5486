/*
 * Holds one line URI with its owner, server and audit fields, and builds three read-only display
 * strings from the assignment fields, falling back to TClientName() text when no user name is set.
 */
using BRARENEX.Web.Attributes.Validation;
using static BRARENEX.Web.Common.Localizer;
using BRARENEX.Web.Models.Shared;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.Skype
{
    public partial class LineUriModel : TemplateModel
    {
        private CaptionDelegate T { get; set; }
        public int LineUriId { get; set; }        
        [LocalizedRequired("line-uris", "JS2")]
        public string LineUri { get; set; }
       
        public int BulkLimit { get; set; }

        public int ServerRoleId { get; set; }

        public int OrganizationId { get; set; }

        public int AssignedTo { get; set; }
       
        public bool IsUsed { get; set; }

        public bool IsDeleted { get; set; }

        public int AddedBy { get; set; }

        public int ModifiedBy { get; set; }

        public int DeletedBy { get; set; }

        public int UserId { get; set; }

        public string AssignedToUserName { get; set; }

      
        /// <summary>
        /// Returns AssignedToUserName when it is non-empty, otherwise the TClientName() text, so
        /// null and "" both fall back.
        /// </summary>
        public string AssignedToUserDisplay
        {
            get
            {
                if (!string.IsNullOrEmpty(AssignedToUserName))
                {
                    return $"{AssignedToUserName}";

                }
                else
                {
                    return $"{TClientName()}";

                }

            }
        }

        /// <summary>
        /// Decides on the user name, not on AssignedTo: name "user1" gives "user1 - " plus
        /// TAssignedTo() text, while an empty name gives the TClientName() text, " - ", then
        /// TUnassigned() text.
        /// </summary>
        public string AssignedStatus
        {
            get
            {
                if (!string.IsNullOrEmpty(AssignedToUserName))
                {
                    return $"{AssignedToUserDisplay} - {TAssignedTo()}";
                }
                else
                {
                    return $"{TClientName()} - {TUnassigned()}";

                }
            }

        }

        /// <summary>
        /// Decides on AssignedTo &gt; 0 instead, so AssignedTo 7 with no name yields TAssignedTo()
        /// text, then TClientName() text, then " on " and ServerName; a value of 0 or less ignores
        /// ServerName.
        /// </summary>
        public string CurrentStateDisplay
        {
            get
            {
                if (AssignedTo > 0)
                {
                    return $"{TAssignedTo()} {AssignedToUserDisplay} on {ServerName}";

                }
                else
                {
                    return $"Available on {TClientName()}";
                }
            }
        }


        public string ServerName { get; set; }

        public bool IsAssigned { get; set; }

        public LineUriModel()
        {
        }
           
    }
}
