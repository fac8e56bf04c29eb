/*
 * Paging list of clients, declared as its own data contract type.
 */
using System.Runtime.Serialization;

namespace Ralberel.Zalsalor.Repository
{
    [DataContract(Namespace = "http://ralberel.dk/Ralberel.Services.Repository/2010/10")]
    public class ClientPagingList : PagingList<Client>
    {}
}
