/*
 * Puts a copy of a source file into the user's temp directory and builds the matching temp path
 * for a PDF output. A URL is downloaded, and a local or UNC path is copied. Each temp path joins
 * the temp directory and the file name with a backslash and then collapses doubled backslashes.
 */
using System;
using System.Net;
using System.IO;
using System.Net.NetworkInformation;

using Ralberel.Zalsalor.Repository.Diagnostics;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Converters
{
    public static class RalberelPDFFileHelpers
    {
        public static Boolean DownloadFileToTemp(string source, string destination)
        {
            try
            {
                using (WebClient webclient = new WebClient())
                {
                    // Sends the current Windows user's credentials to the web server.
                    webclient.UseDefaultCredentials = true;
                    webclient.DownloadFile(source, destination);
                    //Now check if file exists
                    if (File.Exists(destination)) return true;
                }
                // Reached when the download finished but no file exists at the destination.
                return false;
            }
            catch (Exception ex)
            {
                Log.Error("Unable to download copy of the file from webserver");
                Log.Error(ex);
            }
            return false;
        }

        public static string CreateLocalCopyOfFile(string filename)
        {
            try
            {
                //temp path
                string pdfpath = (Path.GetTempPath() + "\\" + Path.GetFileName(filename)).Replace(@"\\", @"\");
                // A relative path makes the Uri constructor throw, so the method logs and returns
                // an empty string.
                Uri uri = new Uri(filename);

                //Get the file
                if (!uri.IsFile)
                {
               
                    DownloadFileToTemp(filename, pdfpath);
                }
                else
                {
                    // Overwrites any file of the same name already in the temp directory.
                    File.Copy(filename, pdfpath, true);
                }
                return pdfpath;

            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
            return string.Empty;
        }

        public static string GeneratePdfFileName(string filename)
        {
            // For a temp path of C:\Temp\ and a source of report.docx, the concatenation gives
            // C:\Temp\\report.pdf and the replace reduces it to C:\Temp\report.pdf.
            return (Path.GetTempPath() + "\\" + Path.GetFileNameWithoutExtension(filename) + ".pdf").Replace(@"\\", @"\");
        }
    }
}
