/*
 * Event data naming one file together with the row it occupies.
 */
using System;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
    public class OnFileConvertEventArgs : EventArgs
    {
        private string _filename = "";
        /// <summary>
        /// Minus one means no row has been assigned, since it stays so until a caller sets
        /// RowIndex.
        /// </summary>
        private int _rowindex = -1;
        /// <summary>
        /// File Name
        /// </summary>
        public string FileName { get { return _filename; } set { _filename = value; } }
        public int RowIndex { get { return _rowindex; } set { _rowindex = value; } }
    }
}
