// Example of the NAV client add-ins (Ralberel.Zalsalor.ClientAddin), run as the Dynamics NAV Windows client runs them: each
// add-in is found by its [ControlAddInExport] name and created, its control is put on a shown page,
// its ControlAddIn event is listened to, and its Value is set. Run under Xvfb.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Dynamics.Framework.UI.Extensibility;
using Microsoft.Dynamics.Framework.UI.Extensibility.WinForms;
using Microsoft.Dynamics.Framework.UI.WinForms.Controls;
using Ralberel.Zalsalor.ClientAddin;

static class Program
{
    static readonly Form s_page = new Form { Text = "Matters - Microsoft Dynamics NAV", ClientSize = new Size(700, 500) };
    static readonly FlowLayoutPanel s_addIns = new FlowLayoutPanel { Dock = DockStyle.Fill };

    /// <summary>The page's list grid; raises a click or a drop on a row as Windows would.</summary>
    class ListGrid : DataGridView
    {
        /// <summary>
        /// Column 1 is the Description column; calling the protected OnCellClick raises CellClick
        /// as a user's click would, with no mouse input.
        /// </summary>
        public void ClickRow(int row)
        {
            OnCellClick(new DataGridViewCellEventArgs(1, row));
        }

        public void Drop(int row, IDataObject data)
        {
            // DragEventArgs carry screen coordinates, so a point 5 pixels inside the cell's corner
            // is turned from grid to screen coordinates.
            Point p = PointToScreen(GetCellDisplayRectangle(1, row, false).Location + new Size(5, 5));
            // Copy is the only effect allowed and Effect starts as None, so a DragEnter handler
            // has to pick Copy for the drop to go on.
            var e = new DragEventArgs(data, 0, p.X, p.Y, DragDropEffects.Copy, DragDropEffects.None);
            OnDragEnter(e);
            // As in a real drag, DragDrop is raised only if DragEnter accepted the data; otherwise
            // the drop is skipped without a word.
            if (e.Effect != DragDropEffects.None)
                OnDragDrop(e);
        }
    }

    [STAThread]
    static void Main()
    {
        var grid = new ListGrid { Dock = DockStyle.Fill, AllowUserToAddRows = false };
        grid.Columns.Add("No", "No.");
        grid.Columns.Add("Description", "Description");
        grid.Rows.Add("1000-001", "Lease agreement");
        grid.Rows.Add("1000-002", "Estate of Hansen");
        var list = new Panel { Text = "Matters", Dock = DockStyle.Bottom, Height = 120 };
        list.Controls.Add(grid);
        // s_addIns is added before the bottom-docked list so that its Fill dock takes only the
        // space the list leaves.
        s_page.Controls.Add(s_addIns);
        s_page.Controls.Add(list);
        s_page.Show();

        // Timer: Value in tenths of a second.
        int ticks = 0;
        var timer = Create("Ralberel.ZalsalorPremium.Timer", (i, data) => { Console.WriteLine("Timer: tick {0}", i); ticks++; });
        ((IValueControlAddInDefinition<string>)timer).Value = "2";
        // Pump keeps the message loop running until the handler has counted three ticks, about 0.6
        // s at "2" tenths, or until 30 seconds pass.
        Pump(() => ticks == 3);
        ((IValueControlAddInDefinition<string>)timer).Value = "0";

        // Feed browser: a small RSS feed served on this machine.
        var feed = ServeFeed();
        // No handler here: the result is read from the add-in's WebBrowser control, and its Value
        // is the listener's only prefix URL.
        var browser = Create("Ralberel.ZalsalorPremium.Browser", null);
        ((IValueControlAddInDefinition<string>)browser).Value = feed.Prefixes.Single();
        var page = Find<Ralberel.Zalsalor.ClientAddin.WebBrowser>(browser.Control);
        // The page counts as loaded once its HTML holds a link; after 30 seconds Pump gives up and
        // the text is printed as it is.
        Pump(() => page.DocumentText.Contains("<a "));
        Console.WriteLine("Browser: {0}", page.DocumentText);
        feed.Stop();

        // Drag and drop on the list "Matters": a click, a dropped file and a dropped mail.
        var drop = Create("Ralberel.ZalsalorPremium.DragDrop", (i, data) => Console.WriteLine("Drop: row {0} \"{1}\"", i, data));
        ((IValueControlAddInDefinition<string>)drop).Value = "Matters";
        grid.ClickRow(1);
        var file = Path.Combine(Path.GetTempPath(), "Lease.docx");
        File.WriteAllText(file, "Lease agreement");
        grid.Drop(0, new DataObject(DataFormats.FileDrop, new[] { file }));
        grid.Drop(1, MailDrop("Re: Estate.msg", "From: Jens Hansen\r\nSubject: Re: Estate\r\n\r\nThe will is signed."));

        // Outlook view: new mail, pick the folder "Sent Items", open the current folder.
        var outlook = Create("Ralberel.ZalsalorPremium.Outlook", null);
        // These buttons are found by their Text anywhere inside the add-in's control.
        Find<Button>(outlook.Control, "New mail").PerformClick();
        // The newest entry of Application.OpenForms is taken as the window the click just opened.
        Console.WriteLine("Outlook: opened \"{0}\"", Application.OpenForms.Cast<Form>().Last().Text);
        // Armed before the click: should the picker be modal, PerformClick returns only after it
        // closes, while the Windows Forms timer still ticks inside the picker's message loop.
        AnswerFolderPicker("Sent Items");
        Find<Button>(outlook.Control, "Choose folder...").PerformClick();
        Console.WriteLine("Outlook: view shows \"{0}\"", Find<AxMicrosoft.Office.Interop.OutlookViewCtl.AxViewCtl>(outlook.Control).Text);
        Find<Button>(outlook.Control, "Open folder").PerformClick();
        Console.WriteLine("Outlook: opened \"{0}\"", Application.OpenForms.Cast<Form>().Last().Text);

        foreach (var addIn in new[] { timer, browser, drop, outlook })
            addIn.Dispose();
        s_page.Close();
    }

