/*
 * Declares the COM contracts that clients use to reach this library. Dual interfaces cover a
 * string collection, a pattern-matching object with its match, group and capture enumerators, user
 * access entries and a set of Word document operations, and one IDispatch-only interface carries
 * document events. Each public interface has a fixed Guid and explicit DispIds, which late-bound
 * callers resolve at run time, so these values and the member order of the dual interfaces must
 * stay stable once clients depend on them. A second namespace holds internal types: an execution
 * mode and the writer and reader halves of a queue.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using Ralberel.Zalsalor.WordAutomation.STA;

namespace Ralberel.Zalsalor.WordAutomation
{
    #region IStringCollection

    /// <summary>
    /// Extends IEnumerable, whose GetEnumerator COM interop exposes as DISPID_NEWENUM, so script
    /// clients can loop over the collection with For Each. The leading underscore in the name is
    /// not CLS-compliant, and CLSCompliant(false) keeps the compiler from warning about it here and
    /// on every interface below.
    /// </summary>
    [ComVisible(true)]
    [Guid("49A33B8A-D483-4C92-A1DC-7135F5D73F16")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.CLSCompliant(false)]
    public interface _IStringCollection : IEnumerable
    {
        [DispId(1)]
        void Add([In] string item);

        [DispId(2)]
        void Remove([In] string item);
    }

    #endregion IStringCollection

    #region RegularGroup

    /// <summary>
    /// A hand-written enumerator shape rather than IEnumerator: Current, MoveNext and Reset plus a
    /// Count. Current is typed as the concrete RegularGroup class, so a COM caller can only use the
    /// result if that class is itself COM-visible.
    /// </summary>
    [ComVisible(true)]
    [Guid("590A791F-87EE-4874-B006-812F00E9D7DF")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.CLSCompliant(false)]
    public interface _IRegularGroupEnumerator
    {
        [DispId(1)]
        RegularGroup Current { get; }

        [DispId(2)]
        bool MoveNext();

        [DispId(3)]
        void Reset();

        [DispId(4)]
        int Count { get; }
    }

    #endregion RegularGroup

    #region RegularMatch

    /// <summary>
    /// DispIds run 1–4, 33–34 and 65–66 rather than consecutively. Late-bound callers bind to these
    /// numbers, so a new member needs an unused id and existing ids must not be renumbered.
    /// </summary>
    [ComVisible(true)]
    [Guid("44DD0A83-08EF-4C41-A784-448A2EAF5142")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.CLSCompliant(false)]
    public interface _IRegularMatch
    {
        [DispId(1)]
        int Index { get; }

        [DispId(2)]
        int Length { get; }

        [DispId(3)]
        string Value { get; }

        /// <summary>
        /// dest is marshaled as a bare IUnknown pointer, so the signature does not fix which COM
        /// interface the object must offer; the implementation has to query for it.
        /// </summary>
        [DispId(4)]
        void WriteValueStream([MarshalAs(UnmanagedType.IUnknown)] object dest);

        [DispId(33)]
        bool Success { get; }

        [DispId(34)]
        RegularCaptureEnumerator Captures { get; }

        [DispId(65)]
        RegularMatch NextMatch();

        [DispId(66)]
        RegularGroupEnumerator Groups { get; }
    }

    #endregion RegularMatch

    #region StringEnumerator

    /// <summary>
    /// Same Current, MoveNext, Reset and Count layout and DispIds as the group enumerator, but it
    /// yields plain strings.
    /// </summary>
    [ComVisible(true)]
    [Guid("5F37A7A6-78B9-4413-B24E-E04AB2D3FD83")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.CLSCompliant(false)]
    public interface _IStringEnumerator
    {
        [DispId(1)]
        string Current { get; }

        [DispId(2)]
        bool MoveNext();

        [DispId(3)]
        void Reset();

        [DispId(4)]
        int Count { get; }
    }

    #endregion StringEnumerator

    #region UserAccess

    [ComVisible(true)]
    [Guid("E4F09171-887D-47BF-9887-B44210621251")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.CLSCompliant(false)]
    public interface _IUserAccess
    {
        [DispId(1)]
        string Element { get; }

        [DispId(2)]
        string Rights { get; }
    }

    /// <summary>
    /// Unlike the other enumerators in this file, this one has no Count member.
    /// </summary>
    [ComVisible(true)]
    [Guid("1E7BFAD0-D267-4A87-A40A-6424C09564BB")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.CLSCompliant(false)]
    public interface _IUserAccessEnumerator
    {
        [DispId(1)]
        UserAccess Current { get; }

        [DispId(2)]
        bool MoveNext();

        [DispId(3)]
        void Reset();
    }

    #endregion UserAccess

    #region Word

    /// <summary>
    /// Declared InterfaceIsIDispatch rather than dual, so calls arrive only through
    /// IDispatch::Invoke and are matched by DispId. An event handler on the client side depends on
    /// these three DispIds and the DocInfo parameter staying as they are.
    /// </summary>
    [ComVisible(true)]
    [Guid("B956B293-AA3A-4F4A-8D71-4B3090857A22")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [System.CLSCompliant(false)]
    public interface _IWordApplicationEvents
    {
        [DispId(1)]
        void DocumentSaved(DocInfo docInfo);

        [DispId(2)]
        void DocumentBeforePrint(DocInfo docInfo);

        [DispId(3)]
        void DocumentBeforeClose(DocInfo docInfo);
    }

    /// <summary>
    /// Dual interface: early-bound clients call through vtable slots in declaration order and
    /// late-bound ones by DispId. New members therefore go at the end with the next id, 25, rather
    /// than being inserted or reordered.
    /// </summary>
    [ComVisible(true)]
    [Guid("33240AC8-6138-4432-992A-F0CC2E2E3AA4")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.CLSCompliant(false)]
    public interface _IWordApplication
    {
        /// <summary>
        /// [Optional] marks parameters a COM caller may leave out; in every method here they come
        /// after all the required ones.
        /// </summary>
        [DispId(1)]
        AutomationResult EditMergeTemplate(string documentId, string mergeDataSourceFilename, string caption,
            [Optional] int saveFormat);

        [DispId(2)]
        AutomationResult MergeAndEditDocument(string documentId, string templateFilename, string mergeDataSourceFilename,
            string caption, [Optional] string clientNo, [Optional] string matterNo,
            [Optional] int saveFormat);

        [DispId(3)]
        AutomationResult EditDocument(string documentId, string documentFilename, bool openReadOnly,
            string mergeDataSourceFilename, string caption);

        [DispId(4)]
        AutomationResult EditTemporaryDocument(string documentId, string documentFilename, bool openReadOnly,
            string mergeDataSourceFilename, string caption);

        [DispId(5)]
        AutomationResult SaveMergedDocument(string documentSaveFilename, string templateFilename,
            [Optional] string mergeDataSourceFilename, [Optional] string firstBGImagePagePath,
            [Optional] string nextBGImagePagePath, [Optional] int saveFormat);

        [DispId(6)]
        AutomationResult PdfExportMergedDocument(string pdfSaveFilename, string templateFilename,
            [Optional] string mergeDataSourceFilename, [Optional] string firstBGImagePagePath,
            [Optional] string nextBGImagePagePath);

        [DispId(7)]
        AutomationResult PrintMergedDocument(string templateFilename, [Optional] string mergeDataSourceFilename,
            [Optional] string firstBGImagePagePath, [Optional] string nextBGImagePagePath,
            [Optional] string activePrinter, [Optional] int firstPageTray, [Optional] int otherPagesTray,
            [Optional] int numberOfCopies, [Optional] string documentSaveFilename,
            [Optional] int saveFormat);

        /// <summary>
        /// Takes the COM-visible StringCollection rather than an array, so a script caller can
        /// build the file list with Add before passing it.
        /// </summary>
        [DispId(8)]
        AutomationResult MuxDocuments(StringCollection filenames, string caption);

        [DispId(9)]
        AutomationResult CleanUp();

        [DispId(10)]
        AutomationResult MergeAndEditTemporaryDocument(string documentId, string templateFilename,
            string mergeDataSourceFilename, string caption,
            [Optional] int saveFormat);

        [DispId(11)]
        AutomationResult PdfExportImage(string pdfSaveFilename, string imageFilename);

        [DispId(12)]
        AutomationResult EnsureMerged(string documentFilename, int saveFormat);

        [DispId(13)]
        AutomationResult ReleaseWord();

        [DispId(14)]
        AutomationResult AddBGImages(string documentFilename, [Optional] string firstBGImagePagePath,
            [Optional] string nextBGImagePagePath, [Optional] int saveFormat);

        [DispId(15)]
        AutomationResult GetMergeFields(string documentFilename);

        [DispId(16)]
        AutomationResult RemoveMerge(string documentFilename, int saveFormat);

        /// <summary>
        /// The Await variants take no documentId, unlike their counterparts at DispIds 1–4, 10 and
        /// 22. The document-editing ones also drop openReadOnly.
        /// </summary>
        [DispId(17)]
        AutomationResult AwaitEditMergeTemplate(string mergeDataSourceFilename, string caption,
            [Optional] int saveFormat);

        [DispId(18)]
        AutomationResult AwaitMergeAndEditDocument(string templateFilename, string mergeDataSourceFilename,
            string caption, [Optional] string clientNo, [Optional] string matterNo,
            [Optional] int saveFormat);

        [DispId(19)]
        AutomationResult AwaitMergeAndEditTemporaryDocument(string templateFilename, string mergeDataSourceFilename,
            string caption, [Optional] int saveFormat);

        [DispId(20)]
        AutomationResult AwaitEditDocument(string documentFilename, string mergeDataSourceFilename,
            string caption);

        [DispId(21)]
        AutomationResult AwaitEditTemporaryDocument(string documentFilename, string mergeDataSourceFilename,
            string caption);

        [DispId(22)]
        AutomationResult EditDocumentWorkflow(string documentId, string documentFilename, bool openReadOnly,
            string mergeDataSourceFilename, string caption);

        [DispId(23)]
        AutomationResult SaveDocument(string documentSaveFilename, string templateFilename,
            [Optional] string mergeDataSourceFilename, [Optional] string firstBGImagePagePath,
            [Optional] string nextBGImagePagePath, [Optional] int saveFormat);

        [DispId(24)]
        AutomationResult AwaitEditDocumentWorkflow(string documentFilename, string mergeDataSourceFilename,
            string caption);
    }

    #endregion Word

    #region Regular

    /// <summary>
    /// Options, Pattern and Input are read-write properties, so the object keeps this state between
    /// calls. ReadInputStream takes its source as a bare IUnknown, like WriteValueStream.
    /// </summary>
    [ComVisible(true)]
    [Guid("554B7436-E488-41F2-8964-7EF3F2E48CEE")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.CLSCompliant(false)]
    public interface _Regular
    {
        [DispId(1)]
        string Options { get; set; }

        [DispId(2)]
        string Pattern { get; set; }

        [DispId(3)]
        string Input { get; set; }

        [DispId(4)]
        void ReadInputStream([MarshalAs(UnmanagedType.IUnknown)] object source);

        /// <summary>
        /// startAt is optional, so a late-bound caller can call Match with no argument.
        /// </summary>
        [DispId(5)]
        RegularMatch Match([Optional] int startAt);
    }

    #endregion Regular
}

namespace Ralberel.Zalsalor.WordAutomation.STA
{
    #region STA

    /// <summary>
    /// Internal, like everything in this namespace, so none of these types is exposed to COM; the
    /// enum offers exactly two modes.
    /// </summary>
    internal enum ExecutionType
    {
        Post,
        Send
    }

    /// <summary>
    /// Write side of a queue, kept apart from the read side so a producer can be handed only
    /// Enqueue. Both sides are IDisposable, so whoever holds one is responsible for disposing it.
    /// </summary>
    internal interface IQueueWriter<T>:IDisposable
    {
        void Enqueue(T data);
    }

    /// <summary>
    /// Read side: Dequeue returns one item of type T, and ReleaseReader is a separate step from
    /// Dispose.
    /// </summary>
    internal interface IQueueReader<T>:IDisposable
    {
        T Dequeue();
        void ReleaseReader();
    }

    #endregion
}
