/*
 * Holds one mailbox database's record: its own, user, server and pool ids, its name, paths and
 * mount flags. Two read-only properties turn the server fields and the Mounted flag into display
 * text. They are computed on each read, so they always follow the current values of the properties
 * they use.
 */
using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExgMailboxDatabaseModel : StatusModel
    {
        public int MailboxDatabaseId
        {
            get;
            set;
        }

        public int UserId
        {
            get;
            set;
        }

        public int ServerId
        {
            get;
            set;
        }

        public string MailboxDatabaseName
        {
            get;
            set;
        }
        
        public string UserName
        {
            get;
            set;
        }

        public string ServerIp
        {
            get;
            set;
        }

        public string ServerName
        {
            get;
            set;
        }

        /// <summary>
        /// IsForMailBoxDB and IsForArchiveMailboxDB are separate flags, and nothing here ties them
        /// together, so both may be true or both false at once.
        /// </summary>
        public bool IsForMailBoxDB
        {
            get;
            set;
        }

        public bool IsForArchiveMailboxDB
        {
            get;
            set;
        }

        public int ServerRoleId
        {
            get;
            set;
        }

        public bool IsSelected
        {
            get;
            set;
        }

        public int MbxDatabasePoolId
        {
            get;
            set;
        }

        /// <summary>
        /// Built from ServerName and ServerIp on each read. For example, "MBX1" and "" give "MBX1
        /// ()". A null in either field also formats as empty text, so reading this does not throw.
        /// </summary>
        public string ServerDisplayName
        {
            get { return string.Format("{0} ({1})", ServerName, ServerIp); }
        }
        
        /// <summary>
        /// Derived only from Mounted: true gives "Yes" and false gives "No". It has no setter, so
        /// changing Mounted is the only way to change it.
        /// </summary>
        public string MountedStr
        {
            get { return string.Format("{0}", Mounted ? "Yes" : "No"); }
        }

        public string DatabasePath
        {
            get;
            set;
        }

        public string LogFolderPath
        {
            get;
            set;
        }

        public bool Mounted
        {
            get;
            set;
        }

        public bool MountAtStartup
        {
            get;
            set;
        }

        /// <summary>The user making the change, as the pages set it.</summary>
        public int CrtdBy { get; set; }

        /// <summary>The database a recovered organization's mailboxes are in.</summary>
        public string ExgDatabaseName2 { get; set; }
    }
}
