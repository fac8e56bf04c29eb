// Stand-in for Microsoft.Office.Interop.Word: Word's object model over plain files; no Word runs.
// A document is its file's text ("\r" ends a paragraph), fields written in it as Word shows their
// codes: { MERGEFIELD Name }. A file is read as plain text, or as RTF (text, fields, headers and
// footers, different first page, mail merge settings); Save writes RTF that Word reads too, or plain
// text (wdFormatText), SaveAs wdFormatPDF a PDF (Pdf.cs). MailMerge.Execute fills the fields from the
// data file's first record (a text file: a header line, then records; tab, ';' or ',' between values).
// A visible document shows in a window of its own with Save, Save As, Print and Close. PrintOut writes
// what it prints (printer, trays, copies, text) to ~/prints; the printer is the default printer that
// printui (stubs/printui) records in ~/.default-printer. Save, SaveAs, Close and PrintOut raise the
// application's Before* events (Close and PrintOut not again while their handlers run; a save that
// the handlers do raises it again, as in Word) and honour Cancel. COM interfaces, so callers may
// leave out arguments.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.Office.Core;
using Microsoft.Win32;
using WinForms = System.Windows.Forms;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat { wdFormatDocument = 0, wdFormatTemplate = 1, wdFormatText = 2, wdFormatRTF = 6, wdFormatDocumentDefault = 16, wdFormatPDF = 17 }
    public enum WdViewType { wdNormalView = 1, wdPrintView = 3, wdMasterView = 5 }
    public enum WdUnits { wdCharacter = 1, wdLine = 5, wdStory = 6 }
    public enum WdMovementType { wdMove = 0, wdExtend = 1 }
    public enum WdMailMergeState { wdNormalDocument = 0, wdMainDocumentOnly = 1, wdMainAndDataSource = 2 }
    public enum WdMailMergeMainDocType { wdNotAMergeDocument = -1, wdFormLetters = 0 }
    public enum WdMailMergeDestination { wdSendToNewDocument = 0 }
    public enum WdFieldType { wdFieldEmpty = -1, wdFieldIf = 7, wdFieldCreateDate = 21, wdFieldMergeField = 59, wdFieldIncludeText = 68 }
    public enum WdStoryType { wdMainTextStory = 1, wdPrimaryHeaderStory = 7, wdPrimaryFooterStory = 9, wdFirstPageHeaderStory = 10, wdFirstPageFooterStory = 11 }
    public enum WdHeaderFooterIndex { wdHeaderFooterPrimary = 1, wdHeaderFooterFirstPage = 2 }
    public enum WdPaperTray { wdPrinterDefaultBin = 0 }
    public enum WdWindowState { wdWindowStateNormal = 0, wdWindowStateMaximize = 1 }
    public enum WdBuiltInProperty { wdPropertyTitle = 1 }
    public enum WdWrapSideType { wdWrapBoth = 0, wdWrapLargest = 3 }
    public enum WdWrapType { wdWrapNone = 3 }
    public enum WdRelativeHorizontalPosition { wdRelativeHorizontalPositionMargin = 0 }
    public enum WdRelativeVerticalPosition { wdRelativeVerticalPositionMargin = 0 }

    public delegate void ApplicationEvents4_DocumentBeforeSaveEventHandler(Document Doc, ref bool SaveAsUI, ref bool Cancel);
    public delegate void ApplicationEvents4_DocumentBeforeCloseEventHandler(Document Doc, ref bool Cancel);
    public delegate void ApplicationEvents4_DocumentBeforePrintEventHandler(Document Doc, ref bool Cancel);

    [ComImport, Guid("00020970-0000-0000-C000-000000000046")]
    public interface _Application
    {
        Documents Documents { get; }
        Document ActiveDocument { get; }
        Window ActiveWindow { get; }
        Selection Selection { get; }
        bool Visible { get; set; }
        string Version { get; }
        string ActivePrinter { get; }
        string DefaultSaveFormat { get; }
        LanguageSettings LanguageSettings { get; }
        void Activate();
        void Quit([Optional] ref object SaveChanges);
    }

    [ComImport, Guid("00020A01-0000-0000-C000-000000000046")]
    public interface ApplicationEvents4_Event
    {
        event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
        event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        event ApplicationEvents4_DocumentBeforePrintEventHandler DocumentBeforePrint;
    }

    [ComImport, Guid("00020970-0001-0000-C000-000000000046")]
    public interface Application : _Application, ApplicationEvents4_Event { }

    [ComImport, Guid("0002096C-0000-0000-C000-000000000046")]
    public interface Documents
    {
        Document Add([Optional] ref object Template, [Optional] ref object NewTemplate, [Optional] ref object DocumentType, [Optional] ref object Visible);
        Document Open(ref object FileName, [Optional] ref object ConfirmConversions, [Optional] ref object ReadOnly, [Optional] ref object AddToRecentFiles,
            [Optional] ref object PasswordDocument, [Optional] ref object PasswordTemplate, [Optional] ref object Revert, [Optional] ref object WritePasswordDocument,
            [Optional] ref object WritePasswordTemplate, [Optional] ref object Format, [Optional] ref object Encoding, [Optional] ref object Visible,
            [Optional] ref object OpenAndRepair, [Optional] ref object DocumentDirection, [Optional] ref object NoEncodingDialog, [Optional] ref object XMLTransform);
    }

    [ComImport, Guid("0002096B-0000-0000-C000-000000000046")]
    public interface _Document
    {
        string FullName { get; }
        string Name { get; }
        bool Saved { get; set; }
        Application Application { get; }
        Window ActiveWindow { get; }
        MailMerge MailMerge { get; }
        StoryRanges StoryRanges { get; }
        Sections Sections { get; }
        PageSetup PageSetup { get; }
        Subdocuments Subdocuments { get; }
        object BuiltInDocumentProperties { get; }
        object CustomDocumentProperties { get; }
        void Activate();
        void Save();
        void SaveAs([Optional] ref object FileName, [Optional] ref object FileFormat, [Optional] ref object LockComments, [Optional] ref object Password,
            [Optional] ref object AddToRecentFiles, [Optional] ref object WritePassword, [Optional] ref object ReadOnlyRecommended, [Optional] ref object EmbedTrueTypeFonts,
            [Optional] ref object SaveNativePictureFormat, [Optional] ref object SaveFormsData, [Optional] ref object SaveAsAOCELetter, [Optional] ref object Encoding,
            [Optional] ref object InsertLineBreaks, [Optional] ref object AllowSubstitutions, [Optional] ref object LineEnding, [Optional] ref object AddBiDiMarks);
        void Close([Optional] ref object SaveChanges, [Optional] ref object OriginalFormat, [Optional] ref object RouteDocument);
        void PrintOut([Optional] ref object Background, [Optional] ref object Append, [Optional] ref object Range, [Optional] ref object OutputFileName,
            [Optional] ref object From, [Optional] ref object To, [Optional] ref object Item, [Optional] ref object Copies, [Optional] ref object Pages,
            [Optional] ref object PageType, [Optional] ref object PrintToFile, [Optional] ref object Collate, [Optional] ref object ActivePrinterMacGX,
            [Optional] ref object ManualDuplexPrint, [Optional] ref object PrintZoomColumn, [Optional] ref object PrintZoomRow,
            [Optional] ref object PrintZoomPaperWidth, [Optional] ref object PrintZoomPaperHeight);
    }

    [ComImport, Guid("0002096B-0001-0000-C000-000000000046")]
    public interface Document : _Document { }

    [ComImport, Guid("00020962-0000-0000-C000-000000000046")]
    public interface Window
    {
        View View { get; }
        bool Visible { get; set; }
        string Caption { get; set; }
        WdWindowState WindowState { get; set; }
    }

    [ComImport, Guid("00020965-0000-0000-C000-000000000046")]
    public interface View
    {
        WdViewType Type { get; set; }
        bool ShowFieldCodes { get; set; }
    }

    [ComImport, Guid("00020920-0000-0000-C000-000000000046")]
    public interface MailMerge
    {
        WdMailMergeMainDocType MainDocumentType { get; set; }
        WdMailMergeState State { get; }
        WdMailMergeDestination Destination { get; set; }
        int ViewMailMergeFieldCodes { get; set; }
        MailMergeFields Fields { get; }
        void OpenDataSource(string Name, [Optional] ref object Format, [Optional] ref object ConfirmConversions, [Optional] ref object ReadOnly,
            [Optional] ref object LinkToSource, [Optional] ref object AddToRecentFiles, [Optional] ref object PasswordDocument, [Optional] ref object PasswordTemplate,
            [Optional] ref object Revert, [Optional] ref object WritePasswordDocument, [Optional] ref object WritePasswordTemplate, [Optional] ref object Connection,
            [Optional] ref object SQLStatement, [Optional] ref object SQLStatement1, [Optional] ref object OpenExclusive, [Optional] ref object SubType);
        void Execute([Optional] ref object Pause);
    }

    [ComImport, Guid("00020914-0000-0000-C000-000000000046")]
    public interface MailMergeFields : IEnumerable { }

    [ComImport, Guid("00020916-0000-0000-C000-000000000046")]
    public interface MailMergeField
    {
        WdFieldType Type { get; }
        Range Code { get; }
    }

    [ComImport, Guid("00020930-0000-0000-C000-000000000046")]
    public interface Fields : IEnumerable { }

    [ComImport, Guid("0002092F-0000-0000-C000-000000000046")]
    public interface Field
    {
        WdFieldType Type { get; }
        Range Code { get; }
        Range Result { get; }
        void Select();
        void Delete();
        void Unlink();
    }

    [ComImport, Guid("0002094C-0000-0000-C000-000000000046")]
    public interface StoryRanges : IEnumerable { }

    [ComImport, Guid("0002095E-0000-0000-C000-000000000046")]
    public interface Range
    {
        string Text { get; }
        Fields Fields { get; }
        WdStoryType StoryType { get; }
        void Select();
        void Copy();
        void Paste();
    }

    [ComImport, Guid("00020975-0000-0000-C000-000000000046")]
    public interface Selection
    {
        string Text { get; }
        int HomeKey([Optional] ref object Unit, [Optional] ref object Extend);
        int EndKey([Optional] ref object Unit, [Optional] ref object Extend);
        int Delete([Optional] ref object Unit, [Optional] ref object Count);
    }

    [ComImport, Guid("0002095A-0000-0000-C000-000000000046")]
    public interface Sections
    {
        Section this[int Index] { get; }
    }

    [ComImport, Guid("00020959-0000-0000-C000-000000000046")]
    public interface Section
    {
        PageSetup PageSetup { get; }
        HeadersFooters Headers { get; }
        HeadersFooters Footers { get; }
    }

    [ComImport, Guid("00020971-0000-0000-C000-000000000046")]
    public interface PageSetup
    {
        int DifferentFirstPageHeaderFooter { get; set; }
        WdPaperTray FirstPageTray { get; set; }
        WdPaperTray OtherPagesTray { get; set; }
        float PageHeight { get; }
        float PageWidth { get; }
    }

    [ComImport, Guid("0002091D-0000-0000-C000-000000000046")]
    public interface HeadersFooters
    {
        HeaderFooter this[WdHeaderFooterIndex Index] { get; }
    }

    [ComImport, Guid("0002091C-0000-0000-C000-000000000046")]
    public interface HeaderFooter
    {
        Range Range { get; }
        Shapes Shapes { get; }
    }

    [ComImport, Guid("0002099F-0000-0000-C000-000000000046")]
    public interface Shapes
    {
        Shape AddPicture(string FileName, [Optional] ref object LinkToFile, [Optional] ref object SaveWithDocument, [Optional] ref object Left,
            [Optional] ref object Top, [Optional] ref object Width, [Optional] ref object Height, [Optional] ref object Anchor);
    }

    [ComImport, Guid("000209A0-0000-0000-C000-000000000046")]
    public interface Shape
    {
        MsoTriState LockAspectRatio { get; set; }
        float Height { get; set; }
        float Width { get; set; }
        float Left { get; set; }
        float Top { get; set; }
        WrapFormat WrapFormat { get; }
        WdRelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        WdRelativeVerticalPosition RelativeVerticalPosition { get; set; }
        void ZOrder(MsoZOrderCmd ZOrderCmd);
    }

    [ComImport, Guid("000209C3-0000-0000-C000-000000000046")]
    public interface WrapFormat
    {
        int AllowOverlap { get; set; }
        WdWrapSideType Side { get; set; }
        WdWrapType Type { get; set; }
    }

    [ComImport, Guid("00020988-0000-0000-C000-000000000046")]
    public interface Subdocuments
    {
        void AddFromFile(ref object Name, [Optional] ref object ConfirmConversions, [Optional] ref object ReadOnly, [Optional] ref object PasswordDocument,
            [Optional] ref object PasswordTemplate, [Optional] ref object Revert, [Optional] ref object WritePasswordDocument, [Optional] ref object WritePasswordTemplate);
    }

    public class ApplicationClass : Application, Documents, LanguageSettings
    {
        /// <summary> Where PrintOut puts what it prints, and the file that printui's stand-in writes the default printer to. </summary>
        public static readonly string PrintFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "prints");
        static readonly string DefaultPrinterFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".default-printer");

        internal readonly List<DocumentClass> m_documents = new List<DocumentClass>();
        internal DocumentClass m_active;
        internal object m_clipboard;
        internal int m_letters;
        int m_count;
        bool m_visible;
        WinForms.Control m_ui;

        public ApplicationClass()
        {
            // An installed Word has its options key.
            Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Office\" + Version + @"\Word\Options").Close();
        }

        public Documents Documents { get { return this; } }
        public Document ActiveDocument { get { return m_active; } }
        public Window ActiveWindow { get { return m_active == null ? null : m_active.ActiveWindow; } }
        public Selection Selection { get { return m_active == null ? null : m_active.m_selection; } }
        public string Version { get; set; } = "16.0";
        /// <summary> The format of Save As: "" for a Word document (.docx), else the format's name, "Doc" for Word 97-2003. </summary>
        public string DefaultSaveFormat { get; set; } = "";
        /// <summary> The language of Word's user interface. </summary>
        public int LanguageID { get; set; } = 1033;
        public LanguageSettings LanguageSettings { get { return this; } }
        /// <summary>
        /// The Id argument is ignored: every kind of language ID gives the one LanguageID, whereas
        /// Word answers each kind of MsoAppLanguageID on its own.
        /// </summary>
        public int get_LanguageID(MsoAppLanguageID Id) { return LanguageID; }
        public string ActivePrinter { get { return File.Exists(DefaultPrinterFile) ? File.ReadAllText(DefaultPrinterFile).Trim() : ""; } }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; m_documents.ToList().ForEach(d => d.ShowWindow()); }
        }

        /// <summary> Brings Word to the front, which shows it. </summary>
        public void Activate()
        {
            Visible = true;
        }

        public void Quit(ref object SaveChanges)
        {
            object missing = Type.Missing;
            foreach (var doc in m_documents.ToList())
                doc.Close(ref SaveChanges, ref missing, ref missing);
            if (m_ui != null)
                m_ui.BeginInvoke(new Action(WinForms.Application.ExitThread));
        }

        public event ApplicationEvents4_DocumentBeforeSaveEventHandler DocumentBeforeSave;
        public event ApplicationEvents4_DocumentBeforeCloseEventHandler DocumentBeforeClose;
        public event ApplicationEvents4_DocumentBeforePrintEventHandler DocumentBeforePrint;

        readonly HashSet<string> m_raising = new HashSet<string>();

        /// <summary> Raises an event unless its handlers are running: a close or print that they do goes ahead without it. </summary>
        bool Raise(string name, Func<bool> raise)
        {
            if (!m_raising.Add(name))
                return true;
            try { return raise(); }
            finally { m_raising.Remove(name); }
        }

        internal bool BeforeSave(Document doc, bool saveAsUI)
        {
            var cancel = false;
            DocumentBeforeSave?.Invoke(doc, ref saveAsUI, ref cancel);
            return !cancel;
        }

        internal bool BeforeClose(Document doc)
        {
            var cancel = false;
            return Raise("Close", () => { DocumentBeforeClose?.Invoke(doc, ref cancel); return !cancel; });
        }

        internal bool BeforePrint(Document doc)
        {
            var cancel = false;
            return Raise("Print", () => { DocumentBeforePrint?.Invoke(doc, ref cancel); return !cancel; });
        }

        public Document Add(ref object Template, ref object NewTemplate, ref object DocumentType, ref object Visible)
        {
            var doc = new DocumentClass(this, null, "Document" + ++m_count, !(Visible is bool) || (bool)Visible);
            var template = Template as string;
            if (template != null)
                doc.Load(template);
            return Activate(doc);
        }

        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            // A document on a web server is read from a copy fetched first, and keeps its address.
            var name = (string)FileName;
            var url = name.StartsWith("http://") || name.StartsWith("https://") ? new Uri(name) : null;
            var path = url == null ? Path.GetFullPath(name) : Fetch(url);
            var doc = new DocumentClass(this, url == null ? path : name, Path.GetFileName(path), !(Visible is bool) || (bool)Visible);
            doc.Load(path);
            doc.m_readOnly = ReadOnly is bool && (bool)ReadOnly;
            doc.Saved = true;
            return Activate(doc);
        }

        static string Fetch(Uri url)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), Uri.UnescapeDataString(url.Segments.Last()));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var client = new System.Net.WebClient { UseDefaultCredentials = true })
                client.DownloadFile(url, path);
            return path;
        }

        internal DocumentClass Activate(DocumentClass doc)
        {
            if (!m_documents.Contains(doc))
                m_documents.Add(doc);
            m_active = doc;
            doc.ShowWindow();
            return doc;
        }

        internal void Remove(DocumentClass doc)
        {
            m_documents.Remove(doc);
            if (m_active == doc)
                m_active = m_documents.LastOrDefault();
        }

        /// <summary> Runs action on the thread of Word's windows, started on first use. </summary>
        internal void OnUi(Action action)
        {
            if (m_ui == null)
            {
                using (var ready = new ManualResetEvent(false))
                {
                    var thread = new Thread(() =>
                    {
                        m_ui = new WinForms.Control();
                        m_ui.CreateControl();
                        var handle = m_ui.Handle;
                        ready.Set();
                        WinForms.Application.Run();
                    }) { IsBackground = true, Name = "Word windows" };
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    ready.WaitOne();
                }
            }
            if (m_ui.InvokeRequired)
                m_ui.Invoke(action);
            else
                action();
        }
    }

    /// <summary> A piece of a document's text (the main text, a header, a footer) with the ranges that point into it. </summary>
    class Story : HeaderFooter, Shapes
    {
        /// <summary>
        /// A field is text between braces with no braces inside, so a field nested in another is
        /// not found as Word finds it, and plain braces typed in the text count as a field here,
        /// which in Word they do not.
        /// </summary>
        internal static readonly Regex FieldCode = new Regex(@"\{(\s*(\w+)[^{}]*)\}");
        internal readonly DocumentClass m_doc;
        internal readonly WdStoryType m_type;
        internal readonly List<ShapeClass> m_shapes = new List<ShapeClass>();
        internal readonly List<RangeClass> m_ranges = new List<RangeClass>();
        internal string m_text = "";

        internal Story(DocumentClass doc, WdStoryType type)
        {
            m_doc = doc;
            m_type = type;
        }

        public Range Range { get { return NewRange(0, m_text.Length); } }
        public Shapes Shapes { get { return this; } }
        internal bool IsEmpty { get { return m_text.Trim('\r') == "" && m_shapes.Count == 0; } }

        internal RangeClass NewRange(int start, int end)
        {
            var range = new RangeClass(this, start, end);
            m_ranges.Add(range);
            return range;
        }

        /// <summary> Replaces the text from start to end; the ranges after it move, those inside it shrink. </summary>
        internal void Replace(int start, int end, string text)
        {
            m_text = m_text.Substring(0, start) + text + m_text.Substring(end);
            var delta = text.Length - (end - start);
            foreach (var range in m_ranges)
            {
                range.m_start = range.m_start >= end ? range.m_start + delta : Math.Min(range.m_start, start);
                range.m_end = range.m_end >= end ? range.m_end + delta : Math.Min(range.m_end, start);
            }
            m_doc.Changed();
        }

        internal IEnumerable<FieldClass> Fields()
        {
            return FieldCode.Matches(m_text).Cast<Match>().Select(m => new FieldClass(this, m)).ToList();
        }

        /// <summary> The text with each field shown as its result, and the pictures named. </summary>
        internal string Render()
        {
            var text = FieldCode.Replace(m_text, m => new FieldClass(this, m).ResultText);
            return text + string.Concat(m_shapes.Select(s => " [picture " + Path.GetFileName(s.m_file) + " " + Math.Round(s.m_width) + "x" + Math.Round(s.m_height) + "]"));
        }

        public Shape AddPicture(string FileName, ref object LinkToFile, ref object SaveWithDocument, ref object Left,
            ref object Top, ref object Width, ref object Height, ref object Anchor)
        {
            if (!File.Exists(FileName))
                throw new COMException("The file " + FileName + " can't be opened.");
            // Left, Top, Width, Height, LinkToFile and Anchor are ignored here, whereas Word
            // places and sizes the picture by them; the size comes from pixels and resolution, so
            // 300 pixels at 150 dpi gives 300 * 72 / 150 = 144 points.
            using (var image = Image.FromFile(FileName))
                m_shapes.Add(new ShapeClass { m_file = FileName, m_width = image.Width * 72f / image.HorizontalResolution, m_height = image.Height * 72f / image.VerticalResolution });
            m_doc.Changed();
            return m_shapes.Last();
        }
    }

    class RangeClass : Range, Selection
    {
        internal Story m_story;
        internal int m_start, m_end;

        internal RangeClass(Story story, int start, int end)
        {
            m_story = story;
            m_start = start;
            m_end = end;
        }

        public string Text { get { return m_story.m_text.Substring(m_start, m_end - m_start); } }
        public WdStoryType StoryType { get { return m_story.m_type; } }
        public Fields Fields { get { return new ComList(LiveFields()); } }

        /// <summary> As Word's collection is walked: by index over the fields there are now, so a field deleted or unlinked moves the next one into its place. </summary>
        IEnumerable<FieldClass> LiveFields()
        {
            for (var i = 0; ; i++)
            {
                var fields = m_story.Fields().Where(f => f.m_range.m_start >= m_start && f.m_range.m_end <= m_end).ToList();
                if (i >= fields.Count)
                    yield break;
                yield return fields[i];
            }
        }

        public void Select()
        {
            m_story.m_doc.m_selection.Set(m_story, m_start, m_end);
        }

        public void Copy()
        {
            var whole = m_start == 0 && m_end == m_story.m_text.Length;
            m_story.m_doc.m_app.m_clipboard = Tuple.Create(Text, whole ? m_story.m_shapes.ToList() : new List<ShapeClass>());
        }

        public void Paste()
        {
            var clip = m_story.m_doc.m_app.m_clipboard as Tuple<string, List<ShapeClass>>;
            if (clip == null)
                return;
            m_story.m_shapes.AddRange(clip.Item2.Select(s => (ShapeClass)s.MemberwiseCopy()));
            m_story.Replace(m_start, m_end, clip.Item1);
        }

        internal void Set(Story story, int start, int end)
        {
            m_story.m_ranges.Remove(this);
            story.m_ranges.Add(this);
            m_story = story;
            m_start = start;
            m_end = end;
        }

        /// <summary> HomeKey and EndKey: to the start or end of the story, or of the line, where the end takes in the paragraph mark. </summary>
        int Move(object unit, object extend, bool home)
        {
            var text = m_story.m_text;
            var next = text.IndexOf('\r', m_end);
            int at;
            if (unit is WdUnits && (WdUnits)unit == WdUnits.wdLine)
                at = home ? (m_start == 0 ? 0 : text.LastIndexOf('\r', m_start - 1) + 1) : next < 0 ? text.Length : next + 1;
            else
                at = home ? 0 : text.Length;
            if (extend is WdMovementType && (WdMovementType)extend == WdMovementType.wdExtend)
            {
                if (home) m_start = at; else m_end = at;
            }
            else
                m_start = m_end = at;
            // Returns 0 whatever the move, unlike Word, whose HomeKey and EndKey return how many
            // characters the selection moved.
            return 0;
        }

        public int HomeKey(ref object Unit, ref object Extend) { return Move(Unit, Extend, true); }
        public int EndKey(ref object Unit, ref object Extend) { return Move(Unit, Extend, false); }

        public int Delete(ref object Unit, ref object Count)
        {
            // Unit is ignored, so Count always counts characters, whereas Word also deletes by
            // words, sentences or paragraphs.
            var end = m_start < m_end ? m_end : Math.Min(m_start + (Count is int ? (int)Count : 1), m_story.m_text.Length);
            var deleted = end - m_start;
            m_story.Replace(m_start, end, "");
            return deleted;
        }
    }

    class FieldClass : Field, MailMergeField
    {
        internal readonly RangeClass m_range, m_code;
        readonly string m_keyword;

        internal FieldClass(Story story, Match match)
        {
            m_range = story.NewRange(match.Index, match.Index + match.Length);
            m_code = story.NewRange(match.Groups[1].Index, match.Groups[1].Index + match.Groups[1].Length);
            m_keyword = match.Groups[2].Value.ToUpperInvariant();
        }

        public WdFieldType Type
        {
            get
            {
                switch (m_keyword)
                {
                    case "MERGEFIELD": return WdFieldType.wdFieldMergeField;
                    case "IF": return WdFieldType.wdFieldIf;
                    case "INCLUDETEXT": return WdFieldType.wdFieldIncludeText;
                    case "CREATEDATE": return WdFieldType.wdFieldCreateDate;
                    // Only these four keywords are told apart; any other field, such as DATE or
                    // PAGE, gives wdFieldEmpty here, unlike Word, which gives each its own type.
                    default: return WdFieldType.wdFieldEmpty;
                }
            }
        }

        public Range Code { get { return m_code; } }
        /// <summary>
        /// A detached copy: pasting into it leaves the document as it is, unlike Word, whose Result
        /// lies in the document.
        /// </summary>
        public Range Result { get { return new Story(m_range.m_story.m_doc, WdStoryType.wdMainTextStory) { m_text = ResultText }.Range; } }

        internal string MergeName
        {
            get { var m = Regex.Match(m_code.Text, @"MERGEFIELD\s+(""([^""]*)""|(\S+))", RegexOptions.IgnoreCase); return m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value; }
        }

        /// <summary> A merge field shows its value from the data source's first record when the merged data is shown, else «name». </summary>
        internal string ResultText
        {
            get
            {
                var doc = m_range.m_story.m_doc;
                if (Type == WdFieldType.wdFieldCreateDate)
                    return doc.m_created.ToShortDateString();
                if (Type != WdFieldType.wdFieldMergeField)
                    return "";
                var record = doc.m_viewFieldCodes == 0 ? doc.Record() : null;
                string value;
                return record == null ? "«" + MergeName + "»" : record.TryGetValue(MergeName, out value) ? value : "";
            }
        }

        public void Select() { m_range.Select(); }
        public void Delete() { m_range.m_story.Replace(m_range.m_start, m_range.m_end, ""); }
        public void Unlink() { m_range.m_story.Replace(m_range.m_start, m_range.m_end, ResultText); }
    }

    class ShapeClass : Shape, WrapFormat
    {
        internal string m_file;
        internal float m_width, m_height;

        public MsoTriState LockAspectRatio { get; set; }
        public float Left { get; set; }
        public float Top { get; set; }
        public WrapFormat WrapFormat { get { return this; } }
        public WdRelativeHorizontalPosition RelativeHorizontalPosition { get; set; }
        public WdRelativeVerticalPosition RelativeVerticalPosition { get; set; }
        public int AllowOverlap { get; set; }
        public WdWrapSideType Side { get; set; }
        public WdWrapType Type { get; set; }
        public MsoZOrderCmd ZOrderCmd { get; private set; }

        public float Height
        {
            get { return m_height; }
            set { if (LockAspectRatio == MsoTriState.msoTrue) m_width *= value / m_height; m_height = value; }
        }

        public float Width
        {
            get { return m_width; }
            set { if (LockAspectRatio == MsoTriState.msoTrue) m_height *= value / m_width; m_width = value; }
        }

        public void ZOrder(MsoZOrderCmd ZOrderCmd) { this.ZOrderCmd = ZOrderCmd; }
        internal object MemberwiseCopy() { return MemberwiseClone(); }
    }

    class ComList : Fields, MailMergeFields, StoryRanges
    {
        readonly IEnumerable m_items;
        internal ComList(IEnumerable items) { m_items = items; }
        public IEnumerator GetEnumerator() { return m_items.GetEnumerator(); }
    }

    /// <summary> A document property, reached by name through Item, Value, Delete and Add as Office's DocumentProperties are. </summary>
    public class DocumentPropertiesClass : DocumentProperties
    {
        readonly Dictionary<object, DocumentPropertyClass> m_items = new Dictionary<object, DocumentPropertyClass>();
        readonly DocumentClass m_doc;

        internal DocumentPropertiesClass(DocumentClass doc, params object[] builtIn)
        {
            m_doc = doc;
            foreach (var name in builtIn)
                m_items[name] = m_items[name.ToString().Replace("wdProperty", "")] = new DocumentPropertyClass(this, name, "");
        }

        public DocumentPropertyClass this[object Index]
        {
            get
            {
                DocumentPropertyClass item;
                if (!m_items.TryGetValue(Index, out item))
                    throw new ArgumentException("Invalid procedure call or argument: " + Index);
                return item;
            }
        }

        /// <summary>
        /// LinkToContent and Type are ignored here, so a property linked to content keeps the Value
        /// given, unlike Word.
        /// </summary>
        public DocumentPropertyClass Add(string Name, bool LinkToContent, MsoDocProperties Type, object Value)
        {
            m_doc.Changed();
            return m_items[Name] = new DocumentPropertyClass(this, Name, Value);
        }

        internal void Remove(object name)
        {
            m_items.Remove(name);
            m_doc.Changed();
        }

        DocumentProperty DocumentProperties.this[object Index] { get { return this[Index]; } }

        public class DocumentPropertyClass : DocumentProperty
        {
            readonly DocumentPropertiesClass m_owner;
            readonly object m_name;
            object m_value;

            internal DocumentPropertyClass(DocumentPropertiesClass owner, object name, object value)
            {
                m_owner = owner;
                m_name = name;
                m_value = value;
            }

            public object Value
            {
                get { return m_value; }
                set { m_value = value; m_owner.m_doc.Changed(); }
            }

            public void Delete() { m_owner.Remove(m_name); }
        }
    }

    public class DocumentClass : Document, MailMerge, Window, View, Sections, Section, PageSetup, Subdocuments
    {
        internal readonly ApplicationClass m_app;
        internal readonly Story m_main;
        internal readonly Story[] m_headers, m_footers;
        internal readonly RangeClass m_selection;
        internal readonly DateTime m_created = DateTime.Now;
        internal int m_viewFieldCodes = -1;
        internal bool m_readOnly;
        string m_path, m_name, m_caption, m_dataSource;
        WdSaveFormat m_format = WdSaveFormat.wdFormatRTF;
        WdMailMergeMainDocType m_mainType = WdMailMergeMainDocType.wdNotAMergeDocument;
        bool m_visible, m_loading;
        DocumentWindow m_window;
        readonly DocumentPropertiesClass m_builtIn, m_custom;

        internal DocumentClass(ApplicationClass app, string path, string name, bool visible)
        {
            m_app = app;
            m_path = path;
            m_name = name;
            m_visible = visible;
            m_main = new Story(this, WdStoryType.wdMainTextStory);
            m_headers = new[] { new Story(this, WdStoryType.wdPrimaryHeaderStory), new Story(this, WdStoryType.wdFirstPageHeaderStory) };
            m_footers = new[] { new Story(this, WdStoryType.wdPrimaryFooterStory), new Story(this, WdStoryType.wdFirstPageFooterStory) };
            m_selection = m_main.NewRange(0, 0);
            // Title is the only built-in property here; Word has many more, such as Author and
            // Subject, so asking for those throws.
            m_builtIn = new DocumentPropertiesClass(this, WdBuiltInProperty.wdPropertyTitle);
            m_custom = new DocumentPropertiesClass(this);
            Saved = true;
        }

        IEnumerable<Story> Stories { get { return new[] { m_main }.Concat(m_headers).Concat(m_footers); } }

        public string FullName { get { return m_path ?? m_name; } }
        public string Name { get { return m_name; } }
        public bool Saved { get; set; }
        public Application Application { get { return m_app; } }
        public Window ActiveWindow { get { return this; } }
        public MailMerge MailMerge { get { return this; } }
        public StoryRanges StoryRanges { get { return new ComList(Stories.Where(s => s == m_main || !s.IsEmpty).Select(s => s.Range).ToList()); } }
        public Sections Sections { get { return this; } }
        public PageSetup PageSetup { get { return this; } }
        public Subdocuments Subdocuments { get { return this; } }
        public object BuiltInDocumentProperties { get { return m_builtIn; } }
        public object CustomDocumentProperties { get { return m_custom; } }

        internal void Changed()
        {
            if (m_loading)
                return;
            Saved = false;
            if (m_window != null)
                m_app.OnUi(() => m_window.ShowText());
        }

        /// <summary> Makes it the active document and brings Word and the document's window, shown, to the front. </summary>
        public void Activate()
        {
            m_app.Activate(this);
            m_visible = true;
            m_app.Visible = true;
            if (m_window != null)
                m_app.OnUi(() => m_window.Activate());
        }

        // Window and View
        View Window.View { get { return this; } }
        public string Caption { get { return m_caption ?? m_name + " - Word"; } set { m_caption = value; ShowWindow(); } }
        /// <summary>
        /// WindowState, the view Type and ShowFieldCodes are only stored: the window looks the same
        /// whatever they hold.
        /// </summary>
        public WdWindowState WindowState { get; set; }
        public WdViewType Type { get; set; } = WdViewType.wdPrintView;
        public bool ShowFieldCodes { get; set; }

        public bool Visible
        {
            get { return m_visible; }
            set { m_visible = value; ShowWindow(); }
        }

        internal void ShowWindow()
        {
            var show = m_visible && m_app.Visible && m_app.m_documents.Contains(this);
            if (m_window == null && !show)
                return;
            m_app.OnUi(() =>
            {
                if (m_window == null)
                    m_window = new DocumentWindow(this);
                m_window.Text = Caption;
                m_window.ShowText();
                if (show) m_window.Show(); else m_window.Hide();
            });
        }

        internal string MainText
        {
            get { return m_main.m_text; }
            set { if (value != m_main.m_text) m_main.Replace(0, m_main.m_text.Length, value); }
        }

        // Section, PageSetup
        Section Sections.this[int Index] { get { if (Index != 1) throw new COMException("The requested member of the collection does not exist."); return this; } }
        public HeadersFooters Headers { get { return new HeaderFooterPair(m_headers); } }
        public HeadersFooters Footers { get { return new HeaderFooterPair(m_footers); } }
        public int DifferentFirstPageHeaderFooter { get; set; }
        public WdPaperTray FirstPageTray { get; set; }
        public WdPaperTray OtherPagesTray { get; set; }
        /// <summary>
        /// Always A4 in points (841.9 by 595.3), unlike Word, which gives the document's own page
        /// size; a document here also has a single section, so Sections takes only index 1, whereas
        /// a Word document may hold many.
        /// </summary>
        public float PageHeight { get { return 841.9f; } }
        public float PageWidth { get { return 595.3f; } }

        class HeaderFooterPair : HeadersFooters
        {
            readonly Story[] m_stories;
            internal HeaderFooterPair(Story[] stories) { m_stories = stories; }
            public HeaderFooter this[WdHeaderFooterIndex Index] { get { return m_stories[(int)Index - 1]; } }
        }

        // MailMerge
        public WdMailMergeMainDocType MainDocumentType
        {
            get { return m_mainType; }
            set { m_mainType = value; if (value == WdMailMergeMainDocType.wdNotAMergeDocument) m_dataSource = null; Changed(); }
        }

        public WdMailMergeState State
        {
            get
            {
                return m_mainType == WdMailMergeMainDocType.wdNotAMergeDocument ? WdMailMergeState.wdNormalDocument
                    : m_dataSource == null ? WdMailMergeState.wdMainDocumentOnly : WdMailMergeState.wdMainAndDataSource;
            }
        }

        public WdMailMergeDestination Destination { get; set; }
        public int ViewMailMergeFieldCodes { get { return m_viewFieldCodes; } set { m_viewFieldCodes = value; } }
        MailMergeFields MailMerge.Fields { get { return new ComList(m_main.Fields().Where(f => f.Type == WdFieldType.wdFieldMergeField).ToList()); } }

        public void OpenDataSource(string Name, ref object Format, ref object ConfirmConversions, ref object ReadOnly,
            ref object LinkToSource, ref object AddToRecentFiles, ref object PasswordDocument, ref object PasswordTemplate,
            ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate, ref object Connection,
            ref object SQLStatement, ref object SQLStatement1, ref object OpenExclusive, ref object SubType)
        {
            if (!File.Exists(Name))
                throw new COMException("Word could not open the data source " + Name);
            if (m_mainType == WdMailMergeMainDocType.wdNotAMergeDocument)
                m_mainType = WdMailMergeMainDocType.wdFormLetters;
            m_dataSource = Path.GetFullPath(Name);
            Changed();
        }

        /// <summary> The data source's first record by field name, or null when there is none. </summary>
        internal Dictionary<string, string> Record()
        {
            if (m_dataSource == null || !File.Exists(m_dataSource))
                return null;
            var lines = File.ReadAllLines(m_dataSource).Where(l => l.Trim() != "").ToArray();
            if (lines.Length < 2)
                return null;
            var separator = lines[0].Contains('\t') ? '\t' : lines[0].Contains(';') ? ';' : ',';
            Func<string, string[]> split = l => l.Split(separator).Select(v => v.Trim().Trim('"')).ToArray();
            var names = split(lines[0]);
            var values = split(lines[1]);
            // Only the first record of a delimited text file is read, whereas Word reads other
            // kinds of data source and can move through all their records.
            return names.Select((n, i) => new { n, v = i < values.Length ? values[i] : "" }).GroupBy(x => x.n).ToDictionary(g => g.Key, g => g.First().v, StringComparer.OrdinalIgnoreCase);
        }

        /// <summary> Form letters to a new document: a copy with every merge field replaced by the first record's value; it becomes the active document. </summary>
        public void Execute(ref object Pause)
        {
            // Only the first record is merged, so one letter results, unlike Word, which writes a
            // letter for each record; Pause is ignored.
            var record = Record();
            if (m_mainType == WdMailMergeMainDocType.wdNotAMergeDocument || record == null)
                throw new COMException("This method or property is not available because the document is not a mail merge main document with a data source.");
            var letters = new DocumentClass(m_app, null, "Letters" + ++m_app.m_letters, true) { m_loading = true };
            foreach (var pair in Stories.Zip(letters.Stories, Tuple.Create))
            {
                pair.Item2.m_text = Story.FieldCode.Replace(pair.Item1.m_text, m =>
                {
                    var field = new FieldClass(pair.Item1, m);
                    string value;
                    return field.Type != WdFieldType.wdFieldMergeField ? m.Value : record.TryGetValue(field.MergeName, out value) ? value : "";
                });
                pair.Item2.m_shapes.AddRange(pair.Item1.m_shapes);
            }
            letters.DifferentFirstPageHeaderFooter = DifferentFirstPageHeaderFooter;
            letters.m_loading = false;
            letters.Saved = false;
            m_app.Activate(letters);
        }

        // Subdocuments
        public void AddFromFile(ref object Name, ref object ConfirmConversions, ref object ReadOnly, ref object PasswordDocument,
            ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument, ref object WritePasswordTemplate)
        {
            // The file's main text is inserted at the selection as plain text: no subdocument
            // remains and the file's headers, footers and pictures are dropped, unlike Word, which
            // adds a subdocument.
            var sub = new DocumentClass(m_app, null, "", false);
            sub.Load((string)Name);
            var at = m_selection.m_story == m_main ? m_selection.m_start : m_main.m_text.Length;
            var text = (at > 0 && m_main.m_text[at - 1] != '\r' ? "\r" : "") + sub.m_main.m_text;
            m_main.Replace(at, at, text);
        }

        // Files
        internal void Load(string path)
        {
            if (!File.Exists(path))
                throw new COMException("Sorry, we couldn't find your file. Was it moved, renamed, or deleted? (" + path + ")");
            m_loading = true;
            var text = File.ReadAllText(path);
            if (text.StartsWith(@"{\rtf"))
                Rtf.Read(text, this);
            else
            {
                m_main.m_text = text.Replace("\r\n", "\r").Replace('\n', '\r');
                m_format = WdSaveFormat.wdFormatText;
            }
            m_loading = false;
        }

        internal void LoadSettings(bool titlePage, bool mainLetters, string dataSource)
        {
            DifferentFirstPageHeaderFooter = titlePage ? -1 : 0;
            m_mainType = mainLetters ? WdMailMergeMainDocType.wdFormLetters : WdMailMergeMainDocType.wdNotAMergeDocument;
            m_dataSource = dataSource;
        }

        /// <summary> Headers, the main text and footers as they print: each field as its result, the pictures named. </summary>
        internal string Render()
        {
            var parts = new List<string>();
            var first = DifferentFirstPageHeaderFooter != 0;
            Action<Story, string> add = (s, label) => { if (!s.IsEmpty) parts.Add(label + ": " + s.Render().Replace('\r', ' ').Trim()); };
            if (first) add(m_headers[1], "Header (first page)");
            add(m_headers[0], first ? "Header (other pages)" : "Header");
            parts.Add(m_main.Render().Replace("\r", Environment.NewLine).TrimEnd());
            if (first) add(m_footers[1], "Footer (first page)");
            add(m_footers[0], first ? "Footer (other pages)" : "Footer");
            return string.Join(Environment.NewLine, parts) + Environment.NewLine;
        }

        /// <summary>
        /// A PDF holds text only: a saved plain text file is exported as it is, anything else as
        /// Render's text, with none of Word's layout; every format but PDF and text, .doc, .docx or
        /// a template alike, is written as RTF, unlike Word, which writes each format's own file.
        /// </summary>
        void Write(string path, WdSaveFormat format)
        {
            if (format == WdSaveFormat.wdFormatPDF && Saved && m_path != null && m_format == WdSaveFormat.wdFormatText)
                Pdf.Export(m_path, path);
            else if (format == WdSaveFormat.wdFormatPDF)
            {
                var text = Path.GetTempFileName() + ".txt";
                File.WriteAllText(text, Render());
                try { Pdf.Export(text, path); }
                finally { File.Delete(text); }
            }
            else if (format == WdSaveFormat.wdFormatText)
                File.WriteAllText(path, m_main.m_text.Replace("\r", Environment.NewLine));
            else
                File.WriteAllText(path, Rtf.Write(this, DifferentFirstPageHeaderFooter != 0, m_mainType != WdMailMergeMainDocType.wdNotAMergeDocument, m_dataSource), Encoding.ASCII);
        }

        public void Save()
        {
            Save(m_path == null);
        }

        /// <summary> Saves to the document's file; Save As, and Save of a new document, ask for one first. </summary>
        internal void Save(bool saveAsUI)
        {
            if (!m_app.BeforeSave(this, saveAsUI))
                return;
            var path = m_path;
            if (saveAsUI)
                using (var dialog = new WinForms.SaveFileDialog { FileName = m_name, Filter = "Word Document|*.rtf;*.doc;*.docx|Plain Text|*.txt" })
                {
                    if (dialog.ShowDialog() != WinForms.DialogResult.OK)
                        return;
                    path = dialog.FileName;
                }
            Save(path, m_format);
        }

        void Save(string path, WdSaveFormat format)
        {
            if (m_readOnly && path == m_path)
                throw new COMException("This file is read-only: " + path);
            Write(path, format);
            if (format == WdSaveFormat.wdFormatPDF)
                return;
            m_path = Path.GetFullPath(path);
            m_name = Path.GetFileName(path);
            m_format = format;
            m_readOnly = false;
            Saved = true;
            ShowWindow();
        }

        public void SaveAs(ref object FileName, ref object FileFormat, ref object LockComments, ref object Password,
            ref object AddToRecentFiles, ref object WritePassword, ref object ReadOnlyRecommended, ref object EmbedTrueTypeFonts,
            ref object SaveNativePictureFormat, ref object SaveFormsData, ref object SaveAsAOCELetter, ref object Encoding,
            ref object InsertLineBreaks, ref object AllowSubstitutions, ref object LineEnding, ref object AddBiDiMarks)
        {
            if (!m_app.BeforeSave(this, false))
                return;
            var format = FileFormat is WdSaveFormat || FileFormat is int ? (WdSaveFormat)Convert.ToInt32(FileFormat) : m_format;
            Save(FileName as string ?? FullName, format);
        }

        /// <summary> Closes the document, saving it first only when SaveChanges is true (wdSaveChanges). </summary>
        public void Close(ref object SaveChanges, ref object OriginalFormat, ref object RouteDocument)
        {
            if (!m_app.m_documents.Contains(this) || !m_app.BeforeClose(this))
                return;
            // Only true or wdSaveChanges (-1) saves; left out or wdPromptToSaveChanges (-2) closes
            // without asking and loses unsaved changes, unlike Word, which asks the user.
            if (SaveChanges is bool && (bool)SaveChanges || SaveChanges is int && (int)SaveChanges == -1)
                Save();
            m_app.Remove(this);
            if (m_window != null)
                m_app.OnUi(() => { m_window.m_closed = true; m_window.Close(); m_window = null; });
        }

        public void PrintOut(ref object Background, ref object Append, ref object Range, ref object OutputFileName,
            ref object From, ref object To, ref object Item, ref object Copies, ref object Pages,
            ref object PageType, ref object PrintToFile, ref object Collate, ref object ActivePrinterMacGX,
            ref object ManualDuplexPrint, ref object PrintZoomColumn, ref object PrintZoomRow,
            ref object PrintZoomPaperWidth, ref object PrintZoomPaperHeight)
        {
            if (!m_app.BeforePrint(this))
                return;
            // Nothing reaches a printer: a numbered text file in PrintFolder, "0004 Name.txt" when
            // three files are there, holds the printer, trays, copies and rendered text;
            // Background, Range, From, To, Pages, OutputFileName, PrintToFile and the rest are
            // ignored, unlike Word, which honours them.
            Directory.CreateDirectory(ApplicationClass.PrintFolder);
            var file = Path.Combine(ApplicationClass.PrintFolder, (Directory.GetFiles(ApplicationClass.PrintFolder).Length + 1).ToString("D4") + " " + Path.GetFileNameWithoutExtension(m_name) + ".txt");
            File.WriteAllText(file, "Printer: " + m_app.ActivePrinter + Environment.NewLine
                + "First page tray: " + (int)FirstPageTray + Environment.NewLine + "Other pages tray: " + (int)OtherPagesTray + Environment.NewLine
                + "Copies: " + (Copies is int ? (int)Copies : 1) + Environment.NewLine + Environment.NewLine + Render());
        }
    }

    /// <summary> The RTF that Word reads and writes, as far as the stand-in keeps a document. </summary>
    static class Rtf
    {
        static readonly string[] Parts = { "header", "headerf", "footer", "footerf" };

        static string Escape(string text)
        {
            var sb = new StringBuilder();
            foreach (var c in text)
                sb.Append(c == '\\' || c == '{' || c == '}' ? "\\" + c : c == '\r' ? "\\par\r\n" : c > 127 ? "\\u" + (short)c + "?" : c.ToString());
            return sb.ToString();
        }

        static string Story(Story story)
        {
            var sb = new StringBuilder();
            var at = 0;
            foreach (Match m in Office.Interop.Word.Story.FieldCode.Matches(story.m_text))
            {
                sb.Append(Escape(story.m_text.Substring(at, m.Index - at)));
                sb.Append(@"{\field{\*\fldinst " + Escape(m.Groups[1].Value) + @"}{\fldrslt " + Escape(new FieldClass(story, m).ResultText) + "}}");
                at = m.Index + m.Length;
            }
            sb.Append(Escape(story.m_text.Substring(at)));
            foreach (var shape in story.m_shapes)
                sb.Append(@"{\field{\*\fldinst INCLUDEPICTURE " + Escape("\"" + shape.m_file + "\" \\d") + "}}");
            return sb.ToString();
        }

        /// <summary>
        /// Only text, fields, headers, footers, pictures as INCLUDEPICTURE links and the mail merge
        /// settings are written; the fonts, styles and other formatting that Word's RTF keeps are
        /// lost.
        /// </summary>
        internal static string Write(DocumentClass doc, bool titlePage, bool mainLetters, string dataSource)
        {
            var sb = new StringBuilder(@"{\rtf1\ansi\deff0" + (titlePage ? @"\titlepg" : ""));
            if (mainLetters)
                sb.Append(@"{\*\mailmerge\mmmaintypeletters" + (dataSource == null ? "" : @"{\*\mmdatasource " + Escape(dataSource) + "}") + "}");
            var stories = new[] { doc.m_headers[0], doc.m_headers[1], doc.m_footers[0], doc.m_footers[1] };
            for (int i = 0; i < 4; i++)
                if (!stories[i].IsEmpty)
                    sb.Append(@"{\" + Parts[i] + " " + Story(stories[i]) + "}\r\n");
            return sb.Append(Story(doc.m_main)).Append("}\r\n").ToString();
        }

        /// <summary> Reads text, fields (as their codes), headers, footers and the settings; skips what it does not know. </summary>
        internal static void Read(string rtf, DocumentClass doc)
        {
            // Formatting is dropped likewise, and pictures and field results are skipped, so a
            // field comes back as its code only.
            var stories = new[] { doc.m_headers[0], doc.m_headers[1], doc.m_footers[0], doc.m_footers[1] };
            var texts = new Dictionary<object, StringBuilder> { { doc.m_main, new StringBuilder() }, { "mmdatasource", new StringBuilder() } };
            foreach (var s in stories) texts[s] = new StringBuilder();
            var stack = new Stack<Tuple<object, bool>>();
            object dest = doc.m_main;
            bool field = false, starred = false, titlePage = false, letters = false, skip = false;
            var token = new Regex(@"\\([a-z]+)(-?\d+)? ?|\\'([0-9a-f]{2})|\\([\\{}*])|([{}])|[\r\n]|([^\\{}\r\n]+)");
            for (var m = token.Match(rtf); m.Success; m = m.NextMatch())
            {
                var sb = dest == null ? null : texts[dest];
                if (m.Groups[6].Success) { sb?.Append(skip ? m.Value.Substring(1) : m.Value); skip = false; continue; }
                skip = false;
                if (m.Groups[5].Value == "{") { stack.Push(Tuple.Create(dest, field)); field = false; }
                else if (m.Groups[5].Value == "}") { if (field) sb?.Append('}'); var top = stack.Pop(); dest = top.Item1; field = top.Item2; }
                else if (m.Groups[3].Success) { if (sb != null) sb.Append(Encoding.GetEncoding(1252).GetString(new[] { Convert.ToByte(m.Groups[3].Value, 16) })); }
                else if (m.Groups[4].Value == "*") starred = true;
                else if (m.Groups[4].Success) { if (sb != null) sb.Append(m.Groups[4].Value); }
                else if (m.Groups[1].Success)
                {
                    var word = m.Groups[1].Value;
                    var part = Array.IndexOf(Parts, word == "headerr" ? "header" : word == "footerr" ? "footer" : word);
                    if (word == "fldinst" && dest != null) { texts[dest].Append('{'); field = true; }
                    else if (word == "mmdatasource") dest = "mmdatasource";
                    else if (part >= 0) dest = stories[part];
                    else if (word == "titlepg") titlePage = true;
                    else if (word == "mmmaintypeletters") letters = true;
                    else if (starred || word == "fldrslt" || word == "fonttbl" || word == "colortbl" || word == "stylesheet" || word == "info" || word == "pict") dest = null;
                    else if (word == "par" || word == "line") sb?.Append('\r');
                    else if (word == "tab") sb?.Append('\t');
                    else if (word == "u") { sb?.Append((char)(short)int.Parse(m.Groups[2].Value)); skip = true; }
                    starred = false;
                }
            }
            doc.m_main.m_text = texts[doc.m_main].ToString();
            foreach (var s in stories) s.m_text = texts[s].ToString();
            var source = texts["mmdatasource"].ToString();
            doc.LoadSettings(titlePage, letters, source == "" ? null : source);
        }
    }

    /// <summary> The window of a visible document: its text, which the user may edit, and Save, Save As, Print and Close. </summary>
    class DocumentWindow : WinForms.Form
    {
        readonly DocumentClass m_doc;
        readonly WinForms.TextBox m_text = new WinForms.TextBox { Multiline = true, Dock = WinForms.DockStyle.Fill, ScrollBars = WinForms.ScrollBars.Vertical, Name = "Text" };
        internal bool m_closed;
        bool m_showing;

        internal DocumentWindow(DocumentClass doc)
        {
            m_doc = doc;
            Size = new Size(640, 480);
            var tools = new WinForms.ToolStrip { Dock = WinForms.DockStyle.Top };
            tools.Items.Add("Save", null, (s, e) => m_doc.Save());
            tools.Items.Add("Save As", null, (s, e) => m_doc.Save(true));
            tools.Items.Add("Print", null, (s, e) => ((_Document)m_doc).PrintOut());
            tools.Items.Add("Close", null, (s, e) => Close());
            m_text.TextChanged += (s, e) => { if (!m_showing) m_doc.MainText = m_text.Text.Replace("\r\n", "\r").Replace('\n', '\r'); };
            Controls.Add(m_text);
            Controls.Add(tools);
        }

        internal void ShowText()
        {
            // The window shows the main text as stored, each field as its code in braces and no
            // headers, footers or pictures, whereas Word shows field results unless field codes
            // are asked for.
            var text = m_doc.MainText.Replace("\r", Environment.NewLine);
            if (m_text.Text == text)
                return;
            m_showing = true;
            m_text.Text = text;
            m_showing = false;
        }

        /// <summary> The user's close goes through the document's Close, whose BeforeClose handlers may keep it open. </summary>
        protected override void OnFormClosing(WinForms.FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (m_closed)
                return;
            e.Cancel = true;
            BeginInvoke(new Action(() => ((_Document)m_doc).Close()));
        }
    }
}
