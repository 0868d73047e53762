/*
 * Turns the configured provider entries into live provider objects. At construction, the executing
 * assembly is scanned once for concrete classes that implement an interface whose full name
 * contains "IDataProvider". getProviderList then walks config.Providers and finds the class whose
 * simple name equals each entry's type string. It creates that class through Activator with six
 * constructor arguments. Unknown names are logged as warnings and failed constructions as errors;
 * in both cases the entry is left out of the returned list.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Data;
using OCDIAG.Utils;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace OCDIAG.Provider
{
    class ProviderListFactory
    {
		private static ILogger log = LoggerFactory.GetCurrentClassLogger();
		// get config data
        private IConfiguration config = ConfigurationFactory.getConfiguration();

		private static Assembly asm = Assembly.GetExecutingAssembly();
		
		// list of provider types / classes
        private List<Type> typeList = null;
		
	public ProviderListFactory() {
            typeList = getTypeList();
        }
		
        public List<IDataProvider> getProviderList()
        {
            List<IDataProvider> l = new List<IDataProvider>();
            foreach (Data.Provider p in config.Providers)
            {
                try
                {
                    log.Info("try to create a new provider " + p.ProvderType + " : " + p.Label);

                    Type type = getProviderType(p.ProvderType);
                    if (null != type)
                    {
                        // Each provider class needs a public constructor taking (WinFile, string,
                        // string, bool, string, ProviderPara[]) in this order. Activator picks the
                        // constructor that fits these arguments.
                        IDataProvider prov = (IDataProvider)Activator.CreateInstance(type, p.ProviderFile, p.InnerZipDir, p.Label,p.DeleteAfterZip,p.TargetCollection,p.Custom);
                        if (null != prov)
                        {
                            l.Add(prov);
                        }
                    }
                    else
                    {
                        log.Warn("unknown provider type : " + p.ProvderType);
                    }
                }
                catch (Exception e)
                {
                    log.Error("an exception occurs during create a provider ",e);
                }
            }
            return l;
        }

        private List<Type> getTypeList() {
            List<Type> result = new List<Type>();

            foreach (Type t in asm.GetTypes()) {
                if (t.IsClass)
                {
                    if (!t.IsAbstract)
                    {
                        // find all classes that implement the interface IDataProvider

                        foreach (Type intType in t.GetInterfaces())
                        {
                            // This is a substring test on the full name. A class that matches
                            // through several interfaces is added once per match, and the
                            // duplicates are harmless because getProviderType stops at the first
                            // hit.
                            if (intType.FullName.Contains("IDataProvider"))
                            {
                                result.Add(t);
                            }
                        }
                    }
                }
            }
            return result;
        }

        private Type getProviderType(String name) {
		
		Type foundType = null;
		
		if (null!=typeList) {
			foreach (Type t in typeList) {
				// This is an exact, case-sensitive match on the simple name that ignores
				// namespaces. The first match in assembly order wins.
				if (t.Name.Equals(name)) {
					foundType=t;
						break;
				}
			}
		}
		return foundType;
	}
    }
}
