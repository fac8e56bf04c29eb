using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Ralberel.Zalsalor.Repository
{
    ///<summary>A Client or ClientCase's access level from the perspective of the calling context. </summary>
    [DataContract(Namespace = "http://ralberel.example/Ralberel.Services.Repository/2010/10")]
    public enum PermissionLevel : int
    {
        /// <summary>Unknown</summary>
        [EnumMember]
        Unknown = 0,
        /// <summary>Read</summary>
        [EnumMember]
        Reader = 10,
        /// <summary>Contributor</summary>
        [EnumMember]
        Contributor = 20,
        /// <summary>All persmissions</summary>
        [EnumMember]
        Owner = 30
    }
}
