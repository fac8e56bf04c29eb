/*
 * The property values of one document. Update and SystemUpdate check every value against its
 * file property and save them all; SystemUpdate lets the service record its own user as the
 * one who changed them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [ComVisible(true)]
    [Guid("6D1E2F3A-7B8C-4D9E-8F0A-1B2C3D4E5F60")]
    [ProgId("PropertyValues")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IPropertyValues))]
    public sealed class PropertyValues : ComBase, IPropertyValues
    {
        /// <summary>
        /// The document whose client, case and id address the save. It is set at construction and
        /// never replaced.
        /// </summary>
        private readonly Document m_document;

        internal PropertyValues(Document document, IList<PropertyValue> items)
            : base(document)
        {
            m_document = document;
            Items = items;
        }

        internal IList<PropertyValue> Items { get; private set; }

        public PropertyValueEnumerator GetEnumerator()
        {
            return Safe(() => new PropertyValueEnumerator(Items));
        }

        public PropertyValue GetById(string propertyId)
        {
            return Safe(() =>
            {
                Assert.IsGuid(propertyId, "propertyId");
                // Both ids are parsed as Guids, so text forms that differ only in letter case,
                // braces or hyphens still match. First throws when no value has that property id.
                return Items.First(x => new Guid(x.FileProperty.Id) == new Guid(propertyId));
            });
        }

        public void Update()
        {
            Update(false);
        }

        public void SystemUpdate()
        {
            Update(true);
        }

        /// <summary>
        /// Every value is validated before anything is mapped or sent, so the service call comes
        /// last.
        /// </summary>
        private void Update(bool systemUpdate)
        {
            Safe(() =>
            {
                foreach (var v in Items)
                    v.Validate();
            });
            var d = m_document;
            var cc = d.ClientCase;
            // The values are mapped to an array here, outside the service callback, so the call
            // sends a snapshot of Items taken at this point.
            var values = Items.Map().ToArray();
            SafeService<Repository.IPropertyValues>(svc =>
            {
                // A document with a case saves through the case-level call, which carries the case
                // id; a document without one saves at client level. The systemUpdate flag is
                // passed on unchanged either way.
                if (cc != null)
                    svc.UpdateCaseFilePropertyValues(d.Client.Id, cc.Id, d.Id, systemUpdate, values);
                else
                    svc.UpdateClientFilePropertyValues(d.Client.Id, d.Id, systemUpdate, values);
            });
        }
    }
}
