/*
 * Names the value types a file property can hold; every member is an EnumMember so the data
 * contract carries it, and each number is fixed explicitly.
 */
using System.Runtime.Serialization;

namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// Type of a file property's values.
    /// </summary>
    [DataContract(Namespace = Constants.WCF_NAMESPACE)]
    public enum DataType
    {
        [EnumMember] String = 0,
        [EnumMember] Int64 = 1,
        [EnumMember] Double = 2,
        [EnumMember] DateTime = 3,
        [EnumMember] User = 4,
        [EnumMember] Boolean = 5
    }
}
