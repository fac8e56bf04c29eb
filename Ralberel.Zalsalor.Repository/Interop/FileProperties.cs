/*
 * Holds the file properties of one client or one client case for COM callers and keeps them in
 * step with the repository service. Each change validates the property, sends it through a
 * strategy fixed when the instance is built, then replaces Items with a new array reflecting the
 * change. Map starts from properties read from the service, CreateNew from an empty list, and
 * Map() turns the held items back into service objects.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// COM Interop class for handling file properties.
    /// </summary>
    [Guid("8BE8B24F-7027-4619-9226-30190F126401")]
    [ProgId("FileProperties"), ComVisible(true),
        ClassInterface(ClassInterfaceType.None),
        ComDefaultInterface(typeof(IFileProperties))]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Yes, this is a complex class, but it is mostly delegated to other helper classes, so we grant an exemption.")]
    [SuppressMessage("Microsoft.Design", "CA1034:NestedTypesShouldNotBeVisible",
        Justification = "Proper error handling in interface argument.")]
    [SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance",
        Justification = "It is inherited three times, but the array is only counted twice.")]
    public sealed class FileProperties : ComBase, IFileProperties
    {
        /// <summary>
        /// Decides which service operations and owner ids a change is sent with; set once by the
        /// factory methods.
        /// </summary>
        readonly IPropertyStrategy m_strategy;

        /// <summary>
        /// Held while Items is read, changed and written, so an async add and another change
        /// don't lose one another.
        /// </summary>
        readonly object m_itemsLock = new object();

        /// <summary>
        /// Private, so instances come only from Map and CreateNew, which pair the owner with its
        /// matching strategy.
        /// </summary>
        FileProperties(ComBase context, IPropertyStrategy strategy, System.Collections.Generic.IEnumerable<FileProperty> items)
            : base(context)
        {            
            m_strategy = strategy;
            Items = items;
        }
        /// <summary>
        /// WCF File Properties array.
        /// </summary>
        internal System.Collections.Generic.IEnumerable<FileProperty> Items { get; private set; }
        /// <summary>
        /// Map WCF Client.
        /// </summary>
        /// <param name="c">Client instance.</param>
        /// <param name="properties">Mapped Client Properties.</param>
        /// <returns>File Properties.</returns>
        internal static FileProperties Map(Client c, System.Collections.Generic.IEnumerable<Repository.FileProperty> properties)
        {
            // The client's Id must already be set, since the strategy keeps a copy; Client.Map
            // builds the client first and only then maps its properties.
            return new FileProperties(c, new ClientPropertyStrategy(c.Id), properties.Map());
        }

        /// <summary>
        /// Map WCF Client Case.
        /// </summary>
        /// <param name="cc">Client case instance.</param>
        /// <param name="properties">Mapped Data.</param>
        /// <returns>File Properties.</returns>
        internal static FileProperties Map(ClientCase cc, System.Collections.Generic.IEnumerable<Repository.FileProperty> properties)
        {
            // GetParent<Client>() runs here, so the case must already have its client parent; both
            // ids are copied into the strategy.
            return new FileProperties(cc, new CasePropertyStrategy(cc.GetParent<Client>().Id, cc.Id), properties.Map());
        }


        internal static FileProperties CreateNew(ClientCase cc)
        {
            return new FileProperties(cc, new CasePropertyStrategy(cc.GetParent<Client>().Id, cc.Id), new FileProperty[] { });
        }

        internal static FileProperties CreateNew(Client client)
        {
            return new FileProperties(client, new ClientPropertyStrategy(client.Id), new FileProperty[] { });
        }

        /// <summary>
        /// Maps the file properties to WCF file properties.
        /// </summary>
        /// <returns>WCF file properties.</returns>
        internal System.Collections.Generic.IEnumerable<Repository.FileProperty> Map()
        {
            // Deferred: Items is read and mapped when the result is enumerated, not when Map() is
            // called, so a change made in between is included.
            foreach (var fp in Items)
            {
                yield return fp.Map();
            }
        }
            
        /// <summary>
        /// Add a property to a document.
        /// </summary>
        /// <param name="fileProperty">The file property to add.</param>
        public void Add(FileProperty fileProperty)
        {
            Safe(() => fileProperty.Validate());
            // The service is called before Items is touched; the strategy picks the client or the
            // case operation.
            this.SafeService<Repository.IFileProperties>(svc =>
            {
                m_strategy.Add(svc, fileProperty);
            });
            // Union leaves out a property equal, under FileProperty's own equality, to one already
            // held; ToArray fixes the result so Items never becomes a chain of deferred queries
            // over earlier values.
            lock (m_itemsLock)
                Items = Items.Union(new[] { fileProperty }).ToArray();
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods",
            MessageId = "3", Justification = "Validated by delegates.")]
        public void AddAsync(FileProperty fileProperty, object userState)
        {
            Safe(() => fileProperty.Validate());
            // The service call and the Items update both run inside the delegate given to
            // Common.InvokeAsync, with OnAddPropertyCompleted as completion handler; Items changes
            // only after m_strategy.Add returns without throwing.
            Common.InvokeAsync(userState, OnAddPropertyCompleted, () =>
                Repository.Extensions.Channel<Repository.IFileProperties>.Use<string>(svc =>
                {
                    m_strategy.Add(svc, fileProperty);
                    lock (m_itemsLock)
                        Items = Items.Union(new[] { fileProperty }).ToArray();
                    // Use<string> needs a result and the add has none, so null is returned.
                    return null;
                }));
        }

        /// <summary>
        /// Instantiate a new property.
        /// </summary>
        /// <param name="propertyId">The property ID.</param>
        /// <param name="dataType">The data type, from the Type enumerator.</param>
        /// <returns>A new property.</returns>
        public FileProperty CreateProperty(string propertyId, int dataType)
        {
                return Safe(() =>
                {
                    // Both checks run inside Safe before anything is built: propertyId must parse
                    // as a Guid and dataType must be a defined Repository.DataType value, so a
                    // number naming no member throws ArgumentOutOfRangeException.
                    Assert.IsGuid(propertyId, "propertyId");
                    Assert.IsEnum<Repository.DataType>(dataType, "dataType");
                    return FileProperty.CreateNew(propertyId, dataType);
                });
        }

        /// <summary>
        /// Gets a enumerator for all file properties.
        /// </summary>
        /// <returns>The enumarator.</returns>
        [SuppressMessage("Microsoft.Design", "CA1024:UsePropertiesWhereAppropriate",
            Justification = "The COM interface could not be compiled with a matching getter.")]
        public FilePropertyEnumerator GetEnumerator()
        {
            // A copy of the current Items is handed to the enumerator, so a later add, update or
            // remove does not change what it walks.
            return Safe(() => new FilePropertyEnumerator(Items.ToArray()));
        }

        /// <summary>
        /// Gets a file property by ID.
        /// </summary>
        /// <param name="propertyId">The property ID.</param>
        /// <returns>The file property, if found.</returns>
        public FileProperty GetById(string propertyId)
        {
            return Safe(() =>
            {
                var id = new Guid(propertyId);
                // Ids are compared as parsed Guids, so the same id in upper- or lower-case hex
                // matches; First throws when none matches, as new Guid does on a malformed id,
                // both inside Safe.
                return Items.First(x => new Guid(x.Id) == id);
            });
        }


        /// <summary>
        /// Update a property in a document.
        /// </summary>
        /// <param name="fileProperty">The file property to update.</param>
        public void Update(FileProperty fileProperty)
        {
            Safe(() => fileProperty.Validate());
            this.SafeService<Repository.IFileProperties>(svc =>
            {
                m_strategy.Update(svc, fileProperty);                
            });
            lock (m_itemsLock)
                Items = Items.Select(x => (x.Id == fileProperty.Id) ? fileProperty : x).ToArray();
        }

        /// <summary>
        /// Remove a property from a document.
        /// </summary>
        /// <param name="fileProperty">The file property to remove.</param>
        public void Remove(FileProperty fileProperty)
        {
            Safe(() => fileProperty.Validate());
            this.SafeService<Repository.IFileProperties>(svc =>
            {
                m_strategy.Remove(svc, fileProperty);
            });
            lock (m_itemsLock)
                Items = Items.Where(x => x.Id != fileProperty.Id).ToArray();
        }

        

        #region Internal Strategies
        /// <summary>
        /// The three operations a FileProperties sends to the service; each strategy supplies the
        /// owner's ids.
        /// </summary>
        interface IPropertyStrategy
        {
            void Add(Repository.IFileProperties svc, FileProperty p);
            void Update(Repository.IFileProperties svc, FileProperty p);
            void Remove(Repository.IFileProperties svc, FileProperty p);
        }

        /// <summary>
        /// Sends changes with the client id taken when the strategy was built; removal passes only
        /// the property id.
        /// </summary>
        sealed class ClientPropertyStrategy : IPropertyStrategy
        {
            private string m_clientId;

            internal ClientPropertyStrategy(string clientId)
            {
                m_clientId = clientId;

            }

            public void Add(Repository.IFileProperties svc, FileProperty p)
            {
                svc.AddClientFileProperty(m_clientId, p.Map());
            }

            public void Update(Repository.IFileProperties svc, FileProperty p)
            {
                svc.UpdateClientFileProperty(m_clientId, p.Map());
            }

            public void Remove(Repository.IFileProperties svc, FileProperty p)
            {
                svc.DeleteClientFileProperty(m_clientId, p.Id);
            }
        }

        /// <summary>
        /// Like the client strategy but scoped to one case, so every call carries both the client
        /// and the case ids.
        /// </summary>
        sealed class CasePropertyStrategy : IPropertyStrategy
        {
            private string m_clientId, m_clientCaseId;

            internal CasePropertyStrategy(string clientId, string clientCaseId)
            {
                m_clientId = clientId;
                m_clientCaseId = clientCaseId;

            }

            public void Add(Repository.IFileProperties svc, FileProperty p)
            {
                svc.AddCaseFileProperty(m_clientId, m_clientCaseId, p.Map());
            }

            public void Update(Repository.IFileProperties svc, FileProperty p)
            {
                svc.UpdateCaseFileProperty(m_clientId, m_clientCaseId, p.Map());
            }

            public void Remove(Repository.IFileProperties svc, FileProperty p)
            {
                svc.DeleteCaseFileProperty(m_clientId, m_clientCaseId, p.Id);
            }
        }

        #endregion

    }
}
