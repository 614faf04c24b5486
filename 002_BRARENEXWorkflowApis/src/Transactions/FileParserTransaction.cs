/*
 * Reads comma-separated usage reports from a directory into bucket parser DTOs, and writes a
 * table's rows into bucket billing. GetFileData is a lazy iterator: files are only opened as the
 * caller enumerates. The first non-blank line of each file is the header, and values are picked by
 * header name, so column order does not matter. WriteChunkData accepts only the IaasBucketBilling
 * destination, groups the rows by BacketId and hands each bucket's lines to
 * IaasBucketBillingTransaction.Record.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using BRARENEX.Workflow.Apis.Models.Iaas;
using BRARENEX.Workflow.Apis.Transactions.Interfaces;

namespace BRARENEX.Workflow.Apis.Transactions
{
    /// <summary>
    /// The usage report files of the buckets: comma-separated lines under a header naming the columns
    /// (ResourceId, Region, InstanceSize, UsageHours); their lines go into the billing of a bucket.
    /// </summary>
    public class FileParserTransaction : TransactionBase, IFileParserTransaction
    {
        public FileParserTransaction(IErrorLogTransaction logger, string transectionName) : base(logger, transectionName)
        {
        }

        public IEnumerable<IaasBucketParserDto> GetFileData(string sourceDirectory)
        {
            // The file paths are sorted, so files are read in a fixed order on every run.
            foreach (var file in Directory.GetFiles(sourceDirectory, "*.csv").OrderBy(x => x))
            {
                // Whitespace-only lines are dropped before the header is taken. A file holding
                // only blank lines is skipped.
                var lines = File.ReadAllLines(file).Where(x => x.Trim().Length > 0).ToList();
                if (lines.Count == 0)
                    continue;
                var header = lines[0].Split(',').Select(x => x.Trim().Trim('"')).ToList();
                foreach (var line in lines.Skip(1))
                {
                    var values = line.Split(',').Select(x => x.Trim().Trim('"')).ToList();
                    // The lookup matches the header name exactly, including case. A column missing
                    // from the header, or past the end of a short line, gives null. Example: with
                    // header "ResourceId,Region" and line "r1", Region is null.
                    Func<string, string> value = name => header.IndexOf(name) is int i && i >= 0 && i < values.Count ? values[i] : null;
                    double hours;
                    // A missing or unparsable value leaves hours at 0, because TryParse sets its
                    // out value to 0 on failure. The invariant culture makes "1.5" read as 1.5
                    // whatever the server locale is.
                    double.TryParse(value("UsageHours"), NumberStyles.Float, CultureInfo.InvariantCulture, out hours);
                    yield return new IaasBucketParserDto { ResourceId = value("ResourceId"), Region = value("Region"), InstanceSize = value("InstanceSize"), UsageHours = hours };
                }
            }
        }

        /// <summary>The table's rows as lines of the bucket named by each row's BacketId (the one table the lines are written to).</summary>
        public void WriteChunkData(DataTable table, string distinationTable)
        {
            // Any other destination name throws before a row is read.
            if (distinationTable != nameof(BRARENEX.DAL.Entities.IaasBucketBilling))
                throw new ArgumentException("Report lines are written to " + nameof(BRARENEX.DAL.Entities.IaasBucketBilling) + " only", nameof(distinationTable));
            // Rows are grouped by the integer value of BacketId, so Record runs once per bucket
            // with all of that bucket's lines.
            foreach (var bucket in table.Rows.Cast<DataRow>().GroupBy(x => Convert.ToInt32(x["BacketId"])))
            {
                // ResourceId is read without a column check, so the table must have that column.
                // Region and InstanceSize fall back to null and UsageHours to 0 when their column
                // is absent.
                IaasBucketBillingTransaction.Record(bucket.Key, bucket.Select(x => new IaasBucketParserDto
                {
                    ResourceId = Convert.ToString(x["ResourceId"]),
                    Region = table.Columns.Contains("Region") ? Convert.ToString(x["Region"]) : null,
                    InstanceSize = table.Columns.Contains("InstanceSize") ? Convert.ToString(x["InstanceSize"]) : null,
                    UsageHours = table.Columns.Contains("UsageHours") ? Convert.ToDouble(x["UsageHours"], CultureInfo.InvariantCulture) : 0
                }).ToList());
            }
        }
    }
}
