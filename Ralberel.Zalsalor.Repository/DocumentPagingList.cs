/*
 * Data contract for a paged list of documents exchanged with the service.
 */
namespace Ralberel.Zalsalor.Repository
{
	using System.Runtime.Serialization;

	[DataContract(Namespace = "http://services.example/Ralberel.Services.Repository/2010/10")]
	public class DocumentPagingList : PagingList<Document>
	{
	}
}
