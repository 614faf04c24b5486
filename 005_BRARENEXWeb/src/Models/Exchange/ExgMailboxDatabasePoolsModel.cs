/*
 * Backs a page listing mailbox database pools. It is a TemplateModel carrying the rows, the
 * current user and role, a total record count and a flag for a selection-mode message. Each row is
 * an ExgMailBoxDatabasesPoolModel, so row text such as the range and server label comes from that
 * type's computed properties.
 */
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExgMailboxDatabasePoolsModel : TemplateModel
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMailboxDatabasePoolsModel()
            : base()
        {
        }

        /// <summary>
        /// Carries an Exg prefix, unlike the MailboxDatabasePoolId of the other pool models, so
        /// code that maps values by property name must use this exact spelling.
        /// </summary>
        public int ExgMailboxDatabasePoolId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public IList<ExgMailBoxDatabasesPoolModel> MailboxDatabasePools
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

        public string UserName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Set independently of MailboxDatabasePools, so it can be larger than the number of rows
        /// held, as when only one page of a larger result is loaded.
        /// </summary>
        public int TotalRecords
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

        public bool ShowSelectionModeMessage
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
