/*
 * Collects the parts of an outgoing email: attachments, To, CC and Bcc addresses, subject and
 * body. The lists start empty and can be replaced through their setters.
 */
using System.Collections.Generic;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Models
{
    public sealed class RalberelEmailItemProxy
    {
        private List<RalberelAttachment> _attachments = new List<RalberelAttachment>();
        public List<RalberelAttachment> Attachments
        {
            get { return _attachments; }
            set { _attachments = value; }
        }

        private List<string> _recipientsto = new List<string>();
        public List<string> RecipientsTo
        {
            get { return _recipientsto; }
            set { _recipientsto = value; }
        }

        private List<string> _recipientscc = new List<string>();
        public List<string> RecipientsCC
        {
            get { return _recipientscc; }
            set { _recipientscc = value; }
        }

        private List<string> _recipientsbcc = new List<string>();
        public List<string> RecipientsBcc
        {
            get { return _recipientsbcc; }
            set { _recipientsbcc = value; }
        }

        public string EmailSubject { get; set; }
        public string EmailBody { get; set; }
        /// <summary>
        /// Empties the current lists in place, so any caller still holding one of them sees it
        /// empty; subject and body become empty strings rather than null.
        /// </summary>
        internal void ClearAll()
        {
			_attachments.Clear();
			_recipientsto.Clear();
			_recipientscc.Clear();
			_recipientsbcc.Clear();
			EmailSubject = string.Empty;
			EmailBody = string.Empty;
		}
    }
}
