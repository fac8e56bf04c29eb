using System;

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
	}

	/// <summary>
	/// Saves one file to the URL the repository gave for it, reporting progress 0..100.
	/// </summary>
	public delegate void SaveFile(string refCountName, object state, string fileName, string description, Uri destinationUrl, Action<int> progress);
}
