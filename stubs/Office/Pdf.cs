// Stand-in for the PDF export of the Office programs: writes a one-page PDF that lists the text of
// the source file (tags of HTML dropped), or its name when the file is not text.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office
{
    /// <summary>
    /// Writes only the first 50 non-empty lines as plain Helvetica text on one A4 page, unlike
    /// Office's export, which lays out every page of the document.
    /// </summary>
    static class Pdf
    {
        static readonly string[] TextTypes = { ".txt", ".htm", ".html", ".csv" };

        public static void Export(string source, string pdf)
        {
            IEnumerable<string> lines = new[] { Path.GetFileName(source) };
            if (TextTypes.Contains(Path.GetExtension(source).ToLowerInvariant()))
                lines = Regex.Replace(File.ReadAllText(source), "<[^>]*>", "").Split('\n').Select(l => l.Trim()).Where(l => l != "");
            var text = string.Join(" ", lines.Take(50).Select(l => "(" + l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") '"));
            var content = "BT /F1 11 Tf 50 800 Td 14 TL " + text + " ET";
            var objects = new[] {
                "<</Type/Catalog/Pages 2 0 R>>",
                "<</Type/Pages/Kids[3 0 R]/Count 1>>",
                "<</Type/Page/Parent 2 0 R/MediaBox[0 0 595 842]/Resources<</Font<</F1 4 0 R>>>>/Contents 5 0 R>>",
                "<</Type/Font/Subtype/Type1/BaseFont/Helvetica>>",
                "<</Length " + Encoding.GetEncoding(1252).GetByteCount(content) + ">>\nstream\n" + content + "\nendstream" };
            var sb = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(sb.Length);
                sb.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = sb.Length;
            sb.Append("xref\n0 6\n0000000000 65535 f \n");
            offsets.ForEach(o => sb.Append(o.ToString("D10")).Append(" 00000 n \n"));
            sb.Append("trailer\n<</Size 6/Root 1 0 R>>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllBytes(pdf, Encoding.GetEncoding(1252).GetBytes(sb.ToString()));
        }
    }
}
