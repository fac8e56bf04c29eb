using System.Drawing;
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.MSOutlook
{
    /// <summary>
    /// Reaches AxHost's conversion of an image to the OLE picture that command bar buttons show.
    /// </summary>
    internal sealed class IPictureDispHost : AxHost
    {
        private IPictureDispHost() : base(null)
        {
        }

        public static new object GetIPictureDispFromPicture(Image image)
        {
            return AxHost.GetIPictureDispFromPicture(image);
        }
    }
}
