/*
 * Holds a client case as a COM object under its client and converts it to and from the service's
 * ClientCase data contract. The static Map builds a case from service data, CreateNew builds one
 * with only an id, and the instance Map turns a case back into the contract for sending.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// COM InterOp ClientCase class: a case of a client, with its documents, properties and
    /// authorizations.
    /// </summary>
    [Guid("F0A1B2C3-6E7F-4081-9293-041526374859")]
    [ComDefaultInterface(typeof(IClientCase))]
    [ProgId("ClientCase"), ComVisible(true), Serializable,
        ClassInterface(ClassInterfaceType.None)]
    public sealed class ClientCase : ComBase, IClientCase
    {
        private ClientCase(Client client, string id, string link)
            : base(client)
        {
            Id = id;
            Link = link;
            // Documents are bound in the constructor, while properties and authorizations are set
            // by the factory methods once the case exists, because they are built against it.
            Documents = Documents.FromCase(this);
        }

        public string Id { get; private set; }
        public string Title { get; set; }
        public Documents Documents { get; private set; }
        public FileProperties Properties { get; private set; }
        public Authorizations Authorizations { get; private set; }
        public string Link { get; internal set; }

        internal static ClientCase Map(Client client, Repository.ClientCase c)
        {
            // The Guid becomes hyphenated invariant text, and a missing link stays null.
            var retVal = new ClientCase(client, c.Id.ToStringInvariant(), c.Link?.ToString()) { Title = c.Title };
            // A missing properties or authorizations array is mapped as an empty one, so both
            // collections are set even when the service leaves them out.
            retVal.Properties = FileProperties.Map(retVal, c.Properties ?? new Repository.FileProperty[0]);
            // The case's own permission level is passed as an int alongside its authorization
            // list.
            retVal.Authorizations = Interop.Authorizations.Map(retVal, c.Authorizations ?? new Repository.Authorization[0], (int)c.PermissionLevel);
            return retVal;
        }

        internal static ClientCase CreateNew(Client client, string id)
        {
            var retVal = new ClientCase(client, id, null);
            retVal.Properties = FileProperties.CreateNew(retVal);
            retVal.Authorizations = Interop.Authorizations.CreateNew(retVal);
            return retVal;
        }

        internal Repository.ClientCase Map()
        {
            // new Guid throws on an Id that is not a guid, and an empty link goes back as null;
            // PermissionLevel is not set here, so the contract keeps its default value.
            return new Repository.ClientCase
            {
                Id = new Guid(Id),
                Title = Title,
                Link = string.IsNullOrEmpty(Link) ? null : new Uri(Link),
                Properties = Properties.Map().ToArray(),
                Authorizations = Authorizations.Map().ToArray()
            };
        }
    }
}
