using System;
using System.Collections.Generic;
using System.IO;
using Ralberel.Zalsalor.Repository.Diagnostics;

namespace Ralberel.Zalsalor.Repository.IO
{
    /// <summary>
    /// Holds the temporary files that commands hand over, and deletes them when disposed. A file
    /// registered twice is deleted once; null or empty names are ignored.
    /// </summary>
    internal sealed class FileDeleter : IDisposable
    {
        private readonly HashSet<string> m_files = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public void Register(string filename)
        {
            if (!string.IsNullOrEmpty(filename))
                lock (m_files)
                    m_files.Add(Path.GetFullPath(filename));
        }

        public void Unregister(string filename)
        {
            if (!string.IsNullOrEmpty(filename))
                lock (m_files)
                    m_files.Remove(Path.GetFullPath(filename));
        }

        /// <summary>
        /// A file that can't be deleted (still open, already gone) is logged and passed over.
        /// </summary>
        public void Dispose()
        {
            lock (m_files)
            {
                foreach (var file in m_files)
                {
                    try
                    {
                        File.Delete(file);
                    }
                    catch (Exception e)
                    {
                        LogInternal.Warn(e);
                    }
                }
                m_files.Clear();
            }
        }
    }
}
