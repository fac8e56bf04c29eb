/*
 * Starts Outlook through COM interop and logs on to its MAPI namespace the first time
 * CurrentNameSpace is read. Later reads return the same cached namespace.
 */
namespace Ralberel.Zalsalor.ClientAddin
{
	class OutlookApp
	{
        private Microsoft.Office.Interop.Outlook.Application _currentOutApplication;
        private Microsoft.Office.Interop.Outlook.NameSpace _currentNameSpace;


            public Microsoft.Office.Interop.Outlook.NameSpace CurrentNameSpace
        {
            get
            {
                // Only the application field is checked, so creating the namespace and logging on
                // happen once per instance.
                if (_currentOutApplication == null)
                {
                    _currentOutApplication = new Microsoft.Office.Interop.Outlook.ApplicationClass();
                    _currentNameSpace = _currentOutApplication.GetNamespace("MAPI");
                    _currentNameSpace.Logon(null, null, true, true);
                }
                return (_currentNameSpace);
            }
        }

    }
}
