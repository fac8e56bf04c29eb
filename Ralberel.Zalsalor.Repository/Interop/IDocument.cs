using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    // ReSharper disable once InconsistentNaming (imposed by COM definition)
    [Guid("8C4D0BD7-B406-468C-A0D0-119B7DC466B8")]
    [ComVisible(true)]
    public interface IDocument
    {
        /// <summary>
        /// </summary>
        [DispId(1)]
        string Id { get; }
        /// <summary>
        /// </summary>
        [DispId(2)]
        string Title { get; set; }
        /// <summary>
        /// </summary>
        [DispId(3)]
        string Link { get; }
        /// <summary>
        /// </summary>
        [DispId(4)]
        Client Client { get; }
        /// <summary>
        /// </summary>
        [DispId(5)]
        PropertyValues PropertyValues { get; }
        /// <summary>
        /// </summary>
        [DispId(6)]
        string ParentId { get; }
        /// <summary>
        /// </summary>
        [DispId(7)]
        ClientCase ClientCase { get; }
        /// <summary>
        /// </summary>
        [DispId(8)]
        string CheckedOutBy { get; }
        /// <summary>
        /// Get all versions of document
        /// </summary>
        [DispId(9)]
        VersionEnumerator GetVersions();
        /// <summary>
        /// 
        /// </summary>
        [DispId(12)]
        int ChildCount { get; }

        /// <summary />
        [DispId(15)]
        string VersionLabel { get; }
        /// <summary />
        [DispId(16)]
        string CreatedBy { get; set; }
        /// <summary />
        [DispId(17)]
        DateTime CreateDate { get; set; }
        /// <summary />
        [DispId(18)]
        string LastModifiedBy { get; set; }
        /// <summary />
        [DispId(19)]
        DateTime LastModifiedDate { get; set; }
        /// <summary />
        [DispId(20)]
        int CreateDateN { get; set; }
        /// <summary />
        [DispId(21)]
        int LastModifiedDateN { get; set; }
        /// <summary />
        [DispId(22)]
        void DeleteVersion(string versionLabel);
        /// <summary />
        [DispId(23)]
        void RestoreVersion(string versionLabel);
    }
}
