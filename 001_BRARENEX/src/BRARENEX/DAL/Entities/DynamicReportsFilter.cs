using BRARENEX.DAL.Core.Base;

namespace BRARENEX.DAL.Entities
{
    /// <summary>
    /// Named by IUnitOfWork; holds the members code in the build uses.
    /// </summary>
    public class DynamicReportsFilter : BusinessBaseObject
    {
        public int Id { get; set; }
        public int ReportId { get; set; }
        public int UserId { get; set; }
        public string ColumnName { get; set; }
        public string Operation { get; set; }
        public string Value { get; set; }
    }
}
