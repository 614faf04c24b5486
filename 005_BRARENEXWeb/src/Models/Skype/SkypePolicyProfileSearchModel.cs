using BRARENEX.Web.Models.Shared;

namespace BRARENEX.Web.Models.Skype
{
    /// <summary>
    /// This class represents search model for Search View
    /// </summary>
    public class SkypePolicyProfileSearchModel:PaginationModel
    {
        /// <summary>The grid's page (Take rows after Skip, or Top), order (Sort, SortBy/SortOrder) and filter text (Filter, SearchPhrase).</summary>
        public int Take { get; set; }
        public int Skip { get; set; }
        public int Top { get => Take; set => Take = value; }
        public string Sort { get; set; }
        public string Filter { get; set; }
        /// <summary>
        /// The model binder builds this search model from query or form values through this
        /// parameterless constructor, so it must stay if others are added. Int filters absent from
        /// the request stay 0, which cannot be told apart from an explicit 0. Flag stays null when
        /// not sent.
        /// </summary>
        public SkypePolicyProfileSearchModel()
        {

        }
        /// <summary>
        /// Unique Id of a record
        /// </summary>
        public int SkypePolicyProfileId { get; set; }

        /// <summary>
        /// profile name of a record
        /// </summary>
        public string ProfileName { get; set; }

        /// <summary>
        /// server role id of a record
        /// </summary>
        public int ServerRoleId { get; set; }

        /// <summary>
        /// added by of a record
        /// </summary>
        public int AddedBy { get; set; }

        /// <summary>
        /// owner id of a record
        /// </summary>
        public int OwnerId { get; set; }

        /// <summary>
        /// flag of a record
        /// </summary>
        public string Flag { get; set; }

        /// <summary>
        /// user id of a record
        /// </summary>
        public int UserId { get; set; }
    }
}
