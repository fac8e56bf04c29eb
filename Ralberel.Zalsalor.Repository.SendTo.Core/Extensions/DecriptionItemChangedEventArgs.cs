/*
 * Event data that carries one ItemDescription in Item, which stays null until a sender sets it.
 */
using System;
using Ralberel.Zalsalor.Repository.SendTo.Core.Views;

namespace Ralberel.Zalsalor.Repository.SendTo.Core.Extensions
{
    public class DecriptionItemChangedEventArgs :EventArgs
    {
        public ItemDescription Item { get; set; }
    }
}
