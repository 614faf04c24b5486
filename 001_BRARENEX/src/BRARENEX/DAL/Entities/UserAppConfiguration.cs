using System;
using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// A user's record of the ClickApp version (ThirdPartyAppTransaction): the active row (Status)
    /// holds the version last seen and whether its update was completed.
    /// </summary>
    public class UserAppConfiguration : BusinessBaseObject
    {
        public int Id { get; set; }
        public int UserId { get; set; }
        public string Version { get; set; }
        public bool IsUpdateCompleted { get; set; }
        public DateTime UpdateDate { get; set; }
        public bool Status { get; set; }
        public DateTime CreationDate { get; set; }
        public DateTime LastChangedDate { get; set; }
        public DateTime? DeletionDate { get; set; }
    }
}
