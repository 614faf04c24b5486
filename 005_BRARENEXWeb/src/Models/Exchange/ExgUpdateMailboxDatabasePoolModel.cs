/*
 * Carries the values for changing an existing mailbox database pool: its name, id, server role and
 * databases. It has no base class and, unlike the add model, no validation attributes, so nothing
 * on this class itself requires a name.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExgUpdateMailboxDatabasePoolModel
    {
        public string MailboxDatabasePoolName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int MailboxDatabasePoolId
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

        /// <summary>
        /// Here base() reaches object, since the class declares no parent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgUpdateMailboxDatabasePoolModel()
            : base()
        {
        }

        /// <summary>
        /// Null until assigned, because no initial list is created.
        /// </summary>
        public IList<ExgMailboxDatabaseModel> MailboxDatabases
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
