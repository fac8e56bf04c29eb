using System;
using System.Linq;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
    public class OnMatterChangeEventArgs : EventArgs
    {
        /// <summary>
        /// Original Matter
        /// </summary>
        public String FromMatter { get; set; }

        /// <summary>
        /// Destination Matter
        /// </summary>
        public String ToMatter { get; set; }

        /// <summary>
        /// Causes Reload of Data in View from source?
        /// </summary>
        public Boolean CausesReload { get; set; }
        
    }
}
