using System.IO;

namespace Ralberel.Zalsalor.ClientAddin
{
    /// <summary>
    /// One item dropped on the grid: a file's path, or a mail's file name with its content.
    /// </summary>
    public class DropData
    {
        public DropData(string fileName, Stream contents)
        {
            FileName = fileName;
            Contents = contents;
        }

        public string FileName { get; private set; }

        /// <summary>The dropped mail's content; null for a file.</summary>
        public Stream Contents { get; private set; }
    }
}
