/*
 * A COM-visible entry point for client operations that scripts and other COM callers can use. Each
 * public method first checks its arguments inside Safe and then calls the clients or documents
 * service through SafeService or Channel.Use. Searches return enumerators built from a
 * page-fetching function, so the service is queried only as pages are read. Completion events are
 * raised through wrappers that log any exception thrown by a subscriber instead of passing it on
 * to the caller.
 */
namespace Ralberel.Zalsalor.Repository.Interop
{
	using System;
	using System.IO;
	using System.Runtime.InteropServices;
	using System.Threading;
	using Extensions;
	using ClientsService = Ralberel.Zalsalor.Repository.IClients;
	using DocumentsService = Ralberel.Zalsalor.Repository.IDocuments;
	using ClientData = Ralberel.Zalsalor.Repository.Client;
	using SearchResultData = Ralberel.Zalsalor.Repository.SearchResult;

	/// <summary>
	///   Clients aggregate root.
	/// </summary>
	[ClassInterface(ClassInterfaceType.None)]
	[ComDefaultInterface(typeof(IClients))]
	[ComSourceInterfaces(typeof(_IClientsEvents))]
	[Guid("37A3F03A-68C7-44CA-A9AE-74CF993C72B1")]
	[ProgId("Clients")]
	[ComVisible(true)]
	public sealed class Clients : ComBase, IClients
	{
		#region Events

		public event ErrorEventHandler Error;

		public event AddEntityCompletedEventHandler AddClientCompleted;

		public event AddEntityCompletedEventHandler AddCaseCompleted;

		public event AddEntityCompletedEventHandler AddDocumentCompleted;

		[Obsolete]
		public event AddEntityCompletedEventHandler UploadFileCompleted;

		[Obsolete]
		public event AddEntityCompletedEventHandler DownloadFileCompleted;

		public event AddEntityCompletedEventHandler AddPropertyCompleted;

		public event AddAuthorizationCompletedEventHandler AddAuthorizationCompleted;

		#endregion

		/// <summary>
		/// This hides the base OnError. Exceptions thrown by Error subscribers are logged and never
		/// reach the caller.
		/// </summary>
		new internal void OnError(object sender, ErrorEventArgs args)
			=> OnErrorResumeNext(() => Error?.Invoke(sender, args));

		/// <summary>
		/// Subscriber code runs inside Safe, and OnErrorResumeNext logs anything that still
		/// escapes. The same pattern applies to every completion raiser below.
		/// </summary>
		internal void OnAddClientCompleted(object sender, AddEntityCompletedEventArgs args)
			=> OnErrorResumeNext(() => Safe(() => AddClientCompleted?.Invoke(sender, args)));

		internal void OnAddCaseCompleted(object sender, AddEntityCompletedEventArgs args)
			=> OnErrorResumeNext(() => Safe(() => AddCaseCompleted?.Invoke(sender, args)));

		internal void OnAddDocumentCompleted(object sender, AddEntityCompletedEventArgs args)
			=> OnErrorResumeNext(() => Safe(() => AddDocumentCompleted?.Invoke(sender, args)));

		internal void OnUploadFileCompleted(object sender, AddEntityCompletedEventArgs args)
			=> OnErrorResumeNext(() => Safe(() => UploadFileCompleted?.Invoke(sender, args)));

		internal void OnDownloadFileCompleted(object sender,
			AddEntityCompletedEventArgs args)
			=> OnErrorResumeNext(() => Safe(() => DownloadFileCompleted?.Invoke(sender, args)));

		internal void OnAddPropertyCompleted(object sender,
			AddEntityCompletedEventArgs args)
			=> OnErrorResumeNext(() => Safe(() => AddPropertyCompleted?.Invoke(sender, args)));

		internal void OnAddAuthorizationCompleted(object sender,
			AddAuthorizationCompletedEventArgs args)
			=> OnErrorResumeNext(
				() => Safe(() => AddAuthorizationCompleted?.Invoke(sender, args)));

		/// <summary>
		/// Catches every exception from the command and only logs it.
		/// </summary>
		void OnErrorResumeNext(Action command)
		{
			try
			{
				command();
			}
			catch (Exception e)
			{
				Diagnostics.Log.Error(e);
			}
		}

		public Clients()
			: base(null)
		{
		}

