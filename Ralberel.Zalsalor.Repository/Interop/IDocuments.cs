/*
 * Lets COM clients manage repository documents: create, add, find, list, check in and out, update,
 * remove, upload content and copy. The interface is dual, so early-bound callers use the vtable
 * and late-bound callers use IDispatch with the fixed DispIds, and COM knows the interface by its
 * Guid.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [Guid("827E3089-01F6-4A35-94F9-D6F53CFB7BD9")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface IDocuments
    {
        /// <summary>
        /// Document is passed by ref, so COM marshals it in both directions and the caller gets
        /// back whatever reference Add leaves in it; callers may leave out leaveCheckedOut.
        /// </summary>
        [DispId(1)]
        string Add(ref Document document, [Optional]bool leaveCheckedOut);

        [DispId(2)]
        void AddAsync(Document document, object userState, [Optional]bool leaveCheckedOut);

        [DispId(3)]
        Document GetById(string documentId);

        [DispId(4)]
        SearchResultEnumerator Find(string query);

        [DispId(5)]
        Document CreateDocument(string documentId, string parentId);

        [DispId(6)]
        DocumentEnumerator GetByTitleContains(string title);

        [DispId(7)]
        DocumentEnumerator GetByParentId(string parentId);

        [DispId(8)]
        void CheckIn(Document document, string comment);

        [DispId(9)]
        void CheckOut(Document document);

        [DispId(10)]
        void UndoCheckOut(Document document);

        /// <summary>
        /// DispIds jump from 10 to 16; late-bound callers bind by these numbers, so existing ones
        /// must not be renumbered.
        /// </summary>
        [DispId(16)]
        void Update(Document document);

        [DispId(17)]
        void Remove(Document document);

        [DispId(18)]
        void Upload(Document document, string filePath);

        /// <summary>
        /// source is marshaled as a raw IUnknown and only passed in, so any COM object can be
        /// handed over and nothing comes back through it.
        /// </summary>
        [DispId(19)]
        void UploadStream(Document document, [MarshalAs(UnmanagedType.IUnknown), In] object source);

        [DispId(20)]
        void UpdateOverrideAuditFields(Document document);

        [DispId(21)]
        Document Copy(string documentId, string newDocumentId, string newTitle, bool leaveCheckedOut);

        [DispId(22)]
        string WriteDocumentsToDb();
    }
}
