/*
 * Converts a bitmap to an Icon built from a GDI icon handle that the bitmap creates.
 */
using System.Drawing;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
    static class BitmapExtensions
    {
        public static Icon ToIcon(this Bitmap bmp)
        {
            return Icon.FromHandle(bmp.GetHicon());
        }
    }
}
