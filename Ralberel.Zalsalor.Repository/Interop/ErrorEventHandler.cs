namespace Ralberel.Zalsalor.Repository.Interop
{
    /// <summary />
    public delegate void ErrorEventHandler(object sender, ErrorEventArgs eventArgs);
}
