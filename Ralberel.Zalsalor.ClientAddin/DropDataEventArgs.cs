/*
 * Carries the grid cell where a drop or click happened and the dropped items, both set only by the
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.ClientAddin
{
    public class DropDataEventArgs : EventArgs
    {
        public DropDataEventArgs(DataGridViewCell cell, IEnumerable<DropData> fileData)
        {
            Cell = cell;
            FileData = fileData;
        }

        public DataGridViewCell Cell { get; private set; }

        public IEnumerable<DropData> FileData { get; private set; }
    }
}