		public string Add(ref Client client)
		{
			// A ref parameter cannot be captured by a lambda, so the validation and service
			// closures use this local copy.
			var c = client;

			Safe(() => c.Validate());

			var addClient = new Func<ClientsService, string>(svc => svc.AddClient(c.Map()).ToString());
			// The service's returned identifier is written to Link on the object the caller passed
			// by ref, and that same value is returned.
			client.Link = SafeService(addClient);

			return client.Link;
		}

		public void AddAsync(Client client, object userState)
		{
			var c = client;

			// Validation runs synchronously before dispatch, so invalid input fails on the
			// caller's thread and no completion event is raised.
			Safe(() => c.Validate());

			Func<ClientsService, string> addClient =
				svc => svc.AddClient(c.Map()).ToString();

			// The result is delivered later through OnAddClientCompleted along with userState.
			// This call goes through Channel.Use directly rather than SafeService.
			Common.InvokeAsync(userState,
				OnAddClientCompleted,
				() => Channel<ClientsService>.Use(addClient));
		}

		public Client GetById(string clientId)
		{
			Safe(() => clientId.IsGuid("clientId"));

			return SafeService(
				new Func<ClientsService, Client>(svc => Client.Map(this, svc.GetClient(clientId))));
		}

		/// <summary>
		/// Makes one throwaway GetClients call for page 0 on a background thread. All exceptions
		/// are ignored, and the background flag stops the thread from keeping the process alive.
		/// </summary>
		public void WarmUp() => new Thread(() =>
		                                   {
			                                   try
			                                   {
				                                   Channel<ClientsService>.Use(
					                                   new Func<ClientsService, ClientPagingList>(
						                                   m => m.GetClients("justawarmupmethodcall",
							                                   0)));
			                                   }
			                                   catch
			                                   {
			                                   }
		                                   })
		                                   {
			                                   IsBackground = true
		                                   }
		                                   .Start();

		public ClientEnumerator GetByTitleContains(string title)
		{
			Safe(() => title.IsNotNull("title"));

			// Nothing is fetched here. Each page is requested from the service only when the
			// enumerator asks for that page number.
			Func<int, PagingList<ClientData>> getPage = page =>
				SafeService(
					new Func<ClientsService, PagingList<ClientData>>(svc => svc.GetClients(title, page)));

			return new ClientEnumerator(this, getPage);
		}

		public Client CreateClient(string clientId, string administrator)
		{
			// Both identifiers are checked inside Safe before the new client object is built.
			return Safe(() =>
			{
				clientId.IsGuid("clientId");
				administrator.IsLogonName("administrator");

				return Client.CreateNew(this, clientId, administrator);
			});
		}

		public void Update(Client client)
		{
			Safe(() => client.Validate());
			SafeService(new Action<ClientsService>(svc => svc.UpdateClient(client.Map())));
		}

		public SearchResultEnumerator GlobalFind(string query)
		{
			// The query is validated once. Each results page is then fetched from the documents
			// service on demand.
			Safe(() => query.ValidateQuery());

			Func<int, PagingList<SearchResultData>> getPage = page =>
				SafeService(
					new Func<DocumentsService, PagingList<SearchResultData>>(
						svc => svc.FindDocuments(query, page)));

			return new SearchResultEnumerator(getPage);
		}

		public void Upload(string url, string filePath)
		{
			SafeService(new Action<DocumentsService>(svc =>
			{
				// The file is opened and closed inside the service call, so it stays open only
				// while the upload runs.
				using (var stream = System.IO.File.OpenRead(filePath))
				{
					svc.Upload(url, stream);
				}
			}));
			// After each upload, this forces a full collection and blocks until pending finalizers
			// finish.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		public void UploadStream(string url, object source)
		{
			SafeService(new Action<DocumentsService>(svc =>
				                                   {
					                                   // A managed Stream is used as it is, and anything
					                                   // else is cast to a COM IStream and wrapped. A
					                                   // source that is neither throws InvalidCastException
					                                   // inside the service action.
					                                   Stream stream =
						                                   (source as Stream) ??
						                                   new ComStreamWrapper(
							                                   (System.Runtime.InteropServices.ComTypes
								                                   .
								                                   IStream)source);
					                                   // The using block disposes the stream, including one
					                                   // passed in by the caller.
					                                   using (stream)
					                                   {
						                                   svc.Upload(url, stream);
					                                   }
				                                   }));
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}
	}
}
