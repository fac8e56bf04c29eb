/*
 * Exposes the view's document tree as a plain Control for callers.
 */
using System.Windows.Forms;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    public interface ISelectDocumentView
    {
       Control TreeView { get; }
    }
}
