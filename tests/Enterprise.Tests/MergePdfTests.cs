/*
 * Installs MergePDF.exe as it runs in use: the build output is copied into a bin folder under a
 * fresh base, and a hand-built form goes into the templates folder beside it. JSON jobs then run
 * against it. Run writes the job to job.json, starts the program with the base folder, and returns
 * the exit code with the text of log/MergePDF.log. The tests cover the list command, the fill
 * command (checked by reading the written PDF's field dictionaries) and two errors recorded in the
 * log.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using PdfSharp.Pdf.IO;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>MergePDF.exe run from &lt;base&gt;/bin, as installed, on a form the test writes.</summary>
    public class MergePdfTests
    {
        readonly string _base = Programs.TempFolder();
        readonly string _exe;

        public MergePdfTests()
        {
            // xUnit builds a new instance per test, so each test gets its own copy of the program
            // and its own log.
            var bin = Directory.CreateDirectory(Path.Combine(_base, "bin")).FullName;
            foreach (var file in Directory.GetFiles(Programs.Output("004_MergePDF")))
                File.Copy(file, Path.Combine(bin, Path.GetFileName(file)));
            _exe = Path.Combine(bin, "MergePDF.exe");
            Directory.CreateDirectory(Path.Combine(_base, "templates"));
            File.WriteAllBytes(Path.Combine(_base, "templates", "form.pdf"), FormPdf());
        }

        /// <summary>A one-page AcroForm with the text field "name" and the check box "toggle_agree".</summary>
        static byte[] FormPdf()
        {
            // Objects 1 to 6 in order: catalog, page tree, page, text widget, check box widget,
            // and an empty stream used for both check box states. Index plus one gives the object
            // number that the references use.
            var objects = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R /AcroForm << /Fields [4 0 R 5 0 R] >> >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 200 200] /Annots [4 0 R 5 0 R] >>",
                "<< /Type /Annot /Subtype /Widget /FT /Tx /T (name) /Rect [10 150 190 170] /P 3 0 R /DA (/Helv 0 Tf 0 g) >>",
                "<< /Type /Annot /Subtype /Widget /FT /Btn /T (toggle_agree) /V /Off /AS /Off /Rect [10 100 30 120] /P 3 0 R /AP << /N << /Yes 6 0 R /Off 6 0 R >> >> >>",
                "<< /Length 0 >>\nstream\n\nendstream",
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                // Each offset is taken before its object is written, so the xref entry points at
                // the 'n 0 obj' line; the first offset is 9, the length of the header line.
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            var xref = pdf.Length;
            // Entry 0 is the free-list head that must precede object 1, hence the count
            // objects.Length + 1 = 7.
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            // Each in-use entry is a ten-digit offset, generation 00000, n, a space and a newline,
            // giving the 20-byte lines the format requires.
            foreach (var offset in offsets) pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            // Every character is ASCII, so the string lengths above equal the byte offsets in the
            // file.
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        (int ExitCode, string Log) Run(string json)
        {
            var jobFile = Path.Combine(_base, "job.json");
            File.WriteAllText(jobFile, json);
            var result = Programs.Mono(_exe, _base, jobFile);
            var log = Path.Combine(_base, "log", "MergePDF.log");
            // A missing log becomes empty text, so the log assertions fail instead of throwing.
            return (result.ExitCode, File.Exists(log) ? File.ReadAllText(log) : "");
        }

        /// <summary>
        /// Doubles backslashes so that Windows paths stay valid inside JSON string literals.
        /// </summary>
        static string Json(string path) => path.Replace("\\", "\\\\");

        [Fact]
        public void ListLogsEveryFieldName()
        {
            var input = Path.Combine(_base, "templates", "form.pdf");
            var result = Run("{\"Configuration\": {\"command\": \"list\", \"input_pdf\": \"" + Json(input) + "\"}}");
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("Field: name", result.Log);
            Assert.Contains("Field: toggle_agree", result.Log);
        }

        [Fact]
        public void FillWritesTextAndChecksToggleAndWarnsOfUnknownKey()
        {
            var output = Path.Combine(_base, "out.pdf");
            // input_pdf names the template by file name only, while output_pdf is a full path.
            var result = Run("{\"Configuration\": {\"command\": \"fill\", \"input_pdf\": \"form.pdf\", \"output_pdf\": \"" + Json(output)
                + "\"}, \"FieldValues\": {\"name\": \"Jan Novák\", \"toggle_agree\": \"1\", \"nosuchfield\": \"x\"}}");
            Assert.Equal(0, result.ExitCode);
            Assert.Contains("Key: nosuchfield does not have corresponding field on the form.", result.Log);

            // Read the field dictionaries: PDFsharp's field classes would need a font resolver here.
            var fields = PdfReader.Open(output, PdfDocumentOpenMode.Import).AcroForm.Elements.GetArray("/Fields");
            Assert.Equal("Jan Novák", fields.Elements.GetDictionary(0).Elements.GetString("/V"));
            // Indexes 0 and 1 follow the catalog's /Fields order; the value 1 is expected to set
            // the check box to its /Yes state.
            Assert.Equal("/Yes", fields.Elements.GetDictionary(1).Elements.GetName("/V"));
        }

        [Fact]
        public void MissingJsonFileAndMissingCommandEndInUnhandledError()
        {
            var result = Programs.Mono(_exe, _base, Path.Combine(_base, "none.json"));
            Assert.Equal(1, result.ExitCode);
            Assert.Contains("JSON soubor nenalezen.", File.ReadAllText(Path.Combine(_base, "log", "MergePDF.log")));

            // A job without a command fails as a critical, unhandled error with exit code 1.
            var noCommand = Run("{\"Configuration\": {\"input_pdf\": \"form.pdf\"}}");
            Assert.Equal(1, noCommand.ExitCode);
            Assert.Contains("[CRITICAL] Vážná chyba v programu", noCommand.Log);
            Assert.Contains("'Command' nezadán.", noCommand.Log);
        }
    }
}
