/*
 * Shows a modal dialog listing the mail contacts of one matter and hands back the addresses and
 * subject chosen in it. Contacts are fetched with MailContactsService.Search and passed to an
 * AddRecipientsView, which is placed inside a ContainerForm. When the view raises ChangeMatter,
 * the handler lets Process.FindMatter pick a matter number and reloads the contacts into the same
 * open view if the number differs. After ShowDialog returns, callers read TO, CC, BCC and Subject,
 * which hold the view's values on OK and empty strings for any other result.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Ralberel.Zalsalor.Repository.SendTo.Core.Services;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;
using Ralberel.Zalsalor.Repository.SendTo.Core.Extensions;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MailContacts;
using Ralberel.Zalsalor.Repository.Diagnostics;
using Ralberel.Zalsalor.Repository.SendTo.Core.Models;
using BusinessLayer;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Controllers
{
    public class RecipientsController
    {
        public string TO { get; set; }
        public string CC { get; set; }
        public string BCC { get; set; }
        public string Subject { get; set; }
        /// <summary>
        /// Passed to Process.FindMatter on every matter change; it starts empty and is filled only
        /// by whoever uses this controller.
        /// </summary>
        public Dictionary<string, string> OutlookOptions = new Dictionary<string, string>();
        public RecipientsController()
        {
        }

        public DialogResult ShowDialog(string matterNo, System.Windows.Forms.IWin32Window owner)
        {
            // get contact persons of chosen case from NAV
            Log.Debug("Getting Recipients for Matter " + matterNo);
            IEnumerable<MailContactData> list = Services.MailContactsService.Search(matterNo);


            // instantiate AddRecipientsView
            using (AddRecipientsView addRecipientsView = new AddRecipientsView(list))
            {
                addRecipientsView.Matter = matterNo;
                Log.Debug(string.Format("createing recipients view"));

                // add AddRecipientsView to form container
                using (ContainerForm form = new ContainerForm(addRecipientsView))
                {
                    // Subscribed before the modal dialog opens, because matter changes can only
                    // happen while the dialog is shown.
                    addRecipientsView.ChangeMatter += new EventHandler(addRecipientsView_ChangeMatter);
                    form.Width = 732;
                    form.Height = 362;
                    form.Text = "Modtagere fra sag " + matterNo.ToString();
                    form.StartPosition = FormStartPosition.CenterParent;
                    // open modal dialog
                    Log.Debug(string.Format("Showing form"));
                    DialogResult result = form.ShowDialog(owner);

                    // after use AddRecipientsView return TO, CC, BCC
                    if (result == DialogResult.OK)
                    {
                        // Results are copied out before the using blocks dispose the view and
                        // form, since the view cannot be read afterwards.
                        TO = addRecipientsView.TO;
                        CC = addRecipientsView.CC;
                        BCC = addRecipientsView.BCC;
                        Subject = addRecipientsView.EmailSubject;
                    }
                    else
                    {
                        // Any result other than OK clears all four values, so values from an
                        // earlier call never survive a cancelled dialog.
                        TO = string.Empty; CC = string.Empty; BCC = string.Empty; Subject = string.Empty;
                    }

                    return result;
                }
            }
        }

        void addRecipientsView_ChangeMatter(object sender, EventArgs e)
        {
            AddRecipientsView addRecipientView = (AddRecipientsView)sender;

            string MatterNo = addRecipientView.Matter;

            RalberelEmailItemProxy MailItem = new RalberelEmailItemProxy();

            // MatterNo and MailItem are passed by reference, so FindMatter can replace the matter
            // number that the comparison below checks.
            Process.FindMatter<object>(ref MatterNo, ref MailItem, addRecipientView.ParentForm, "", OutlookOptions);

            // Only a changed number updates the view, so keeping the same matter starts no new
            // contact search.
            if (MatterNo != addRecipientView.Matter)
            {
                addRecipientView.Matter = MatterNo;
                addRecipientView.Contacts = Services.MailContactsService.Search(MatterNo);
            }
        }
    }
}
