using System.Runtime.Serialization;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// One page of a list; Count is the number of items on all pages. Pages are numbered from 0.
    /// </summary>
    [DataContract(Namespace = Constants.WCF_NAMESPACE)]
    public class PagingList<T>
    {
        [DataMember]
        public T[] Items { get; set; }

        [DataMember]
        public int Count { get; set; }
    }

    [DataContract(Namespace = Constants.WCF_NAMESPACE)]
    public class CasePagingList : PagingList<ClientCase>
    {}
}
