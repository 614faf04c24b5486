/*
 * Column kinds with explicit values 0 to 7, so reordering keeps each value.
 */
using BRARENEX.Common.Constants;

namespace BRARENEX.Web.Models.Shared
{
    public enum ColumnTypes
    {
        Custom = 0,
        Boolean = 1,
        Normal = 2,
        Status = 3,
        Raw = 4,
        InvoiceStatus = 5,
        Link = 6,
        DateTime = 7
    }
}
