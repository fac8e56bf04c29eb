/*
 * Event data carrying the name of a newly selected file, which reads as empty rather than null
 * until set.
 */
using System;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
    public class OnSelectedFileChangedEventArgs : EventArgs
    {
        private string _filename = "";
        /// <summary>
        /// File Name
        /// </summary>
        public string FileName { get { return _filename; } set { _filename = value; } }
    }
}
