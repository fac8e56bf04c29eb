using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.SendTo.Core
{
	/// <summary>
	/// The entry points of Send To: save files to a matter, check in new versions, upload a file.
	/// </summary>
	public class Process
	{
		public static void Save<T>(IWin32Window owner, IEnumerable<IGrouping<T, FileData>> groups, SaveFile saveFile, ref string clientId, ref string matterId)
		{
			throw new NotImplementedException();
		}

		public static void Update<T>(IWin32Window owner, IEnumerable<IGrouping<T, FileData>> groups, SaveFile saveFile)
		{
			throw new NotImplementedException();
		}

		/// <summary>
		/// Sends the file's bytes to destinationUrl with PUT, reporting 0..100 as they go.
		/// </summary>
		public static void Upload(string fileName, Uri destinationUrl, Action<int> progress)
		{
			progress(0);
			var request = WebRequest.Create(destinationUrl);
			request.Method = "PUT";
			request.UseDefaultCredentials = true;
			using (var file = File.OpenRead(fileName))
			{
				request.ContentLength = file.Length;
				using (var stream = request.GetRequestStream())
				{
					var buffer = new byte[81920];
					long sent = 0;
					int read;
					while ((read = file.Read(buffer, 0, buffer.Length)) > 0)
					{
						stream.Write(buffer, 0, read);
						sent += read;
						progress((int)(sent * 100 / Math.Max(1, file.Length)));
					}
				}
			}
			request.GetResponse().Close();
			progress(100);
		}
	}
}
