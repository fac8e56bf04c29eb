/*
 * Describes folders to COM callers. _FolderInformations is the dual interface for looking up paths
 * and deleting a file. FolderInformation keeps a folder's name, full path and optional group link.
 * FolderInformationEnumerator hands a list of them to scripts through the MoveNext and Current of
 * ComEnumerator.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.WordAutomation
{
    [ComVisible(true)]
    [Guid("91A2B3C4-DE5F-4061-A273-8495A6B718DE")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    [System.CLSCompliant(false)]
    public interface _FolderInformations
    {
        [DispId(1)]
        FolderInformation GetSingleFile(string path);

        [DispId(2)]
        FolderInformationEnumerator GetAllFiles(string path, bool recursive);

        [DispId(3)]
        AutomationResult DeleteFile(string path);
    }

    /// <summary>
    /// A folder: its name and path, and the group it is listed under (the first of its siblings),
    /// or null when it heads a group.
    /// </summary>
    [ComVisible(true)]
    [Guid("A2B3C4D5-EF60-4172-B384-95A6B7C829EF")]
    [ProgId("FolderInformation")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FolderInformation
    {
        /// <summary>
        /// Name and FullName are copied once here, so a later rename or delete on disk does not
        /// change them.
        /// </summary>
        private FolderInformation(DirectoryInfo folder, FolderInformation group)
        {
            Name = folder.Name;
            FullName = folder.FullName;
            Group = group;
        }

        public string Name { get; private set; }

        public string FullName { get; private set; }

        public FolderInformation Group { get; private set; }

        internal static FolderInformation FromFolderInfo(DirectoryInfo folder, FolderInformation group)
        {
            return new FolderInformation(folder, group);
        }

        internal static FolderInformation FromFilePath(string path, FolderInformation group)
        {
            // DirectoryInfo does not check that the path exists, and a relative path gets a
            // FullName resolved against the current directory.
            return new FolderInformation(new DirectoryInfo(path), group);
        }
    }

    [ComVisible(true)]
    [Guid("B3C4D5E6-F071-4283-C495-A6B7C8D93A01")]
    [ProgId("FolderInformationEnumerator")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class FolderInformationEnumerator : ComEnumerator<FolderInformation>
    {
        /// <summary>
        /// ComEnumerator copies the folders into an array at once, so the list is fixed from the
        /// moment the enumerator is built.
        /// </summary>
        internal FolderInformationEnumerator(IEnumerable<FolderInformation> folders)
            : base(folders)
        {
        }
    }
}
