// Stand-in for Microsoft.Office.Interop.PowerPoint: opens a presentation file and exports it as PDF
// (see Pdf.cs); no PowerPoint runs.
using System.IO;
using Microsoft.Office.Core;

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpFixedFormatType { ppFixedFormatTypeXPS = 1, ppFixedFormatTypePDF = 2 }
    public enum PpFixedFormatIntent { ppFixedFormatIntentScreen = 1, ppFixedFormatIntentPrint = 2 }
    public enum PpPrintHandoutOrder { ppPrintHandoutVerticalFirst = 1, ppPrintHandoutHorizontalFirst = 2 }
    public enum PpPrintOutputType { ppPrintOutputSlides = 1 }
    public enum PpPrintRangeType { ppPrintAll = 1 }

    public interface PrintRange { }

    public interface Application
    {
        Presentations Presentations { get; }
        void Quit();
    }

    public interface Presentations
    {
        Presentation Open(string FileName, MsoTriState ReadOnly = MsoTriState.msoFalse, MsoTriState Untitled = MsoTriState.msoFalse, MsoTriState WithWindow = MsoTriState.msoTrue);
    }

    public interface Presentation
    {
        string FullName { get; }
        void ExportAsFixedFormat(string Path, PpFixedFormatType FixedFormatType, PpFixedFormatIntent Intent, MsoTriState FrameSlides,
            PpPrintHandoutOrder HandoutOrder, PpPrintOutputType OutputType, MsoTriState PrintHiddenSlides, PrintRange PrintRange,
            PpPrintRangeType RangeType, string SlideShowName, bool IncludeDocProperties, bool KeepIRMSettings, bool DocStructureTags,
            bool BitmapMissingFonts, bool UseISO19005_1, object ExternalExporter);
        void Close();
    }

    public class ApplicationClass : Application, Presentations
    {
        public Presentations Presentations { get { return this; } }

        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            if (!File.Exists(FileName))
                throw new FileNotFoundException("PowerPoint can't open the file", FileName);
            return new PresentationClass { FullName = FileName };
        }

        /// <summary>
        /// Quit does nothing here, whereas PowerPoint's Quit ends the program.
        /// </summary>
        public void Quit() { }

        class PresentationClass : Presentation
        {
            public string FullName { get; set; }

            /// <summary>
            /// Every argument but Path is ignored: an XPS type, a print range or hidden slides
            /// still give the same PDF of the file's text, unlike PowerPoint, which honours them.
            /// </summary>
            public void ExportAsFixedFormat(string Path, PpFixedFormatType FixedFormatType, PpFixedFormatIntent Intent, MsoTriState FrameSlides,
                PpPrintHandoutOrder HandoutOrder, PpPrintOutputType OutputType, MsoTriState PrintHiddenSlides, PrintRange PrintRange,
                PpPrintRangeType RangeType, string SlideShowName, bool IncludeDocProperties, bool KeepIRMSettings, bool DocStructureTags,
                bool BitmapMissingFonts, bool UseISO19005_1, object ExternalExporter)
            {
                Pdf.Export(FullName, Path);
            }

            public void Close() { }
        }
    }
}
