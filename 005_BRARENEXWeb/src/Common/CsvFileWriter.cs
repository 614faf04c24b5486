/*
 * Writes report rows as CSV text to a caller's stream, quoting fields that need it and ending each
 * row with CRLF. Text is buffered until Dispose flushes it, and the stream stays open afterwards,
 * so dispose the writer before reading the stream back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace BRARENEX.Web
{
    /// <summary>Writes rows of a report as CSV (RFC 4180 quoting) to a stream.</summary>
    public class CsvFileWriter : IDisposable
    {
        private readonly StreamWriter _writer;

        public CsvFileWriter(Stream stream)
        {
            // false means no byte order mark; the last argument, true, leaves the stream open when
            // the writer is disposed.
            _writer = new StreamWriter(stream, new UTF8Encoding(false), 1024, true);
        }

        public void WriteRow(IEnumerable<string> row)
        {
            _writer.Write(string.Join(",", row.Select(Quote)) + "\r\n");
        }

        private static string Quote(string value)
        {
            value = value ?? string.Empty;
            // For example, say "hi", ok becomes "say ""hi"", ok", and null becomes an empty field.
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }

        public void Dispose()
        {
            _writer.Dispose();
        }
    }
}
