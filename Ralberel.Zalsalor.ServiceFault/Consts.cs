/*
 * Holds the XML namespace that the service's data contracts share.
 */
namespace Ralberel.Zalsalor
{
    internal static class Consts
    {
        #region Constants

        public const string Namespace = "http://ralberel.example/Ralberel.Services/2010/10";

        #endregion
    }
}
