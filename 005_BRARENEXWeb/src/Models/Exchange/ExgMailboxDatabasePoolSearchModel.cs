/*
 * Holds the filter values for a paged search of mailbox database pools, with the paging members
 * coming from PaginationModel. Every criterion is a plain auto-property with no validation. Unset
 * ints read as 0 and unset strings as null, and the code that consumes the model decides what
 * those defaults mean as filters.
 */
using BRARENEX.Web.Models.Shared;
using System.Runtime.CompilerServices;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExgMailboxDatabasePoolSearchModel : PaginationModel
    {
        public int MailboxDatabasePoolId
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

        public string MailboxDatabaseName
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

        public int ServerRoleId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// A free-form string, and nothing in this class restricts which values it may take.
        /// </summary>
        public string Flag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Only the lower bound of the range is a criterion here, because this model has no ToRange
        /// property.
        /// </summary>
        public int FromRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgMailboxDatabasePoolSearchModel()
            : base()
        {
        }
    }
}
