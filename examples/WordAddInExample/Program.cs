// Example of the Word add-in: plays Word with one document, read from the file given (or a short
// letter written to a temp folder), loads the add-in as Word does, shows Word's window with the
// add-in's ribbon (the Office menu, the Home tab's group and the Ralberel tab) and presses
// "Save to Zalsalor..." of the Office menu. Send To's dialog then runs against the NAV stand-in;
// after the save the window shows the document Word has open. Start it with start.sh.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using Microsoft.Office.Tools.Ribbon;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.VisualStudio.Tools.Office;
using Ralberel.Zalsalor.Repository.MSWord;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var file = args.FirstOrDefault();
        if (file == null)
        {
            file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Lejekontrakt.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "Kære Hansen\r\nHermed lejekontrakten for Nørregade 12.\r\n");
        }
        var word = new ApplicationClass { Version = "15.0" };
        word.Documents.Open(file);

        var addIn = new ThisAddIn();
        IEntryPoint entryPoint = addIn;
        entryPoint.Initialize(new Host(word));
        entryPoint.InitializeDataBindings();
        entryPoint.FinishInitialization();
        var ribbon = ((IOfficeEntryPoint)addIn).CreateRibbons(word.ActiveDocument).Single();

        var window = new Form { Text = word.ActiveWindow.Caption, Width = 640, Height = 420 };
        var text = new TextBox { Multiline = true, Dock = DockStyle.Fill, ReadOnly = true, Text = File.ReadAllText(file) };
        window.Controls.Add(text);
        foreach (var tab in ribbon.Tabs.Reverse())
            window.Controls.Add(tab.Control);
        ribbon.OfficeMenu.Control.Dock = DockStyle.Left;
        window.Controls.Add(ribbon.OfficeMenu.Control);

        var save = (Button)ribbon.OfficeMenu.Control.Controls.Find("saveToMatter1", true).Single();
        window.Shown += (s, e) => window.BeginInvoke(new Action(() =>
        {
            save.PerformClick();
            var document = word.ActiveDocument;
            text.Text = document == null ? "(no document open)" : "Open: " + document.FullName;
        }));
        System.Windows.Forms.Application.Run(window);
        entryPoint.OnShutdown();
    }

    /// <summary>Gives the add-in Word's Application.</summary>
    sealed class Host : IServiceProvider
    {
        private readonly object m_word;

        public Host(object word)
        {
            m_word = word;
        }

        public object GetService(Type serviceType)
        {
            return serviceType.IsInstanceOfType(m_word) ? m_word : null;
        }
    }
}