    /// <summary>Creates the add-in exported under name, shows its control and listens to its events.</summary>
    static WinFormsControlAddInBase Create(string name, ControlAddInEventHandler onEvent)
    {
        // The exporting type is looked up by its ControlAddInExport name in the assembly of
        // DropControlAddIn; Single throws when no type, or more than one, carries that name.
        var type = typeof(DropControlAddIn).Assembly.GetTypes().Single(t =>
            t.GetCustomAttributes(typeof(ControlAddInExportAttribute), false).Cast<ControlAddInExportAttribute>().Any(a => a.Name == name));
        var addIn = (WinFormsControlAddInBase)Activator.CreateInstance(type);
        var layout = addIn.Control as ILayoutElement;
        if (layout != null)
            addIn.Control.Size = layout.InitialSize;
        s_addIns.Controls.Add(addIn.Control);
        // Events are wired only when the add-in raises ControlAddIn and a handler was given; the
        // browser and Outlook add-ins pass null.
        if (addIn is IEventControlAddInDefinition && onEvent != null)
            ((IEventControlAddInDefinition)addIn).ControlAddIn += onEvent;
        Application.DoEvents();
        return addIn;
    }

    static void Pump(Func<bool> until)
    {
        // The condition is tested before each pass, so Pump returns at once when it already holds;
        // a timeout returns quietly, with no error.
        for (var end = DateTime.Now.AddSeconds(30); !until() && DateTime.Now < end; Thread.Sleep(10))
            Application.DoEvents();
    }

    static T Find<T>(Control parent, string text = null) where T : Control
    {
        // Depth first: a child of type T with matching Text, or any T when text is null, wins;
        // otherwise its own children are searched before the next sibling.
        foreach (Control child in parent.Controls)
        {
            var found = child as T;
            if (found == null || (text != null && found.Text != text))
                found = Find<T>(child, text);
            if (found != null)
                return found;
        }
        return null;
    }

    static HttpListener ServeFeed()
    {
        // Port 0 lets the system pick a free loopback port; the TcpListener only learns that
        // number and is stopped so HttpListener can bind it.
        var port = new TcpListener(IPAddress.Loopback, 0);
        port.Start();
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + ((IPEndPoint)port.LocalEndpoint).Port + "/news/");
        port.Stop();
        listener.Start();
        new Thread(() =>
        {
            // An HttpListenerException ends the loop without output; as a background thread it
            // never holds the process open either.
            try
            {
                while (true)
                {
                    // Every request, whatever its path, gets the same RSS document of two items.
                    var context = listener.GetContext();
                    var body = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><rss version=\"2.0\"><channel><title>Law news</title>" +
                        "<item><title>New rules on leases</title><link>http://127.0.0.1/news/1</link><description>Tenants may now end a lease with three months' notice.</description></item>" +
                        "<item><title>Court fees rise</title><link>http://127.0.0.1/news/2</link><description>From 1 July the fee for a civil case rises by 5%.</description></item></channel></rss>");
                    context.Response.ContentType = "application/rss+xml; charset=utf-8";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (HttpListenerException) { }
        }) { IsBackground = true }.Start();
        return listener;
    }

    /// <summary>What Outlook hands on when a mail is dragged: its name in a descriptor, its bytes.</summary>
    static DataObject MailDrop(string name, string content)
    {
        // Four bytes of item count followed by one 592-byte FILEDESCRIPTORW, the layout of the
        // Windows FileGroupDescriptorW format.
        var descriptor = new byte[4 + 592];
        // An item count of 1, little-endian, so only the low byte is set; the descriptor's flags
        // stay zero.
        descriptor[0] = 1;
        // The name goes in as UTF-16 at the descriptor's file-name field, 72 bytes into it; the
        // zeroed bytes after it end the string.
        Encoding.Unicode.GetBytes(name, 0, name.Length, descriptor, 4 + 72);
        var data = new DataObject();
        data.SetData("FileGroupDescriptorW", new MemoryStream(descriptor));
        data.SetData("FileContents", new MemoryStream(Encoding.UTF8.GetBytes(content)));
        return data;
    }

    /// <summary>Chooses the folder in Outlook's "Select Folder" dialog as soon as it opens.</summary>
    static void AnswerFolderPicker(string folder)
    {
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Select Folder" && f.Visible);
            if (dialog == null)
                return;
            // Stopped before answering, so the dialog is answered only once even if it stays open
            // a while.
            timer.Stop();
            var folders = Find<ListBox>(dialog);
            // The first item whose text ends with folder is selected, so an entry that is a path
            // ending in that name also fits; First throws when none does.
            folders.SelectedItem = folders.Items.Cast<object>().First(f => f.ToString().EndsWith(folder));
            Find<Button>(dialog, "OK").PerformClick();
        };
        timer.Start();
    }
}
