using System;
using System.Linq;

namespace Ralberel.Zalsalor.Repository.SendTo.Core
{
	/// <summary>
	/// A local file to send, with the name it is described by (its folder's name, or its own name
	/// without extension).
	/// </summary>
	public class FileData
	{
		public FileData(string fileName, string description)
		{
			FileName = fileName;
			Description = description;
		}

		public string FileName { get; private set; }
		public string Description { get; private set; }
		/// <summary>The repository id the document already carries, if any.</summary>
		public Guid? DocumentId { get; private set; }

		/// <summary>
		/// The name with the characters a file name can't hold, on Windows too, as '_'.
		/// </summary>
		public static string ToFileName(string name)
		{
			foreach (var c in System.IO.Path.GetInvalidFileNameChars().Concat(new[] { '/', '\\', ':', '*', '?', '"', '<', '>', '|' }))
				name = name.Replace(c, '_');
			return name;
		}

		/// <summary>
		/// An open document, named by its title with extension; characters that would cut the
		/// title as a path ("Aftale 1/2.docx") become '_'. Its id (DocInfo.ID) is kept when it is a Guid.
		/// </summary>
		public static FileData FromDocInfo(string title, string id)
		{
			title = ToFileName(title);
			Guid documentId;
			return new FileData(title, System.IO.Path.GetFileNameWithoutExtension(title)) { DocumentId = Guid.TryParse(id, out documentId) ? documentId : (Guid?)null };
		}
	}

	/// <summary>
	/// Saves one file to the URL the repository gave for it, reporting progress 0..100.
	/// </summary>
	public delegate void SaveFile(string refCountName, object state, string fileName, string description, Uri destinationUrl, Action<int> progress);
}
