/*
 * The cases of one client. Checks run inside Safe before any call; service calls run inside
 * SafeService, and AddAsync reports through the root's AddCaseCompleted event.
 */
using System;
using System.Runtime.InteropServices;
using Ralberel.Zalsalor.Repository.Extensions;
using CasesService = Ralberel.Zalsalor.Repository.IClientCases;

namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary>
    /// Case operations for one client: the client is the context, so failures inside Safe reach the
    /// root Clients through it. Every service call is scoped by m_client.Id.
    /// </summary>
    [ComVisible(true)]
    [Guid("0A1B2C3D-7F80-4192-A3B4-15263748596A")]
    [ProgId("ClientCases")]
    [ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(IClientCases))]
    public sealed class ClientCases : ComBase, IClientCases
    {
        private readonly Client m_client;

        internal ClientCases(Client client)
            : base(client)
        {
            m_client = client;
        }

        public string Add(ref ClientCase clientCase)
        {
            // The lambdas work on the copy c. The id the service returns is then written back
            // through the ref parameter, so the caller's case gets its Link.
            var c = clientCase;
            Safe(() => c.Validate());
            clientCase.Link = SafeService<CasesService, string>(svc => svc.AddCase(m_client.Id, c.Map()).ToString());
            return clientCase.Link;
        }

        public void AddAsync(ClientCase clientCase, object userState)
        {
            Safe(() => clientCase.Validate());
            // A failure in the service call here does not raise Error. InvokeAsync logs it, puts
            // it into the completed args, and the root raises AddCaseCompleted with this object as
            // sender and userState passed through.
            userState.InvokeAsync(OnAddCaseCompleted, () => Channel<CasesService>.Use(svc => svc.AddCase(m_client.Id, clientCase.Map()).ToString()));
        }

        public ClientCase GetById(string caseId)
        {
            Safe(() => caseId.IsGuid("caseId"));
            return SafeService<CasesService, ClientCase>(svc => ClientCase.Map(m_client, svc.GetCase(m_client.Id, caseId)));
        }

        public ClientCaseEnumerator GetByTitleContains(string title)
        {
            Safe(() => title.IsNotNull("title"));
            // No page is fetched yet. Each page the enumerator asks for becomes one GetCases call
            // for this client and title, run inside SafeService.
            return new ClientCaseEnumerator(m_client, page => SafeService<CasesService, PagingList<Repository.ClientCase>>(svc => svc.GetCases(m_client.Id, title, page)));
        }

        public ClientCase CreateCase(string caseId)
        {
            // No service call is made here, and a caseId that is not a Guid is reported like any
            // other failure.
            return Safe(() =>
            {
                caseId.IsGuid("caseId");
                return ClientCase.CreateNew(m_client, caseId);
            });
        }

        public void Update(ClientCase clientCase)
        {
            Safe(() => clientCase.Validate());
            SafeService<CasesService>(svc => svc.UpdateCase(m_client.Id, clientCase.Map()));
        }
    }
}
