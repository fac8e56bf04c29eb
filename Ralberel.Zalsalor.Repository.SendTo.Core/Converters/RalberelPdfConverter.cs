using System;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Converters
{
    /// <summary>
    /// Converts files to Acrobat PDF
    /// </summary>
    public class RalberelPdfConverter : IDisposable
    {
        public RalberelPdfConverter() { }

        /// <summary>
        /// Finalizer, is called when this object is destroyed by the GC
        /// </summary>
        ~RalberelPdfConverter()
        {
            Dispose(false);
        }

        /// <summary>
        /// Clean up
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Indicates if a specific file type is supported
        /// </summary>
        /// <param name="filename">Full Path + Filename to a file</param>
        /// <returns>true if a converter exist</returns>
        public bool IsConverterAvailable(string filename)
        {
            if (Converters.ConverterFromExtension(filename) != Converters.Converter.NA)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Converts a source file a PDF file, will launch specific converters for
        /// each app.
        /// </summary>
        /// <param name="filename">Full Path + Filename to a file</param>
        /// <returns>The filename of the converted pdf file</returns>
        public string ConvertFile(string filename)
        {

            string newfilename = string.Empty;
            //Which converter should be used
            Converters.Converter converter = Converters.ConverterFromExtension(filename);

            switch (converter)
            {
                case Converters.Converter.WORD:
                    using (WordConverter msword = new WordConverter())
                    {
                        //Convert new File to PDf with default file extensions
                        newfilename = msword.ConvertToPdf(filename, false);
                    }
                    break;
                case Converters.Converter.EXCEL:
                    using (ExcelConverter excel = new ExcelConverter())
                    {
                        //Convert the new file to PDF
                        newfilename = excel.ConvertToPdf(filename);
                    }
                    break;
                case Converters.Converter.POWERPOINT:
                    using (PowerPointConverter powerpoint = new PowerPointConverter())
                    {
                        //Convert new File to PDf with default file extensions
                        newfilename = powerpoint.ConvertToPdf(filename);
                    }
                    break;
                case Converters.Converter.OUTLOOK:
                    using (OutlookConverter outlook = new OutlookConverter())
                    {
                        //Save the outlook msg file to a file (RTF)
                        newfilename = outlook.ConvertToPdf(filename);
                    }
                    using (WordConverter msword = new WordConverter())
                    {
                        //Convert RTF file to PDF
                        newfilename = msword.ConvertToPdf(newfilename, true);
                    }
                    break;
                case Converters.Converter.NA:
                    throw new System.InvalidOperationException(@"File Extension not supported to pdf conversion");
            }
            return newfilename;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            //Shut down this object - remove from finalize
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
