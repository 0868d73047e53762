// Stand-in for the framework's RegistrationServices (System.Runtime.InteropServices), whose COM
// class registration Mono does not implement: there is no COM runtime here. Compiled into 059's
// assembly, where it takes the place of the framework class. It writes the class's CLSID entry
// the way COM clients look a managed class up (HKCR\CLSID\{clsid}\InprocServer32: Class,
// Assembly, CodeBase), the entry the provider erases before it registers.
using System;
using Microsoft.Win32;

public class RegistrationServices
{
    public void RegisterTypeForComClients(Type type, ref Guid g)
    {
        using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(@"CLSID\{" + g.ToString() + @"}\InprocServer32"))
        {
            key.SetValue("Class", type.FullName);
            key.SetValue("Assembly", type.Assembly.FullName);
            key.SetValue("CodeBase", new Uri(type.Assembly.Location).AbsoluteUri);
        }
    }
}
