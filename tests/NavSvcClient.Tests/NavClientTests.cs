/*
 * Calls each NAV web service port through `Channel<T>.Use` against a NavServer on loopback, then
 * checks the replies and the lines the server writes to its journal. NavFixture starts that server
 * once per test class on a free port, with data from navdata.xml and a fresh temp folder for
 * uploads. The test constructor points the static `Channel.m_NavBaseAddress` at the first company
 * before each test. The last two tests change user settings and registry values under the current
 * user, saving and restoring them in finally blocks. With the static address empty, Channel falls
 * back to the saved setting.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using Microsoft.Win32;
using Ralberel.UserSettings;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient;
using Xunit;
using Co = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.ExternalCheckOut;
using Lof = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.LegalOfficeFunctions;
using Sm = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;
using Md = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData;
using Sf = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SaveFile;
using Mc = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MailContacts;
using De = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.DocumentExport;
using Emp = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Employees;
using App = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment;
using Tr = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.TimeRegistration;
using Mk2 = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.TimeRegistrationMk2;
using Wt = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.WorkTypes;

/// <summary>The NAV stand-in, started once on a free port for all tests.</summary>
public sealed class NavFixture : IDisposable
{
    /// <summary>
    /// One server is shared by every test in the class, so the journal and uploads build up across
    /// tests; assertions look for lines with Contains.
    /// </summary>
    public readonly NavServer.NavServer Server;
    /// <summary>
    /// A folder unique to this fixture keeps the uploads of separate runs apart.
    /// </summary>
    public readonly string Dir = Path.Combine(Path.GetTempPath(), "navsvc-tests-" + Guid.NewGuid().ToString("N"));

    public NavFixture()
    {
        // Port 0 lets the system pick a free loopback port; the listener is stopped at once so the
        // server can bind that port.
        var free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        // navdata.xml is read from the test output folder.
        Server = new NavServer.NavServer(port, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "navdata.xml"), Dir);
    }

    /// <summary>
    /// Reads the whole journal file on each access, so it includes lines from the latest call.
    /// </summary>
    public string Journal { get { return File.ReadAllText(Server.Service.JournalPath); } }

    public void Dispose()
    {
        Server.Dispose();
    }
}

public class NavClientTests : IClassFixture<NavFixture>
{
    private readonly NavFixture m_nav;

    public NavClientTests(NavFixture nav)
    {
        m_nav = nav;
        // Set again for every test, because MissingBaseAddress empties this static field and the
        // other tests need the first company's address.
        Channel.m_NavBaseAddress = nav.Server.Service.Companies[0].NavBaseAddress[0];
    }

    [Fact]
    public void SearchMatter_FindsMattersOrClientsByQuery()
    {
        // The type 4 search with hansen* returns two matters.
        var matters = Channel<Sm.SearchMatter_Port>.Use(c => c.SearchRequest(new Sm.SearchRequest { query = "hansen*", _SearchType = 4, pageSize = 100, searchResult = new Sm.SearchResults { SearchResult = new[] { new Sm.SearchResult() } } })).searchResult.SearchResult;
        // SearchClients with the query * returns all clients, three in the data file.
        var clients = Channel<Sm.SearchMatter_Port>.Use(c => c.SearchRequest(new Sm.SearchRequest { query = "*", _SearchType = NavServer.NavService.SearchClients, pageSize = 100 })).searchResult.SearchResult;
        Assert.Equal(new[] { "1000-001", "1000-002" }, matters.Select(m => m.MatterNo));
        Assert.Equal(3, clients.Length);
    }

    [Fact]
    public void GetMetadata_GivesTheFieldsWithTheirChoices()
    {
        // Fields are asked for a matter and the program Outlook; each field says whether it is
        // required and lists its allowed values.
        var fields = Channel<Md.MatterMetaData_Port>.Use(c => c.GetMetadata(new Md.GetMetadata { clientNo = "1000", matterNo = "1000-001", documentID = Guid.Empty.ToString(), metaDataSet = new Md.MetaDataset(), program = "Outlook" }).metaDataSet.MetaData);
        Assert.True(fields.Single(f => f.FieldName == "Beskrivelse").Required);
        Assert.Contains("Notat", fields.Single(f => f.FieldName == "Dokumenttype").MetaDataValue.Select(v => v.Value));
    }

    [Fact]
    public void SaveFile_UploadsToTheUrlAndRecordsMetadataAndNotSaved()
    {
        // SavingFile answers with the URL that the file's bytes are then PUT to.
        var url = Channel<Sf.SaveFile_Port>.Use(c => c.SavingFile(new Sf.SavingFile { documentID = "", clientNo = "1000", matterNo = "1000-001", fileName = "Notat 1.txt" }).return_value);
        var request = WebRequest.Create(new Uri(url));
        request.Method = "PUT";
        // ContentLength must be set before the request stream is opened, and it matches the five
        // bytes written.
        request.ContentLength = 5;
        using (var body = request.GetRequestStream())
            body.Write(new byte[] { 104, 101, 106, 33, 10 }, 0, 5);
        request.GetResponse().Close();
        // Single requires exactly one file of that name anywhere under uploads.
        var file = Directory.GetFiles(Path.Combine(m_nav.Dir, "uploads"), "Notat 1.txt", SearchOption.AllDirectories).Single();
        Assert.Equal("hej!\n", File.ReadAllText(file));

        // Metadata is attached to the uploaded file through its URL, and the journal records each
        // field as name = content.
        Channel<Sf.SaveFile_Port>.Use(c => c.SavingMetadata(new Sf.SavingMetadata { clientNo = "1000", matterNo = "1000-001", fileUrl = url, mailFrom = "", mailTo = "", dateToUse = new DateTime(1753, 1, 1),
            metadataValues = new Sf.MetaDataset { MetaData = new[] { new Sf.MetaData { FieldID = "1", FieldName = "Beskrivelse", DataContent = "Referat", MetaDataValue = new[] { new Sf.MetaDataValue() }, Choice = true } } } }));
        Assert.Contains("Beskrivelse = Referat", m_nav.Journal);
        // The description is then also listed by DocumentExport for the matter.
        Assert.Contains("Referat", Channel<De.DocumentExport_Port>.Use(c => c.GetMatterDev(new De.GetMatterDev { matterNo = "1000-001" }).documentDev.DocumentDocument.Select(d => d.Description)));

        // NotSaved with the same URL deletes the uploaded file and is recorded in the journal.
        Channel<Sf.SaveFile_Port>.Use(c => c.NotSaved(new Sf.NotSaved { fileUrl = url }));
        Assert.False(File.Exists(file));
        Assert.Contains("NotSaved: " + url, m_nav.Journal);
    }

    [Fact]
    public void CheckedOutDocuments_CheckOutCheckInAndUndoAreRecorded()
    {
        // Exactly one checked-out document matches *Ansættelse*, and its FileURL points at the
        // loopback server.
        var found = Channel<Co.ExternalCheckOut_Port>.Use(c => c.GetCheckedOutDocuments(new Co.GetCheckedOutDocuments { pageSize = 100, query = "*Ansættelse*",
            documentResult = new Co.DocumentSet { Document = new[] { new Co.Document { Added = new DateTime() } } } }).documentResult.Document).Single();
        Assert.StartsWith("http://127.0.0.1:", found.FileURL);
        // Check-out, undo and check-in all pass the client, matter and document that the search
        // returned.
        Channel<Co.ExternalCheckOut_Port>.Use(c => c.CheckOutFile(new Co.CheckOutFile(found.ClientNo, found.MatterNo, found.DocumentID)));
        Channel<Co.ExternalCheckOut_Port>.Use(c => c.UndoCheckOutFile(new Co.UndoCheckOutFile(found.ClientNo, found.MatterNo, found.DocumentID)));
        Channel<Co.ExternalCheckOut_Port>.Use(c => c.CheckInFile(new Co.CheckInFile(found.ClientNo, found.MatterNo, found.DocumentID, "Ny version")));
        // The found document belongs to client 1001 and matter 1001-001, so the journal line must
        // name them.
        Assert.Contains("CheckInFile: client 1001, matter 1001-001, document " + found.DocumentID + ", comment 'Ny version'", m_nav.Journal);
        Assert.Contains("UndoCheckOutFile: client 1001", m_nav.Journal);
        // After check-in nothing matches the query, and the reply's Document array is null rather
        // than empty.
        Assert.Null(Channel<Co.ExternalCheckOut_Port>.Use(c => c.GetCheckedOutDocuments(new Co.GetCheckedOutDocuments { query = "*Ansættelse*" }).documentResult.Document));
    }

    [Fact]
    public void MailContactsCompaniesAndDocuments_AreRead()
    {
        var contacts = Channel<Mc.MailContacts_Port>.Use(c => c.SearchRequest(new Mc.SearchRequest { matterNo = "1000-001", mailContactsWS = new Mc.MailContactDataset { MailContactData = new[] { new Mc.MailContactData() } } }).mailContactsWS.MailContactData);
        var companies = Channel<Lof.LegalOfficeFunctions_Port>.Use(c => c.GetCompaniesList(new Lof.GetCompaniesList { companyListXMLPort = new Lof.Companies() })).companyListXMLPort.TempCompany;
        var documents = Channel<De.DocumentExport_Port>.Use(c => c.GetMatterDev(new De.GetMatterDev { matterNo = "1001-001", documentDev = new De.DocumentDevelopments() }).documentDev.DocumentDocument);
        // The matter's two contacts come in the data file's order.
        Assert.Equal(new[] { "post@hansenbyg.example", "info@vestergade.example" }, contacts.Select(x => x.EMail));
        // The first company's address is the one the constructor set; the second company's NTLM
        // flag comes back as the string "1".
        Assert.Equal(Channel.m_NavBaseAddress, companies[0].NavBaseAddress[0]);
        Assert.Equal("1", companies[1].NTLM[0]);
        Assert.Equal("Ansættelseskontrakt", documents.Single().Title);
    }

    [Fact]
    public void EmployeesAndAppointment_AreReadAndBooked()
    {
        // An empty filter array with a size of 1000 reads all employees.
        var employees = Channel<Emp.Employee_Port>.Use(c => c.ReadMultiple(new Emp.ReadMultiple(new Emp.Employee_Filter[] { }, "", 1000)).ReadMultiple_Result1);
        Assert.Equal("Anne Bech", employees.First(e => e.Initialer == "AB").Navn);
        Assert.Equal(Emp.Status.Fratrådt, employees.Single(e => e.Initialer == "IJ").Status);
        // DateSpecified must be true or the serializer leaves the date out; Create answers with
        // the booked appointment, including its key.
        var booked = Channel<App.Appointment_Port>.Use(c => c.Create(new App.Create(new App.Appointment { MatterNo = "1000-001", Date = new DateTime(2025, 5, 2), DateSpecified = true, EmployeeNo = "CD", Description = "Syn" })).Appointment);
        Assert.False(string.IsNullOrEmpty(booked.Key));
        // The journal writes the date as year-month-day.
        Assert.Contains("Appointment: matter 1000-001, 2025-05-02, employee CD: Syn", m_nav.Journal);
    }

    [Fact]
    public void TimeRegistration_WorkTypesAndEntriesOfBothServices()
    {
        // A size of 0 with no filter still returns the work types.
        var workTypes = Channel<Wt.WorkType_Port>.Use(c => c.ReadMultiple(new Wt.ReadMultiple(new Wt.WorkType_Filter[0], "", 0)).ReadMultiple_Result1);
        Assert.Contains("MOEDE", workTypes.Select(w => w.Code));
        // The older service takes seconds as a decimal, echoed in the journal as 90.5 s.
        Channel<Tr.TimeRegistration_Port>.Use(c => c.AddTimeEntry(new Tr.AddTimeEntry { matterNo = "1000-002", timeConsumptionInSec = 90.5m }));
        // The newer service takes minutes and a work type, and its reply fills in the matter's
        // subject.
        var entry = Channel<Mk2.TimeReg_Port>.Use(c => c.Create(new Mk2.Create(new Mk2.TimeReg { MatterNo = "1000-001", Date = new DateTime(2025, 5, 2), DateSpecified = true, Minutes = 2, MinutesSpecified = true, Worktype = "MOEDE", Description = "Telefon" })).TimeReg);
        Assert.Equal("Lejekontrakt Vestergade 12", entry.MatterSubject);
        Assert.Contains("AddTimeEntry: matter 1000-002, 90.5 s", m_nav.Journal);
        // The entry sent names no employee, yet the journal line names AB.
        Assert.Contains("TimeReg: matter 1000-001, 2025-05-02, employee AB, 2 min MOEDE: Telefon", m_nav.Journal);
    }

    /// <summary>
    /// Key under the current user where ChangeBaseAddress keeps the repository settings.
    /// </summary>
    const string RepositoryKey = @"Software\Ralberel\Zalsalor\Repository";

    [Fact]
    public void ChangeBaseAddress_SwitchesCompanyAndKeepsTheSettings()
    {
        // Saves each user setting's current value, or null where none is set, so finally can put
        // it back.
        var saved = UserSetting.Names.Select(UserSetting.Get).ToArray();
        var names = new[] { "BaseAddress", "SPN", "NTLM" };
        // Reads one value of the repository key; CreateSubKey opens the key and creates it if
        // absent.
        Func<string, object> repository = n => { using (var k = Registry.CurrentUser.CreateSubKey(RepositoryKey)) return k.GetValue(n); };
        var savedRepository = names.Select(repository).ToArray();
        try
        {
            var other = m_nav.Server.Service.Companies[1];
            // Switches to the second company's address with a repository address, two empty
            // strings, false and the matter mask ####; the asserts below show where each one
            // lands.
            Channel.ChangeBaseAddress(other.NavBaseAddress[0], "http://127.0.0.1:1/Repo/", "", "", false, "####");
            Channel<Tr.TimeRegistration_Port>.Use(c => c.AddTimeEntry(new Tr.AddTimeEntry { matterNo = "1002-001", timeConsumptionInSec = 60 }));
            // The next call goes to the second company, whose name prefixes its lines in the
            // journal.
            Assert.Contains("[Ralberel Test] AddTimeEntry: matter 1002-001", m_nav.Journal);
            Assert.Equal(other.NavBaseAddress[0], UserSetting.Get(UserSetting.NavBaseAddress));
            Assert.Equal("####", UserSetting.Get(UserSetting.MatterMask));
            Assert.Equal("http://127.0.0.1:1/Repo/", repository("BaseAddress"));
            // The false flag is stored as the integer 0.
            Assert.Equal(0, repository("NTLM"));
        }
        finally
        {
            // Restores each setting and deletes the ones that did not exist before.
            for (int i = 0; i < saved.Length; i++)
                if (saved[i] != null) UserSetting.Set(UserSetting.Names[i], saved[i]);
                else using (var k = Registry.CurrentUser.CreateSubKey(UserSetting.Key)) k.DeleteValue(UserSetting.Names[i], false);
            // Does the same for the repository key's three values.
            using (var k = Registry.CurrentUser.CreateSubKey(RepositoryKey))
                for (int i = 0; i < names.Length; i++)
                    if (savedRepository[i] != null) k.SetValue(names[i], savedRepository[i]);
                    else k.DeleteValue(names[i], false);
        }
    }

    [Fact]
    public void MissingBaseAddress_EndsInEndpointNotFound()
    {
        var saved = UserSetting.Get(UserSetting.NavBaseAddress);
        UserSetting.Set(UserSetting.NavBaseAddress, string.Empty);
        try
        {
            // With both the field and the saved setting empty, the call has no address and fails
            // with EndpointNotFoundException.
            Channel.m_NavBaseAddress = string.Empty;
            Assert.Throws<EndpointNotFoundException>(() => Channel<Mc.MailContacts_Port>.Use(c => c.SearchRequest(new Mc.SearchRequest { matterNo = "1000-001" })));
            // Saved since, as by the settings form, the address is read again.
            UserSetting.Set(UserSetting.NavBaseAddress, m_nav.Server.Service.Companies[0].NavBaseAddress[0]);
            // The call works again and returns the matter's two contacts.
            Assert.Equal(2, Channel<Mc.MailContacts_Port>.Use(c => c.SearchRequest(new Mc.SearchRequest { matterNo = "1000-001" })).mailContactsWS.MailContactData.Length);
        }
        finally
        {
            // Restores the address even when an assertion above failed.
            UserSetting.Set(UserSetting.NavBaseAddress, saved);
        }
    }
}
