/*
 * Event data for a changed description cell that holds the new text, the file extension and the
 * row number.
 */
using System;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
    public class OnSubjectColumnTextChangedEventArgs : EventArgs
    {
        private string description;

        public string Description
        {
            get { return description; }
            set { description = value; }
        }
        private string extension;

        public string Extension
        {
            get { return extension; }
            set { extension = value; }
        }
        /// <summary>
        /// Defaults to zero when not set, so an unset row reads the same as row zero.
        /// </summary>
        private int linenr;

        public int LineNumber
        {
            get { return linenr; }
            set { linenr = value; }
        }
    }
}
