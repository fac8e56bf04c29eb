// Stand-in for the Dynamics NAV codeunits and pages behind NAVSvcClient's ports: answers from the data
// file, keeps what is written in memory and records it in the journal (journal.txt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SaveFile;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.ExternalCheckOut;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MailContacts;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.LegalOfficeFunctions;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.DocumentExport;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.TimeRegistration;
using Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.FileStoreInfo;
using Emp = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Employees;
using App = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.Appointment;
using Mk2 = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.TimeRegistrationMk2;
using Wt = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.WorkTypes;
using Meta = Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData.MetaData;

namespace NavServer
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single, IncludeExceptionDetailInFaults = true, UseSynchronizationContext = false)]
    public class NavService : SearchMatter_Port, MatterMetaData_Port, SaveFile_Port, ExternalCheckOut_Port, MailContacts_Port,
        LegalOfficeFunctions_Port, DocumentExport_Port, Emp.Employee_Port, App.Appointment_Port, TimeRegistration_Port,
        Mk2.TimeReg_Port, Wt.WorkType_Port, FileStoreInfo_Port
    {
        /// <summary>_SearchType codes of matter search (the Send To core's Scope as int); other codes, such as 4 (AllMatters), search all matters.</summary>
        public const int SearchMine = 0, SearchClients = 2;

        private readonly string m_root, m_user, m_uploads;
        public readonly string JournalPath;
        public readonly List<TempCompany> Companies;
        private readonly List<SearchResult> m_matters;
        private readonly List<Meta> m_fields;
        private readonly List<Wt.WorkType> m_workTypes;
        private readonly List<Emp.Employee> m_employees;
        private readonly List<MailContactData> m_contacts;
        private readonly List<KeyValuePair<string, DocumentDocument>> m_documents;
        private readonly List<Document> m_checkedOut;
        private readonly List<App.Appointment> m_appointments = new List<App.Appointment>();
        private readonly List<Mk2.TimeReg> m_timeRegs = new List<Mk2.TimeReg>();

        public NavService(string dataFile, string root, string outDir)
        {
            // The file store answers on the next port, so that uploads share no connection with
            // the web services.
            m_root = new UriBuilder(root) { Port = new Uri(root).Port + 1 }.Uri.ToString();
            m_uploads = Path.Combine(outDir, "uploads");
            JournalPath = Path.Combine(outDir, "journal.txt");
            var data = XElement.Load(dataFile);
            m_user = (string)data.Attribute("User");
            Companies = data.Elements("Company").Select(Map<TempCompany>).ToList();
            foreach (var c in Companies)
                c.NavBaseAddress = new[] { root + c.NavBaseAddress[0] };
            m_matters = data.Elements("Matter").Select(Map<SearchResult>).ToList();
            m_fields = data.Elements("Field").Select(e =>
            {
                var field = Map<Meta>(e);
                // Like NAV's xmlport, a field without choices still carries one empty value.
                field.MetaDataValue = ((string)e.Attribute("Values") ?? "").Split('|').Select(v => new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData.MetaDataValue { Value = v }).ToArray();
                return field;
            }).ToList();
            m_workTypes = data.Elements("WorkType").Select(Map<Wt.WorkType>).ToList();
            m_employees = data.Elements("Employee").Select(Map<Emp.Employee>).ToList();
            // Each employee's Key is its Initialer value here, while NAV hands out a
            // server-generated bookmark string as Key. The bookmarkKey of ReadMultiple is
            // therefore compared against these initials.
            m_employees.ForEach(x => x.Key = x.Initialer);
            m_contacts = data.Elements("Contact").Select(Map<MailContactData>).ToList();
            m_documents = data.Elements("Document").Select(e => new KeyValuePair<string, DocumentDocument>((string)e.Attribute("MatterNo"), Map<DocumentDocument>(e))).ToList();
            m_documents.ForEach(d => d.Value.Link = Absolute(d.Value.Link));
            // A document's Content is its stored file, written once to the file store.
            foreach (var e in data.Elements("Document").Where(e => e.Attribute("Content") != null))
            {
                var path = UploadPath(Absolute((string)e.Attribute("Link")));
                if (!File.Exists(path))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.WriteAllText(path, (string)e.Attribute("Content"));
                }
            }
            m_checkedOut = data.Elements("CheckedOut").Select(Map<Document>).ToList();
            m_checkedOut.ForEach(d => d.FileURL = Absolute(d.FileURL));
        }

        /// <summary>Sets each property named by an attribute (and its ...Specified flag).</summary>
        private static T Map<T>(XElement e) where T : new()
        {
            var result = new T();
            foreach (var a in e.Attributes())
            {
                var p = typeof(T).GetProperty(a.Name.LocalName);
                if (p == null)
                    continue;
                var t = p.PropertyType;
                p.SetValue(result, t == typeof(string[]) ? new[] { a.Value } : t.IsEnum ? Enum.Parse(t, a.Value)
                    : Convert.ChangeType(a.Value, t, CultureInfo.InvariantCulture));
                var specified = typeof(T).GetProperty(p.Name + "Specified");
                if (specified != null)
                    specified.SetValue(result, true);
            }
            return result;
        }

        private string Absolute(string url)
        {
            return url == null || url.Contains("://") ? url : m_root + url;
        }

        /// <summary>The file an upload URL writes, or null outside the uploads folder.</summary>
        public string UploadPath(string url)
        {
            if (!url.StartsWith(m_root + "upload/"))
                return null;
            var path = Path.GetFullPath(Path.Combine(m_uploads, Uri.UnescapeDataString(url.Substring(m_root.Length + 7))));
            return path.StartsWith(Path.GetFullPath(m_uploads) + Path.DirectorySeparatorChar) ? path : null;
        }

        /// <summary>A line of the journal: time, company, operation, what was written.</summary>
        public void Record(string company, string operation, string text)
        {
            lock (m_uploads)
                File.AppendAllText(JournalPath, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + company + "] " + operation + ": " + text + Environment.NewLine);
        }

        private void Record(string operation, string text)
        {
            var path = OperationContext.Current.IncomingMessageHeaders.To.AbsolutePath;
            var company = Companies.FirstOrDefault(c => path.StartsWith(new Uri(c.NavBaseAddress[0]).AbsolutePath));
            Record(company == null ? "?" : company.Name, operation, text);
        }

        /// <summary>NAV filter text: * any text, ? one character, | alternatives; case is ignored.</summary>
        private static bool Like(string value, string filter)
        {
            if (string.IsNullOrEmpty(filter))
                return true;
            // Only *, ? and | are turned into a pattern. Other NAV filter syntax, such as ranges
            // with .. or comparisons with < and >, is matched as literal text in this stub, unlike
            // NAV, which evaluates it: a criterion of A..C finds only a value that is exactly
            // A..C.
            var pattern = "^(" + string.Join("|", filter.Split('|').Select(f => Regex.Escape(f).Replace(@"\*", ".*").Replace(@"\?", "."))) + ")$";
            return Regex.IsMatch(value ?? "", pattern, RegexOptions.IgnoreCase);
        }

        private static IEnumerable<T> Page<T>(IEnumerable<T> items, int size)
        {
            return size > 0 ? items.Take(size) : items;
        }

        // SearchMatter: matters (or clients) whose number, subject or client match the query.
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter.SearchRequest_Result SearchRequest(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter.SearchRequest request)
        {
            // As the search codeunit, a query finds the text anywhere in a field.
            var query = "*" + request.query + "*";
            var matters = m_matters.Where(m => new[] { m.MatterNo, m.MatterSubject, m.ClientNo, m.ClientName }.Any(v => Like(v, query)));
            if (request._SearchType == SearchMine)
                matters = matters.Where(m => new[] { m.ResponsibleLawyer, m.MatterWorker, m.Secretary }.Contains(m_user));
            if (request._SearchType == SearchClients)
                matters = m_matters.Where(m => Like(m.ClientNo, query) || Like(m.ClientName, query))
                    .GroupBy(m => m.ClientNo).Select(g => new SearchResult { ClientNo = g.Key, ClientName = g.First().ClientName, MatterNo = "" });
            return new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SearchMatter.SearchRequest_Result(new SearchResults { SearchResult = Page(matters, request.pageSize).ToArray() });
        }

        // MatterMetaData: the document fields.
        public GetMetadata_Result GetMetadata(GetMetadata request)
        {
            return new GetMetadata_Result { metaDataSet = new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MatterMetaData.MetaDataset { MetaData = m_fields.ToArray() } };
        }

        // SaveFile: a new document of the matter, its URL to upload to, its metadata.
        public SavingFile_Result SavingFile(SavingFile request)
        {
            var id = string.IsNullOrEmpty(request.documentID) ? Guid.NewGuid().ToString() : request.documentID.Trim('{', '}');
            var url = m_root + "upload/" + string.Join("/", new[] { request.clientNo, request.matterNo, id, request.fileName }.Select(Uri.EscapeDataString));
            m_documents.Add(new KeyValuePair<string, DocumentDocument>(request.matterNo, new DocumentDocument
            {
                DocNo = (m_documents.Count(d => d.Key == request.matterNo) + 1).ToString(), Title = Path.GetFileNameWithoutExtension(request.fileName),
                DocID = "{" + id.ToUpperInvariant() + "}", Link = url, Date = DateTime.Today, Time = DateTime.Now, Employee = m_user
            }));
            Record("SavingFile", "client " + request.clientNo + ", matter " + request.matterNo + ", file " + request.fileName + " -> " + url);
            return new SavingFile_Result { return_value = url };
        }

        public SavingMetadata_Result SavingMetadata(SavingMetadata request)
        {
            var fields = (request.metadataValues == null ? null : request.metadataValues.MetaData) ?? new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.SaveFile.MetaData[0];
            var document = m_documents.FirstOrDefault(d => d.Value.Link == request.fileUrl).Value;
            var description = fields.FirstOrDefault(f => f.FieldName == "Beskrivelse");
            if (document != null && description != null)
                document.Description = description.DataContent;
            Record("SavingMetadata", request.fileUrl + " (client " + request.clientNo + ", matter " + request.matterNo + ", from '" + request.mailFrom + "', to '" + request.mailTo
                + "', date " + request.dateToUse.ToString("yyyy-MM-dd") + "): " + string.Join("; ", fields.Select(f => f.FieldName + " = " + f.DataContent)));
            return new SavingMetadata_Result();
        }

        public NotSaved_Result NotSaved(NotSaved request)
        {
            m_documents.RemoveAll(d => d.Value.Link == request.fileUrl);
            var path = UploadPath(request.fileUrl ?? "");
            if (path != null && File.Exists(path))
                File.Delete(path);
            Record("NotSaved", request.fileUrl);
            return new NotSaved_Result();
        }

        public RemoveFile_Result RemoveFile(RemoveFile request)
        {
            throw new NotSupportedException("RemoveFile");
        }

        // ExternalCheckOut: the user's checked-out documents; check-out, check-in, undo.
        public GetCheckedOutDocuments_Result GetCheckedOutDocuments(GetCheckedOutDocuments request)
        {
            var found = m_checkedOut.Where(d => new[] { d.Title, d.Description, d.MatterNo, d.MatterSubject, d.ClientName }.Any(v => Like(v, request.query)));
            return new GetCheckedOutDocuments_Result { documentResult = new DocumentSet { Document = Page(found, request.pageSize).ToArray() } };
        }

        public CheckOutFile_Result CheckOutFile(CheckOutFile request)
        {
            if (!m_checkedOut.Any(d => d.DocumentID == request.documentID))
            {
                var matter = m_matters.FirstOrDefault(m => m.MatterNo == request.matterNo) ?? new SearchResult();
                var document = m_documents.FirstOrDefault(d => d.Value.DocID == request.documentID).Value ?? new DocumentDocument();
                m_checkedOut.Add(new Document { ClientNo = request.clientNo, ClientName = matter.ClientName, MatterNo = request.matterNo, MatterSubject = matter.MatterSubject,
                    DocumentID = request.documentID, Title = document.Title, Description = document.Description, FileURL = document.Link, UserName = m_user, Added = DateTime.Now });
            }
            Record("CheckOutFile", "client " + request.clientNo + ", matter " + request.matterNo + ", document " + request.documentID);
            return new CheckOutFile_Result();
        }

        public CheckInFile_Result CheckInFile(CheckInFile request)
        {
            m_checkedOut.RemoveAll(d => d.DocumentID == request.documentID);
            Record("CheckInFile", "client " + request.clientNo + ", matter " + request.matterNo + ", document " + request.documentID + ", comment '" + request.versionComment + "'");
            return new CheckInFile_Result();
        }

        public UndoCheckOutFile_Result UndoCheckOutFile(UndoCheckOutFile request)
        {
            Record("UndoCheckOutFile", "client " + request.clientNo + ", matter " + request.matterNo + ", document " + request.documentID);
            return new UndoCheckOutFile_Result();
        }

        // MailContacts: the contacts of a matter.
        public Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MailContacts.SearchRequest_Result SearchRequest(Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MailContacts.SearchRequest request)
        {
            return new Ralberel.Zalsalor.Repository.SendTo.NAVSvcClient.MailContacts.SearchRequest_Result(
                new MailContactDataset { MailContactData = m_contacts.Where(c => c.MatterNo == request.matterNo).ToArray() });
        }

        // LegalOfficeFunctions: the companies and their addresses.
        public GetCompaniesList_Result GetCompaniesList(GetCompaniesList request)
        {
            return new GetCompaniesList_Result(new Companies { TempCompany = Companies.ToArray() });
        }

        public GetMatterNoMask_Result GetMatterNoMask(GetMatterNoMask request)
        {
            throw new NotSupportedException("GetMatterNoMask");
        }

        // DocumentExport: the documents of a matter.
        public GetMatterDev_Result GetMatterDev(GetMatterDev request)
        {
            return new GetMatterDev_Result(new DocumentDevelopments { DocumentDocument = m_documents.Where(d => d.Key == request.matterNo).Select(d => d.Value).ToArray() });
        }

        // Employee page: ReadMultiple with filters, after the bookmark, at most setSize.
        public Emp.ReadMultiple_Result ReadMultiple(Emp.ReadMultiple request)
        {
            var found = m_employees.Where(e => (request.filter ?? new Emp.Employee_Filter[0]).All(f => Like(Convert.ToString(typeof(Emp.Employee).GetProperty(f.Field.ToString()).GetValue(e)), f.Criteria)));
            if (!string.IsNullOrEmpty(request.bookmarkKey))
                found = found.SkipWhile(e => e.Key != request.bookmarkKey).Skip(1);
            return new Emp.ReadMultiple_Result { ReadMultiple_Result1 = Page(found, request.setSize).ToArray() };
        }

        /// <summary>
        /// Of the Employee page's operations only ReadMultiple is served. Read, ReadByRecId,
        /// IsUpdated, GetRecIdFromKey, Create, CreateMultiple, Update, UpdateMultiple and Delete
        /// throw NotSupportedException in this stub, unlike a NAV page web service, which reads,
        /// creates, changes and deletes records through them.
        /// </summary>
        public Emp.Read_Result Read(Emp.Read request) { throw new NotSupportedException(); }
        public Emp.ReadByRecId_Result ReadByRecId(Emp.ReadByRecId request) { throw new NotSupportedException(); }
        public Emp.IsUpdated_Result IsUpdated(Emp.IsUpdated request) { throw new NotSupportedException(); }
        public Emp.GetRecIdFromKey_Result GetRecIdFromKey(Emp.GetRecIdFromKey request) { throw new NotSupportedException(); }
        public Emp.Create_Result Create(Emp.Create request) { throw new NotSupportedException(); }
        public Emp.CreateMultiple_Result CreateMultiple(Emp.CreateMultiple request) { throw new NotSupportedException(); }
        public Emp.Update_Result Update(Emp.Update request) { throw new NotSupportedException(); }
        public Emp.UpdateMultiple_Result UpdateMultiple(Emp.UpdateMultiple request) { throw new NotSupportedException(); }
        public Emp.Delete_Result Delete(Emp.Delete request) { throw new NotSupportedException(); }

        // Appointment page: Create books one.
        public App.Create_Result Create(App.Create request)
        {
            var a = request.Appointment;
            if (a == null || string.IsNullOrEmpty(a.MatterNo) || !m_employees.Any(e => e.Initialer == a.EmployeeNo))
                throw new FaultException("Appointment needs a matter and an employee");
            // A new appointment's Key is its running count as text (the third one gets 3), not the
            // encoded bookmark that NAV returns for a created record.
            a.Key = (m_appointments.Count + 1).ToString();
            m_appointments.Add(a);
            Record("Appointment", "matter " + a.MatterNo + ", " + a.Date.ToString("yyyy-MM-dd") + ", employee " + a.EmployeeNo + ": " + a.Description);
            return new App.Create_Result(a);
        }

        /// <summary>
        /// The Appointment page serves only Create here. Every other operation, ReadMultiple
        /// included, throws NotSupportedException in this stub, where a NAV page web service would
        /// read, list, update or delete records.
        /// </summary>
        public App.Read_Result Read(App.Read request) { throw new NotSupportedException(); }
        public App.ReadByRecId_Result ReadByRecId(App.ReadByRecId request) { throw new NotSupportedException(); }
        public App.ReadMultiple_Result ReadMultiple(App.ReadMultiple request) { throw new NotSupportedException(); }
        public App.IsUpdated_Result IsUpdated(App.IsUpdated request) { throw new NotSupportedException(); }
        public App.GetRecIdFromKey_Result GetRecIdFromKey(App.GetRecIdFromKey request) { throw new NotSupportedException(); }
        public App.CreateMultiple_Result CreateMultiple(App.CreateMultiple request) { throw new NotSupportedException(); }
        public App.Update_Result Update(App.Update request) { throw new NotSupportedException(); }
        public App.UpdateMultiple_Result UpdateMultiple(App.UpdateMultiple request) { throw new NotSupportedException(); }
        public App.Delete_Result Delete(App.Delete request) { throw new NotSupportedException(); }

        // TimeRegistration codeunit: time spent on a matter.
        public AddTimeEntry_Result AddTimeEntry(AddTimeEntry request)
        {
            Record("AddTimeEntry", "matter " + request.matterNo + ", " + request.timeConsumptionInSec.ToString(CultureInfo.InvariantCulture) + " s");
            return new AddTimeEntry_Result();
        }

        // TimeReg page: Create numbers the line and fills the matter's subject.
        public Mk2.Create_Result Create(Mk2.Create request)
        {
            var t = request.TimeReg;
            var matter = t == null ? null : m_matters.FirstOrDefault(m => m.MatterNo == t.MatterNo);
            if (matter == null || !m_workTypes.Any(w => w.Code == t.Worktype))
                throw new FaultException("Time entry needs a known matter and work type");
            t.LineNo = (m_timeRegs.Count + 1) * 10000;
            t.LineNoSpecified = true;
            t.EmployeeNo = string.IsNullOrEmpty(t.EmployeeNo) ? m_user : t.EmployeeNo;
            t.MatterSubject = matter.MatterSubject;
            t.Key = t.EmployeeNo + ";" + t.LineNo;
            m_timeRegs.Add(t);
            Record("TimeReg", "matter " + t.MatterNo + ", " + t.Date.ToString("yyyy-MM-dd") + ", employee " + t.EmployeeNo + ", " + t.Minutes + " min " + t.Worktype + ": " + t.Description);
            return new Mk2.Create_Result { TimeReg = t };
        }

        // WorkType page: ReadMultiple with filters.
        public Wt.ReadMultiple_Result ReadMultiple(Wt.ReadMultiple request)
        {
            var found = m_workTypes.Where(w => (request.filter ?? new Wt.WorkType_Filter[0]).All(f => Like(f.Field == Wt.WorkType_Fields.Code ? w.Code : w.Text, f.Criteria)));
            return new Wt.ReadMultiple_Result { ReadMultiple_Result1 = Page(found, request.setSize).ToArray() };
        }

        public GetClientPath_Result GetClientPath(GetClientPath request) { throw new NotSupportedException(); }
        public GetMatterPath_Result GetMatterPath(GetMatterPath request) { throw new NotSupportedException(); }
    }
}
