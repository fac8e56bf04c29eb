using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
	/// <summary>
	/// One file of the dialog with the name and description it is saved under.
	/// </summary>
	public class ItemDescription : IItemDescription
	{
		public ItemDescription()
		{
			DocumentId = Guid.NewGuid();
		}

		public Guid DocumentId { get; private set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public bool DescriptionRequired { get; set; }
		public string FileName { get; private set; }
		public object State { get; private set; }
		public string MailFrom { get; private set; }
		public string MailTo { get; private set; }
		public DateTime? MailReceived { get; private set; }
		public bool LastInGroup { get; private set; }

		/// <summary>
		/// One item per file, named after the file; the group's key is the state handed to
		/// SaveFile, and the last file of each group closes it.
		/// </summary>
		public static IEnumerable<ItemDescription> FromFiles<T>(IEnumerable<IGrouping<T, FileData>> files)
		{
			var result = new List<ItemDescription>();
			foreach (var group in files)
			{
				// A mail's files carry its sender, recipients and time to the matter's metadata.
				var mail = group.Key as Microsoft.Office.Interop.Outlook.MailItem;
				var items = group.Select(f => new ItemDescription
					{
						DocumentId = f.DocumentId ?? Guid.NewGuid(),
						Name = Path.GetFileNameWithoutExtension(f.FileName),
						Description = f.Description,
						FileName = f.FileName,
						MailFrom = mail == null ? null : mail.SenderEmailAddress,
						MailTo = mail == null ? null : mail.To,
						MailReceived = mail == null ? (DateTime?)null : mail.ReceivedTime,
						State = group.Key
					}).ToArray();
				if (items.Length > 0)
					items[items.Length - 1].LastInGroup = true;
				result.AddRange(items);
			}
			return result;
		}
	}
}
