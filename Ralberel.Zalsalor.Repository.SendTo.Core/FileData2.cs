/*
 * Wraps one file chosen for check-in with its icon, title, target document and version comment.
 * UploadFile checks the target out, saves the file through the given delegate, then checks it in.
 * If saving or check-in fails, it undoes the check-out. FindIn finds a file's wrapper by file name
 * across all groups.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.Core.Services;
using Image = System.Drawing.Image;

namespace Ralberel.Zalsalor.Repository.SendTo.Core
{
	class FileData2
	{
		private readonly FileData m_fileData;
		private readonly object m_group;
		private CheckedOutFile m_target;
		
		private FileData2(FileData fileData, object group)
		{
			m_fileData = fileData;
			m_group = group;
			Image = new FileInfo(m_fileData.FileName)
				.GetIcon(true, false)
				.ToBitmap();
			Title = Path.GetFileNameWithoutExtension(m_fileData.FileName);
			// Empty means no target has been chosen, and such files are left out of uploads.
			Target = CheckedOutFile.Empty;
			VersionComment = string.Empty;
		}
		public Image Image { get; private set; }
		public String Title { get; private set; }
		public CheckedOutFile Target
		{
			get { return m_target; }
			set
			{
				m_target = value;
			}
		}
		public string VersionComment { get; set; }

		public static FileData2 From(FileData fileData, object group)
		{
			var result = new FileData2(fileData, group);
			return result;
		}

		public void UploadFile(string refCountName, SaveFile saveFile, Action<int> progress)
		{
			// This call is outside the try, so if check-out fails nothing is undone and 100 is
			// never reported.
			CheckInService.CheckOutFile(Target.ClientId, Target.MatterId, Target.DocumentId);
			progress(10);
			try
			{
				try
				{
					// Save progress from 0 to 100 maps onto 10 to 100, so 50 becomes (int)45.0 +
					// 10 = 55.
					saveFile(refCountName, m_group, m_fileData.FileName, Target.Description, Target.Link, i => progress((int)(0.9 * i) + 10));
					CheckInService.CheckInFile(Target.ClientId, Target.MatterId, Target.DocumentId, VersionComment);
				}
				catch (Exception)
				{
					// The check-out is released before the original exception is rethrown, and
					// finally still reports 100.
					CheckInService.UndoCheckOutFile(Target.ClientId, Target.MatterId, Target.DocumentId);
					throw;
				}
			}
			finally
			{
				progress(100);
			}
		}

		public static FileData2 FindIn(IEnumerable<IEnumerable<FileData2>> fileGroups, FileData fileData)
		{
			// First throws InvalidOperationException when no name matches. When names repeat, the
			// first wrapper wins.
			var result = fileGroups.SelectMany(x => x).First(y => y.m_fileData.FileName == fileData.FileName);
			return result;
		}
	}
}
