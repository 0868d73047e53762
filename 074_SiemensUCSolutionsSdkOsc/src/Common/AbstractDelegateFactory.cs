using System;
using System.Collections.Generic;
using Siemens.UCSolutions.Sdk.Osc.Common.Feature;
using OpenScape.Logger;
using System.Runtime.Remoting;
using Siemens.UCSolutions.Sdk.Osc.Communication.Ipc;

namespace Siemens.UCSolutions.Sdk.Osc.Common
{
    /// <summary>
    /// Used to provide the delegate instance for delegated Interface.
    /// </summary>
    /// Cyclomatic complexity is okay as we need this return statement threee times and the statements inside those are only throwing of exceptions
    public class AbstractDelegateFactory
    {
        private static LogDispatcher log = LogDispatcher.Instance;
        private static SdkConfiguration sdkConfig = null;
        private static ObjectHandle wrappedObject;

        private AbstractDelegateFactory()
        {
        }

	    /// <summary>
	    /// Used to provide the delegate instance for delegated Interface.
	    /// </summary>
	    /// <param name="delegateType"></param>
	    /// <returns></returns>
	    public static List<Object> getInstances(Type delegateType) 
        {
            Object obj = null;
		    List<Object> instanceList = new List<Object>();
		
		    try {
                sdkConfig = ConfigurationManager.getInstance();

                // using target to get corresponding values from Configuration File
                for (int i = 0; i < sdkConfig.targets.Length; i++)
                {
                    if (sdkConfig.targets[i].delegateType.Equals(delegateType.ToString()))
                    {
                        String targetObj = sdkConfig.targets[i].currentTarget;
                        DelegateTarget[] delegateTargetListObj = sdkConfig.targets[i].delegateTarget;
                        // The first configuration entry matching the delegate type decides the
                        // result, even when it yields an empty list.
                        String[] targetList = targetObj.Split(';');
                        foreach (String target in targetList)
                        {
                            foreach (DelegateTarget delegateTargetObj in delegateTargetListObj)
                            {
                                if (delegateTargetObj.target.Equals(target))
                                {
                                    String assemblyObj = delegateTargetObj.assembly;
                                    String instanceObj = delegateTargetObj.instance;

                                    AbstractDelegateFactory.wrappedObject = Activator.CreateInstance(assemblyObj, instanceObj);
                                    obj = AbstractDelegateFactory.wrappedObject.Unwrap();
                                    instanceList.Add(obj);
                                }
                            }
                        }

                        return instanceList;
                    }
                }

                // If no attribute is selected and no target-object defined in delegate-class  or missing delegate-tupple in config-file 
                // -> Throw error
                throw new System.Exception("Error: Cannot find the following delegate type: " + delegateType.ToString());
		
		    } catch(System.Exception e) {
			    // Rethrowing with "throw e" resets the stack trace to this point.
			    throw e;
		    }

            
	    }
	
	
	    /// <summary>
        /// Creates Instance from a Dynamic Link Library (dll) based upon the configurations done in
        /// configuration file(eg. OpenScapeSdk.FeatureConfiguration.xml).
	    /// </summary>
	    /// <param name="delegateType"></param>
	    /// <returns></returns>
	    public static Object getInstance(Type delegateType)
        {
            try
            {

                sdkConfig = ConfigurationManager.getInstance();

                // Getting Instance according to multiple targets in Config File
                for (int i = 0; i < sdkConfig.targets.Length; i++)
                {
                    if (sdkConfig.targets[i].delegateType.Equals(delegateType.ToString()))
                    {
                        String targetObj = sdkConfig.targets[i].currentTarget;
                        String[] multiplteTargetList = targetObj.Split(';');

                        // Split always returns at least one element, so this test is always true.
                        if (multiplteTargetList.Length > 0)
                        {
                            targetObj = multiplteTargetList[0];
                        }

                        DelegateTarget[] delegateTargetListObj = sdkConfig.targets[i].delegateTarget;

                        foreach (DelegateTarget delegateTargetObj in delegateTargetListObj)
                        {
                            if (delegateTargetObj.target.Equals(targetObj))
                            {
                                String assemblyObj = delegateTargetObj.assembly;
                                String instanceObj = delegateTargetObj.instance;

                                AbstractDelegateFactory.wrappedObject = Activator.CreateInstance(assemblyObj, instanceObj);
                                return AbstractDelegateFactory.wrappedObject.Unwrap();
                            }
                        }
                    }
                }

                throw new System.Exception("Error: Cannot find the following delegate type: " + delegateType.ToString());
            }
            catch (System.Exception e)
            {
                log.error("delegate factory exception: " + e.Message);
                throw e;
            }
	    }


        /// <summary>
        /// Creates Instance from a Dynamic Link Library (dll) based upon the delegateType provided irrespective 
        /// of the configurations done in configuration file
        /// </summary>
        /// <param name="delegateType"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        public static Object getInstance(Type delegateType, string target)
        {
            try
            {
                sdkConfig = ConfigurationManager.getInstance();

                // Getting Instance according to given Target-attribute
                for (int i = 0; i < sdkConfig.targets.Length; i++)
                {
                    if (sdkConfig.targets[i].delegateType.Equals(delegateType.ToString()))
                    {
                        DelegateTarget[] delegateTargetListObj = sdkConfig.targets[i].delegateTarget;

                        foreach (DelegateTarget delegateTargetObj in delegateTargetListObj)
                        {
                            if (delegateTargetObj.target.Equals(target))
                            {
                                String assemblyObj = delegateTargetObj.assembly;
                                String instanceObj = delegateTargetObj.instance;

                                AbstractDelegateFactory.wrappedObject = Activator.CreateInstance(assemblyObj, instanceObj);
                                return AbstractDelegateFactory.wrappedObject.Unwrap();
                            }
                        }
                    }
                }

                throw new System.Exception("Error: Cannot find the following delegate type: " + delegateType.ToString());
            }
            catch (System.Exception e)
            {
                log.error("delegate factory (by target) exception: " + e.Message);
                throw e;
            }
        }
    }
}
