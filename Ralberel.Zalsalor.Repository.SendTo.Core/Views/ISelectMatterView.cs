/*
 * Describes a matter-selection view with its tool strip, target grid, main control and mail item;
 * through ISynchronizeInvoke and IWin32Window it can marshal calls and own dialogs.
 */
using System.ComponentModel;
using Ralberel.Zalsalor.Repository.SendTo.Core.Properties;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;


namespace Ralberel.Zalsalor.Repository.SendTo.Core.Views
{
    interface ISelectMatterView : ISynchronizeInvoke, IWin32Window
    {
        IToolStripView ToolStrip { get; }
        ITargetGridView TargetGrid { get; }
        Control MainControl { get; }

        void CloseAllOpenRenameThreads();
        RalberelEmailItemProxy MailItem { get; set; }

    }
}
