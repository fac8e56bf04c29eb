/*
 * Plain row object for a document list, holding selection and convert flags, a file-type image, a
 * date, title, file name, employee, folder and full path, with no behaviour.
 */
using System;
using System.Drawing;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    public class DynamicsDocumentTableView
    {
        public bool Selected { get; set; }
        public bool Convert { get; set; }
        public Bitmap FileType { get; set; }
        public DateTime DateTime { get; set; }
        public string Title { get; set; }
        public string FileName { get; set; }
        public string Employee { get; set; }
        public string Folder { get; set; }
        public string FullFileName { get; set; }
    }
}
