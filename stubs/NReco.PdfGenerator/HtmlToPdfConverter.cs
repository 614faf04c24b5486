// Stand-in for NReco.PdfGenerator (not served here), compiled into BRARENEX.Web: the members the
// invoice pages call. Like the library, it hands the HTML on to the wkhtmltopdf program (Debian's
// wkhtmltopdf package, found on the PATH) and answers the PDF it writes.
using System;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace NReco.PdfGenerator
{
    public enum PageOrientation
    {
        Default,
        Landscape,
        Portrait
    }

    public enum PageSize
    {
        Default,
        A3,
        A4
    }

    public class HtmlToPdfConverter
    {
        public PageOrientation Orientation { get; set; }

        public PageSize Size { get; set; }

        public byte[] GeneratePdf(string htmlContent)
        {
            var arguments = "--quiet"
                + (Orientation == PageOrientation.Default ? "" : " --orientation " + Orientation)
                + (Size == PageSize.Default ? "" : " --page-size " + Size) + " - -";
            var start = new ProcessStartInfo("wkhtmltopdf", arguments)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            };
            using (var process = Process.Start(start))
            using (var pdf = new MemoryStream())
            {
                var errors = process.StandardError.ReadToEndAsync();
                using (var input = new StreamWriter(process.StandardInput.BaseStream, new UTF8Encoding(false)))
                {
                    input.Write(htmlContent);
                }
                process.StandardOutput.BaseStream.CopyTo(pdf);
                process.WaitForExit();
                if (process.ExitCode != 0)
                {
                    throw new InvalidOperationException("wkhtmltopdf failed: " + errors.Result);
                }
                return pdf.ToArray();
            }
        }
    }
}
