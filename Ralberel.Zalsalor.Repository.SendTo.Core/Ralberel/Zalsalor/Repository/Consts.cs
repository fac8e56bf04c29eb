/*
 * Holds the product name as a single shared constant.
 */
namespace Ralberel.Zalsalor.Repository
{
    static class Consts
    {
        public const string ProductName = "Ralberel.Zalsalor.SendTo";
    }
}
