using System;
using System.Linq;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// COM InterOp Client class, a client, matter and case collection.
    /// </summary>
    [Guid("81BCC823-5722-4DD5-8845-75118A2B858D")]
    [ComDefaultInterface(typeof(IClient))]
    [ProgId("Client"), ComVisible(true), Serializable,
        ClassInterface(ClassInterfaceType.None)]
    public sealed class Client : ComBase, IClient
    {
        private Client(Clients context, string id, FileProperties properties, string link, string administrator)
            : base(context)
        {
            Id = id;
            Cases = new ClientCases(this);
            Link = link;
            Properties = properties;
            Documents = Documents.FromClient(this);
            Administrator = administrator;
        }
        /// <summary>
        /// Returns the client id.
        /// </summary>
        public string Id { get; private set; }
        /// <summary>
        /// Gets or sets the client title.
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// Returns the client's cases.
        /// </summary>
        public ClientCases Cases { get; private set; }
        /// <summary>
        /// Return the client's documents.
        /// </summary>
        public Documents Documents { get; private set; }
        /// <summary>
        /// Gets this client's properties
        /// </summary>
        public FileProperties Properties { get; private set; }
        /// <summary>
        /// Gets the link.
        /// </summary>
        public string Link { get; internal set; }
        /// <summary>
        /// Returns the client administrator.
        /// </summary>
        public string Administrator { get; private set; }
        /// <summary>
        /// Returns the client authorizations.
        /// </summary>
        public Authorizations Authorizations { get; private set; }

        /// <summary>
        /// Map WCF Client.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="repClient">WCF Client.</param>
        /// <returns>Interop Client.</returns>
        internal static Client Map(Clients context, Repository.Client repClient)
        {
            // The client is built with no properties because FileProperties.Map needs the client
            // itself as its context. Properties are filled in right after construction.
            var retVal = new Client(context, repClient.Id.ToStringInvariant(), null, repClient.Link != null ? repClient.Link.ToString() : null, repClient.Administrator)
            {
                Title = repClient.Title
            };

            retVal.Properties = FileProperties.Map(retVal, repClient.Properties);
            // Null authorizations from the service become an empty list.
            retVal.Authorizations = Interop.Authorizations.Map(retVal, repClient.Authorizations ?? new 
                                            Repository.Authorization[] { }, (int) repClient.PermissionLevel);
            return retVal;
        }

        internal static Client CreateNew(Clients context, string id, string administrator)
        {                      
            // This is the same two-step pattern: the collections that need the client as their
            // context are attached after it exists.
            var retVal = new Client(context, id, null, null, administrator);
            retVal.Properties = FileProperties.CreateNew(retVal);
            retVal.Authorizations = Interop.Authorizations.CreateNew(retVal);
            return retVal;
        }

        internal Repository.Client Map()
        {
            return new Repository.Client
            {
                Id = new Guid(Id),
                Title = Title,
                Link = !string.IsNullOrEmpty(Link) ? new Uri(Link) : null,
                Properties = Properties.Map().ToArray(),
                Administrator = Administrator,
                Authorizations = Authorizations.Map().ToArray()
            };

        }

    }
}
