using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.WordAutomation
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(_FolderInformations))]
    [Guid("536349C6-FFFF-4118-B137-7E5F3655F47E")]
    [ProgId("FolderInformations")]
    [ComVisible(true)]
    public class FolderInformations : _FolderInformations
    {
        public FolderInformation GetSingleFile(string path)
        {
            FolderInformation folderInformation = null;
            // Returns null when the folder does not exist. When it does, the result has no group.
            var directoryInfo = new DirectoryInfo(path);
            if (directoryInfo.Exists)
                folderInformation = FolderInformation.FromFolderInfo(directoryInfo, null);
            return folderInformation;
        }

        public FolderInformationEnumerator GetAllFiles(string path, bool recursive)
        {
            return new FolderInformationEnumerator(GetFilesInternal(path, recursive));
        }

        public AutomationResult DeleteFile(string path)
        {
            // A missing file is reported as a FileNotFoundException carrying the path, passed into
            // the result from FromCommand.
            return AutomationResult.FromCommand(() =>
            {
                if (File.Exists(path))
                    File.Delete(path);
                else
                    throw new FileNotFoundException(path);
                return null;
            });
        }

        /// <summary>
        /// Breadth-first walk that starts with the start directory itself. Folders that cannot be
        /// listed are passed over rather than ending the walk.
        /// </summary>
        static IEnumerable<string> GetDirectories(string startDirectory)
        {
            Queue<string> queue = new Queue<string>();
            queue.Enqueue(startDirectory);
            while (queue.Count > 0)
            {
                string path = queue.Dequeue();
                yield return path;

                string[] subPaths;
                try
                {
                    subPaths = Directory.GetDirectories(path);
                }
                catch (UnauthorizedAccessException)
                {
                    subPaths = new string[0];
                }
                foreach (string subPath in subPaths)
                {
                    queue.Enqueue(subPath);
                }
            }
        }

        static IEnumerable<string> GetFiles(string startDirectory, bool recursive)
        {
            foreach (var directory in recursive ? GetDirectories(startDirectory) : new string[] { startDirectory })
            {
                string[] files;
                try
                {
                    // A folder without read access gives no files, and the listing continues.
                    files = Directory.GetFiles(directory);
                }
                catch (UnauthorizedAccessException)
                {
                    files = new string[0];
                }
                foreach (var file in files)
                    yield return file;
            }
        }

        private static IEnumerable<FolderInformation> GetFilesInternal(string startDirectory, bool recursive)
        {
            string dir = null;
            FolderInformation group = null;

            var directories = recursive ? GetDirectories(startDirectory) : new string[] { startDirectory };
            foreach (var dirLoop in directories)
            {
                // Runs follow the breadth-first order, and siblings arrive together. The first
                // folder under each new parent becomes the group for the siblings after it. For
                // example, with a\x and a\y, a\x has no group and a\y is grouped under a\x.
                // A root has no parent; it is taken as a parent without a name.
                var newDir = Directory.GetParent(dirLoop);
                if (newDir?.FullName != dir)
                {
                    // When we move to a new parent directory, we start a new group
                    group = null;
                    dir = newDir?.FullName;
                }

                // Create a new folder information from each directory
                var di = FolderInformation.FromFilePath(dirLoop, group);

                // If there is no group, use the first directory as the group key. This directory has, per definition, no group
                if (group == null)
                    group = di;

                yield return di;
            }
        }

        private static readonly IDictionary<string, byte[]> m_imageCache = new Dictionary<string, byte[]>();
    }
}
