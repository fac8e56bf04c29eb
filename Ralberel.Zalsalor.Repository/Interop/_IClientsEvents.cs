/*
 * IDispatch-only interface of event callbacks: one for errors and one for each completed add,
 * upload or download. It is not dual, so COM callers reach each method only by its DispId, and
 * these numbers must stay fixed.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// CLSCompliant(false) is needed because identifiers that begin with an underscore fall outside
    /// the CLS.
    /// </summary>
    [CLSCompliant(false)]
    [Guid("B9C6A999-CD39-4C8D-B072-639069CFA8B6")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [ComVisible(true)]
    public interface _IClientsEvents
    {
        [DispId(1)]
        void Error(object sender, ErrorEventArgs eventArgs);

        [DispId(2)]
        void AddClientCompleted(object sender, AddEntityCompletedEventArgs eventArgs);

        [DispId(3)]
        void AddCaseCompleted(object sender, AddEntityCompletedEventArgs eventArgs);

        [DispId(4)]
        void AddDocumentCompleted(object sender, AddEntityCompletedEventArgs eventArgs);

        [DispId(5)]
        void AddPropertyCompleted(object sender, AddEntityCompletedEventArgs eventArgs);

        /// <summary>
        /// Authorization completion has its own AddAuthorizationCompletedEventArgs; every other
        /// completion here, upload and download included, uses AddEntityCompletedEventArgs.
        /// </summary>
        [DispId(6)]
        void AddAuthorizationCompleted(object sender, AddAuthorizationCompletedEventArgs eventArgs);

        [DispId(7)]
        void UploadFileCompleted(object sender, AddEntityCompletedEventArgs eventArgs);

        [DispId(8)]
        void DownloadFileCompleted(object sender, AddEntityCompletedEventArgs eventArgs);
    }

}
