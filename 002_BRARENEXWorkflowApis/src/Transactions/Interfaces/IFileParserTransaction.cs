/*
 * Declares reading parsed bucket rows from a source directory and writing a DataTable in chunks to
 * a named destination table.
 */
using BRARENEX.Workflow.Apis.Models.Iaas;
using System.Collections.Generic;
using System.Data;

namespace BRARENEX.Workflow.Apis.Transactions.Interfaces
{
    public interface IFileParserTransaction
    {
        IEnumerable<IaasBucketParserDto> GetFileData(string sourceDirectory);
        void WriteChunkData(DataTable table, string distinationTable);
    }
}
