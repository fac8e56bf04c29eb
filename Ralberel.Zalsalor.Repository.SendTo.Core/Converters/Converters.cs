using System;
using System.Linq;
using System.IO;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Converters
{
    /// <summary>
    /// Selects the PDF converter for a file
    /// </summary>
    public static class Converters
    {
        /// <summary>
        /// Converters
        /// </summary>
        public enum Converter
        {
            WORD,
            EXCEL,
            POWERPOINT,
            OUTLOOK,
            NA
        }

        /// <summary>
        /// Reads the file extension from a filename to decide which converter to use
        /// </summary>
        /// <param name="filename">Full Path + Filename to a file</param>
        /// <returns>Converter</returns>
        public static Converter ConverterFromExtension(string filename)
        {
            Converter converter = Converter.NA;

            switch (Path.GetExtension(filename).ToUpper())
            {
                case ".MSG":
                    converter = Converter.OUTLOOK;
                    break;
                case ".DOC":
                case ".DOCX":
                case ".DOT":
                case ".DOCM":
                case ".DOTM":
                case ".RTF":
                case ".TXT":
                    converter = Converter.WORD;
                    break;
                case ".XLS":
                case ".XLSM":
                case ".XLSX":
                    converter = Converter.EXCEL;
                    break;
                case ".POT":
                case ".POTX":
                case ".PPT":
                case ".PPS":
                case ".PPSX":
                case ".PPTM":
                case ".PPTX":
                    converter = Converter.POWERPOINT;
                    break;
            }
            return converter;
        }
    }
}
