/*
 * Holds one Skype user's call forwarding and simultaneous ringing choices, along with lists of
 * member and team delegate names.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;
using System.Web;

namespace BRARENEX.Web.Models.Skype
{
    public class SkypeUserForwardingSettingsModel : TemplateModel
    {
        #region Fields

        /// <summary>
        /// These are public fields, not properties, and have no initializer, so both stay null
        /// until set.
        /// </summary>
        public IList<string> Members;
        public IList<string> TeamDelegates;

        #endregion

        #region Properties

        public string UserName { get; set; }
        public int SkypeUserId { get; set; }
        public string ForwardTo { get; set; }
        public bool ForwardImmidiately { get; set; }
        public bool ForwardToDelegates { get; set; }
        /// <summary>
        /// ForwardAfter and SimultaneousRingAfter are strings, so any delay they hold is kept as
        /// text rather than a number.
        /// </summary>
        public string ForwardAfter { get; set; }
        public bool EnableCallForwarding { get; set; }
        public bool SimultaneousRinging { get; set; }
        public string SimultaneousRingTo { get; set; }
        public bool SimultaneousRingingToDelegates { get; set; }
        public bool SimultaneousRingingToTeam { get; set; }
        public string SimultaneousRingAfter { get; set; }
        public bool DelegateType { get; set; }
        public bool SettingsCallType { get; set; }

        #endregion
    }
}
