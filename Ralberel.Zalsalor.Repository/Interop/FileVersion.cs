/*
 * Provides a read-only COM view of one version of a file. It can be built only through Map, which
 * copies a service Version and turns its Link Uri into a string.
 */
using System;
using System.Runtime.InteropServices;

using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [ComVisible(true)]
    [Guid("45316757-2224-4419-B8B2-ACA7A1B8B94A")]
    [ProgId("FileVersion")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IFileVersion))]
    public sealed class FileVersion : IFileVersion
    {
        private FileVersion(string title, string link, string comment, DateTime modified, string modifiedBy, string versionLabel)
        {
            Title = title;
            Link = link;
            Comment = comment;
            Modified = modified;
            ModifiedBy = modifiedBy;
            VersionLabel = versionLabel;
        }

        public string Title { get; private set; }
        public string Link { get; private set; }
        public string Comment { get; private set; }
        public DateTime Modified { get; private set; }
        /// <summary>
        /// Computed on every read from Modified through GetSecondsToday; it is not stored.
        /// </summary>
        public int ModifiedN { get { return Modified.GetSecondsToday(); } }
        public string ModifiedBy { get; private set; }
        public string VersionLabel { get; private set; }

        internal static FileVersion Map(Version v)
        {
            // v.Link must be non-null, or ToString throws NullReferenceException.
            return new FileVersion(v.Title, v.Link.ToString(), v.Comment, v.Modified, v.ModifiedBy, v.VersionLabel);
        }
    }
}
