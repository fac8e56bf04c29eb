/*
 * Event data that hands a whole list of per-file conversion entries to a handler in one event.
 */
using System;
using System.Collections.Generic;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
    public class ListFileConverterEventArgs : EventArgs
    {
        public List<OnFileConvertEventArgs> Files { get; set; }

        /// <summary>
        /// Stores the given list reference; a null argument leaves Files null.
        /// </summary>
        public ListFileConverterEventArgs(List<OnFileConvertEventArgs> files)
        {
            this.Files = files;
        }
    }
}
