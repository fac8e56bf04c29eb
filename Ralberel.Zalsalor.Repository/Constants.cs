namespace Ralberel.Zalsalor.Repository
{
    /// <summary>
    /// XML namespaces of the repository service's contracts.
    /// </summary>
    public static class Constants
    {
        public const string WCF_NAMESPACE = "http://ralberel.example/Ralberel.Services.Repository/2010/10";
    }

    public static class Namespaces
    {
        public const string Data = Constants.WCF_NAMESPACE;
    }
}
