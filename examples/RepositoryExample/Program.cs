// Example of ZalsalorRepository, used as a script would use it: the service is found through the
// registry value HKCU\Software\Ralberel\Zalsalor\Repository\BaseAddress.
using System;
using System.IO;
using System.Text;
using Ralberel.Zalsalor.Repository;
using Ralberel.Zalsalor.Repository.Interop;

static class Program
{
    static void Main()
    {
        var clients = new Clients();
        clients.Error += (s, e) => Console.WriteLine("Error: " + e);

        var client = clients.CreateClient(Guid.NewGuid().ToString(), @"RALBEREL\jdoe");
        client.Title = "Hansen & Co";
        clients.Add(ref client);
        client = clients.GetById(client.Id);
        var matterNo = client.Properties.CreateProperty(Guid.NewGuid().ToString(), (int)DataType.String);
        matterNo.Title = "Matter number";
        client.Properties.Add(matterNo);

        var doc = client.Documents.CreateDocument(Guid.NewGuid().ToString(), null);
        doc.Title = "Lease agreement";
        client.Documents.Add(ref doc, false);
        // Mono's WCF client serializes a Stream argument, so uploads pass a MemoryStream
        // (Documents.Upload of a file path sends a FileStream, which Mono cannot send).
        client.Documents.UploadStream(doc, new MemoryStream(Encoding.UTF8.GetBytes("Lease agreement, first draft")));

        client.Documents.CheckOut(doc);
        client.Documents.UploadStream(doc, new MemoryStream(Encoding.UTF8.GetBytes("Lease agreement, signed")));
        client.Documents.CheckIn(doc, "Signed copy");

        doc = client.Documents.GetById(doc.Id);
        foreach (var version in doc.GetVersions())
            Console.WriteLine("Version {0} {1} {2}", version.VersionLabel, version.Comment, version.Link);

        var value = doc.PropertyValues.GetById(matterNo.Id);
        value.Value = "M-1001";
        doc.PropertyValues.Update();

        var auths = client.Authorizations;
        auths.Add(auths.CreateAuthorization(@"RALBEREL\jane", (int)PermissionLevel.Reader));

        var hits = clients.GlobalFind("signed");
        while (hits.MoveNext())
            Console.WriteLine("Found {0} at {1}", hits.Current.Title, hits.Current.Link);
    }
}
