/*
 * Event data carrying the three texts shown by a progress window: process, caption and message.
 */
using System;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
    public class OnUpdateWaitWindowsProgressEventArgs : EventArgs
    {
        /// <summary>
        /// Each backing field starts as an empty string, so unset texts read as empty rather than
        /// null.
        /// </summary>
        private string _processtext = "";
        public string ProcessText { get { return _processtext; } set { _processtext = value; } }

        private string _captiontext = "";
        public string CaptionText { get { return _captiontext; } set { _captiontext = value; } }
                
        private string _messagetext = "";
        public string MessageText { get { return _messagetext; } set { _messagetext = value; } }
    }
}
