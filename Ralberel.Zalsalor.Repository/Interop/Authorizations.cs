/*
 * COM-facing authorization list of one client or one client case. The items are a snapshot
 * supplied at construction. Add and Remove send single grant or revoke calls to the authorizations
 * service through a strategy chosen by the factory methods. That strategy makes client-level calls
 * for a client, and case-level calls keyed by the parent client's id and the case id for a case.
 * Public members run their work through the inherited Safe helper, and Map turns the snapshot back
 * into repository authorizations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [ComVisible(true)]
    [Guid ("525C33E8-97F8-41EE-91FB-08DB3BBDA48D")]
    [ClassInterface (ClassInterfaceType.None)]
    [ProgId("Authorizations")]
    [ComDefaultInterface (typeof (IAuthorizations))]
    public sealed class Authorizations : ComBase, IAuthorizations
    {
        private readonly IAuthorizationsStrategy m_strategy;
        /// <summary>
        /// May be a deferred Select over service data; each GetEnumerator call copies it into a new
        /// array.
        /// </summary>
        private readonly IEnumerable<Authorization> m_items;

        private Authorizations (ComBase comBase, IAuthorizationsStrategy strategy, IEnumerable<Authorization> items, int permissionLevel)
            : base (comBase)
        {
            m_strategy = strategy;
            m_items = items;
            PermissionLevel = permissionLevel;
        }

        /// <summary>
        /// Validation runs before the service call inside the same Safe block.
        /// </summary>
        public void Add(Authorization permission)
        {
            Safe (() => {
                permission.Validate();
                m_strategy.Add(permission.Map());
            });
        }

        /// <summary>
        /// Only validation is synchronous. The grant itself is handed to InvokeAsync together with
        /// userState and OnAddAuthorizationCompleted.
        /// </summary>
        public void AddAsync(Authorization permission, object userState)
        {
            Safe (() => permission.Validate());
            userState.InvokeAsync(OnAddAuthorizationCompleted, () => m_strategy.Add(permission.Map()));
        }

        public AuthorizationEnumerator GetEnumerator()
        {
            return Safe (() => new AuthorizationEnumerator(m_items.ToArray()));
        }

        public void Remove(Authorization permission)
        {
            Safe (() => {
                permission.Validate();
                m_strategy.Remove(permission.Map());
            });
        }

        /// <summary>
        /// Only builds a value for a later Add or Remove; nothing is sent to the service here.
        /// </summary>
        public Authorization CreateAuthorization(string logonName, int permissionLevel)
        {
            return Safe (() => {
                Assert.IsLogonName (logonName, "logonName");
                Assert.IsEnum<PermissionLevel> (permissionLevel, "permissionLevel");
                return Authorization.CreateNew (logonName, permissionLevel);
            });
        }

        public int PermissionLevel { get; private set; }

        /// <summary>
        /// Sends grants and revokes keyed by the client's id alone.
        /// </summary>
        private sealed class ClientAuthorizations : IAuthorizationsStrategy
        {
            internal Client m_client;

            public ClientAuthorizations (Client client)
            {
                m_client = client;
            }

            #region IAuthorizationsStrategy Members

            public void Add(Repository.Authorization auth)
            {
                // The single authorization is wrapped in a one-element array, the form the service
                // operation takes.
                Channel<Repository.IAuthorizations>.Use (svc => svc.GrantClientAuthorizations (m_client.Id, new Repository.Authorization[] { auth }));
            }

            public void Remove(Repository.Authorization auth)
            {
                Channel<Repository.IAuthorizations>.Use (svc => svc.RevokeClientAuthorizations (m_client.Id, new Repository.Authorization[] { auth }));
            }

            public string Administrator { get { return m_client.Administrator; } }

            #endregion
        }

        private sealed class CaseAuthorizations : IAuthorizationsStrategy
        {
            internal ClientCase m_case;

            public CaseAuthorizations (ClientCase clientCase)
            {
                m_case = clientCase;
            }

            #region IAuthorizationsStrategy Members

            public void Add(Repository.Authorization auth)
            {
                // The parent client's id is looked up on every call, so the case must have a
                // Client parent when Add or Remove runs.
                Channel<Repository.IAuthorizations>.Use (svc => svc.GrantCaseAuthorizations (m_case.GetParent<Client>().Id, m_case.Id, new Repository.Authorization[] { auth }));
            }

            public void Remove(Repository.Authorization auth)
            {
                Channel<Repository.IAuthorizations>.Use (svc => svc.RevokeCaseAuthorizations (m_case.GetParent<Client>().Id, m_case.Id, new Repository.Authorization[] { auth }));
            }

            /// <summary>
            /// Returns null when the case has no parent client.
            /// </summary>
            public string Administrator { get { var c = m_case.GetParent<Client>(); return c == null ? null : c.Administrator; } }
            #endregion
        }

        private interface IAuthorizationsStrategy
        {
            void Add(Repository.Authorization auth);
            void Remove(Repository.Authorization auth);
            string Administrator { get; }
        }

        /// <summary>
        /// Used for data read from the service. The Select is deferred, so each enumeration reads
        /// the source again and creates new Authorization objects.
        /// </summary>
        internal static Authorizations Map (ClientCase clientCase, IEnumerable<Repository.Authorization> a, int permissionLevel)
        {
            return new Authorizations (clientCase,
                new CaseAuthorizations (clientCase),
                a.Select (Authorization.Map), permissionLevel);
        }

        /// <summary>
        /// A new case starts with the current Windows user as its only owner, and the list itself
        /// reports the Owner level.
        /// </summary>
        internal static Authorizations CreateNew (ClientCase clientCase)
        {
            return new Authorizations (clientCase,
                new CaseAuthorizations (clientCase),
                new Authorization[] { Authorization.CreateNew() }, (int)Repository.PermissionLevel.Owner);
        }

        internal static Authorizations Map (Client client, IEnumerable<Repository.Authorization> a, int permissionLevel)
        {
            return new Authorizations (client,
                new ClientAuthorizations (client),
                a.Select (Authorization.Map), permissionLevel);
        }

        internal static Authorizations CreateNew (Client client)
        {
            return new Authorizations (client,
                new ClientAuthorizations (client),
                new Authorization[] { Authorization.CreateNew() }, (int)Repository.PermissionLevel.Owner);
        }

        /// <summary>
        /// Lazily converts the snapshot back to repository form.
        /// </summary>
        internal IEnumerable<Repository.Authorization> Map()
        {
            foreach (var i in m_items)
                yield return i.Map();
        }
    }
}
