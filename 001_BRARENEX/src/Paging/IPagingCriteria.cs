namespace Paging
{
    /// <summary>
    /// Internal to its assembly. CurrentPage and PageSize together select a slice of results; for
    /// example page 3 with size 20 covers items 41 to 60 when pages count from 1.
    /// </summary>
    interface IPagingCriteria
    {
        /// <summary>
        /// Gets or sets the sort order.
        /// </summary>
        /// <value> The sort order. </value>
        string SortOrder { get; set; }

        /// <summary>
        /// Gets or sets the name of the sorting criteria.
        /// </summary>
        /// <value> The name of the sorting criteria. </value>
        string SortBy { get; set; }

        /// <summary>
        /// Gets or sets the current page.
        /// </summary>
        /// <value> The current page. </value>
        int CurrentPage { get; set; }

        /// <summary>
        /// Gets or sets the size of the page.
        /// </summary>
        /// <value> The size of the page. </value>
        int PageSize { get; set; }
    }
}
