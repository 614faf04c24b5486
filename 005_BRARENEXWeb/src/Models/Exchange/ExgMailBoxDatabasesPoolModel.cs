/*
 * Describes one mailbox database pool as a display row, extending StatusModel with the pool's
 * identity, owner, server and range. Two read-only properties build text from the stored values on
 * every read. DisplayRange joins the range bounds, and ServerDisplayName joins the server name and
 * IP. Because neither property is stored, both reflect later changes to those fields without being
 * set themselves. The pool's databases are held in MailboxDatabases, which starts out null.
 */
using BRARENEX.Common.Helpers;
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExgMailBoxDatabasesPoolModel : StatusModel
    {
        public int MailboxDatabasePoolId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int UserId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int ServerId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string MailboxDatabasePoolName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string UserName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string ServerIp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string ServerName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int ServerRoleId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int FromRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int ToRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Has no setter, so the value is rebuilt on each get. Each bound goes through the AddZero
        /// extension from BRARENEX.Common.Helpers, and the two results are joined with " ~ " to
        /// give the shape "&lt;from&gt; ~ &lt;to&gt;".
        /// </summary>
        public string DisplayRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.FromRange.AddZero() + " ~ " + this.ToRange.AddZero();
            }
        }

        /// <summary>
        /// Puts the IP in parentheses after the name: ServerName "A" and ServerIp "B" give "A(B)".
        /// C# concatenation treats null as empty, so with neither set the result is "()" rather
        /// than an exception.
        /// </summary>
        public string ServerDisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ServerName + "(" + this.ServerIp + ")";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMailBoxDatabasesPoolModel()
            : base()
        {
        }

        /// <summary>
        /// The element type is ExgMailboxDatabasesModel, not the ExgMailboxDatabaseModel used by
        /// the add and update models. A list of one type therefore cannot be assigned to the
        /// other's property directly.
        /// </summary>
        public IList<ExgMailboxDatabasesModel> MailboxDatabases
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
