/*
 * Pairs a file property with its value for COM clients; the property is read-only, while Value is
 * a settable object that can hold any type.
 */
using System;
using System.Runtime.InteropServices;

namespace Ralberel.Zalsalor.Repository.Interop
{
    [ComVisible(true)]
    [Guid("F65E78D1-BA40-4846-9662-D0859EA058A0")]
    [InterfaceType(ComInterfaceType.InterfaceIsDual)]
    public interface IPropertyValue
    {
        [DispId(1)]
        FileProperty FileProperty
        {
            get;
        }

        /// <summary>
        /// DispId 2 is not used here; Value is bound at 3.
        /// </summary>
        [DispId(3)]
        object Value 
        { 
            get; 
            set; 
        }
    }
}
