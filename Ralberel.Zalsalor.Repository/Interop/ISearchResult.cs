/*
 * Gives COM clients a read-only view of one search hit: title, link, summary, last modification,
 * size, and the client, case and document ids that go with it.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [Guid("40904E3C-3E2C-4AB3-9A0E-9DB209A5924D")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [ComVisible(true)]
    public interface ISearchResult
    {
        [DispId(1)]
        string Title
        {
            get;
        }

        [DispId(2)]
        string Link
        {
            get;
        }

        [DispId(3)]
        string Summary
        {
            get;
        }

        [DispId(4)]
        DateTime Modified
        {
            get;
        }

        [DispId(5)]
        string ModifiedBy
        {
            get;
        }

        /// <summary>
        /// SizeKB is an int, so sizes come in whole kilobytes.
        /// </summary>
        [DispId(6)]
        int SizeKB
        {
            get;
        }

        /// <summary>
        /// ClientId, CaseId and DocumentId are all strings, matching the string ids IDocuments
        /// takes.
        /// </summary>
        [DispId(7)]
        string ClientId
        {
            get;
        }

        [DispId(8)]
        string CaseId
        {
            get;
        }

        [DispId(9)]
        string DocumentId
        {
            get;
        }

        /// <summary>
        /// ModifiedN sits beside the DateTime Modified as a separate int.
        /// </summary>
        [DispId(10)]
        int ModifiedN
        {
            get;
        }
    }
}
