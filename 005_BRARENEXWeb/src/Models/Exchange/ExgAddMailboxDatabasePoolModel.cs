/*
 * Carries the values for creating a mailbox database pool: its name, owner, server role, a numeric
 * range and the databases to place in it. Attributes from BRARENEX.Web.Attributes.Validation mark
 * the name and both range bounds as required. The TemplateModel base adds its own members to
 * these. Only Record is given an instance up front, while MailboxDatabases and MailDbs stay null
 * until something assigns them.
 */
using BRARENEX.Web.Attributes.Validation;
using BRARENEX.Web.Models.Shared;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace BRARENEX.Web.Models.Exchange
{
    public class ExgAddMailboxDatabasePoolModel : TemplateModel
    {
        public int MailboxDatabasePoolId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Takes the pair "mail-dbpool", "JS1"; the range properties below use JS2 and JS3 from the
        /// same "mail-dbpool" set.
        /// </summary>
        [LocalizedRequired("mail-dbpool", "JS1")]
        public string MailboxDatabasePoolName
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

        public int ServerRoleId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [LocalizedRequired("mail-dbpool", "JS2")]
        public int FromRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [LocalizedRequired("mail-dbpool", "JS3")]
        public int ToRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// The range is kept twice, as ints in FromRange and ToRange and as strings here. Each
        /// string gets the same attribute arguments as its int counterpart: JS2 for the start and
        /// JS3 for the end.
        /// </summary>
        [LocalizedRequired("mail-dbpool", "JS2")]
        public string stFromRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [LocalizedRequired("mail-dbpool", "JS3")]
        public string stToRange
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ExgAddMailboxDatabasePoolModel()
            : base()
        {
        }

        /// <summary>
        /// Not initialised, so reading it before assignment yields null, and code that iterates it
        /// needs a null check.
        /// </summary>
        public IList<ExgMailboxDatabaseModel> MailboxDatabases
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>The pool as the pages post it, and the names of the databases it holds.</summary>
        public ExgMailboxDatabasePoolModel Record { get; set; } = new ExgMailboxDatabasePoolModel();

        /// <summary>
        /// Also null by default, unlike Record just above, which starts as an empty instance.
        /// </summary>
        public List<string> MailDbs { get; set; }
    }
}
