/*
 * Plain data holder for one directory member: its address, names, distinguished name, object id
 * and sub-OU path, plus three flags.
 */
using BRARENEX.Web.Models.Shared;
using System.ComponentModel.DataAnnotations;

namespace BRARENEX.Web.Models.ActiveDirectory
{
    public class ActiveDirectoryMemberModel 
    {
        public string EmailAddress { get; set; }
        public string DisplayName { get; set; }
        public string SystemName { get; set; }
        public string LoginName { get; set; }
        public string DistinguishedName { get; set; }
        public int ActiveDirectoryObjectId { get; set; }
        public string SubOuPath { get; set; }

        /// <summary>
        /// Each flag defaults to false, and nothing here ties IsSelected to IsPreSelected, so
        /// callers set each one themselves.
        /// </summary>
        public bool DeliverToMailboxAndForward { get; set; }
        public bool IsSelected { get; set; }
        public bool IsPreSelected { get; set; } 
    }
}
