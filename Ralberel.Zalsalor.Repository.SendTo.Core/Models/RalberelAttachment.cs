/*
 * Holds one attachment's file path and optional caption, and builds the UI object that displays
 * it, relaying that object's remove and rename events through this model's own events. UIObject
 * stays null until GenerateUIAttachmentObject is called, and each call replaces it with a new
 * object.
 */
using System;
using System.IO;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using System.Diagnostics;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Models
{
    public sealed class RalberelAttachment
    {
        public event EventHandler OnItemRenamed;
        public event EventHandler OnItemRemoved;
        /// <summary>
        /// Takes the last path segment of FileNameUri, so "C:\docs\a.pdf" yields "a.pdf".
        /// </summary>
        public string FileName {
            get {
                return System.IO.Path.GetFileName(FileNameUri);
            }
        }
        public string Caption { get; set; }
        public string FileNameUri { get; set; }

        public RalberelAttachmentUIObject UIObject { get; private set; }

        private bool _fromoutlook = false;
        public bool FromOutlook {
            get { return _fromoutlook; }
            set { _fromoutlook = value; }
        }

        public void GenerateUIAttachmentObject(bool AllowRename)
        {
            RalberelAttachmentUIObject obj = new RalberelAttachmentUIObject();
            // A null or empty Caption falls back to FileName for display.
            if (!string.IsNullOrEmpty(Caption))
            {
                obj.Caption = Caption;
            }
            else
            {
                obj.Caption = FileName;
            }
            obj.ShowIcon = true;
            obj.AllowRenameOfAttachments = AllowRename;
            // The forwarded sender is the UI object, not this model; handlers reach the model
            // through its Tag.
            obj.RemoveItem += new EventHandler(delegate(object o, EventArgs e)
            {
                if (OnItemRemoved != null)
                {
                    OnItemRemoved(o, e);
                }
            });

            obj.OnItemRename += new EventHandler(delegate(object o, EventArgs e)
            {
                if (OnItemRenamed != null)
                {
                    OnItemRenamed(o, e);
                }
            });

            obj.OnTextDoubleClick += new EventHandler(delegate(object o, EventArgs e)
            {
                Process.Start(this.FileNameUri);
            });

            // Name uses Caption even when the displayed text fell back to FileName, so it can be
            // null or empty.
            obj.Name = Caption;

            this.UIObject = obj;

            obj.Tag = this;
        }
    }
}
