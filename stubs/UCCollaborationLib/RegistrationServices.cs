// Stand-in for the framework's RegistrationServices (System.Runtime.InteropServices), whose COM
// class registration Mono does not implement: there is no COM runtime here. Compiled into 059's
// assembly, where it takes the place of the framework class. It writes the class's CLSID entry
// the way COM clients look a managed class up, for the user (HKCU\Software\Classes, which HKCR
// shows): CLSID\{clsid}\InprocServer32 with Class, Assembly and CodeBase, the entry the provider
// erases before it registers.
using System;
using Microsoft.Win32;

public class RegistrationServices
{
    public void RegisterTypeForComClients(Type type, ref Guid g)
    {
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Classes\CLSID\{" + g.ToString() + @"}\InprocServer32"))
        {
            key.SetValue("Class", type.FullName);
            key.SetValue("Assembly", type.Assembly.FullName);
            key.SetValue("CodeBase", new Uri(type.Assembly.Location).AbsoluteUri);
        }
    }
}
