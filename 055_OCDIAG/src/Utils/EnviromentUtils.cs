/*
 * Reads and writes environment variables, and copies the running process's variables into a sorted
 * list. setEnvironment and getEnvironment work on the user-level store. A value set here is read
 * back by getEnvironment but does not appear among the process variables that getEnvironmentList
 * reads. Errors in those two methods are logged and swallowed, and getEnvironment then returns
 * null.
 */
using Siemens.Diagnostics.Logging;
using OCDIAG.Forms;
using System;
using System.Collections;
using System.Collections.Generic;

namespace OCDIAG.Utils
{
    class EnviromentUtils
    {
        private static ILogger logger = LoggerFactory.GetCurrentClassLogger();


        internal EnviromentUtils(IStatusLineHandler sl)
        {
        }

        internal EnviromentUtils()
        {
        }

        internal void setEnvironment(String key, String value)
        {
            try
            {
                Environment.SetEnvironmentVariable(key, value, EnvironmentVariableTarget.User);
                String text = "set " + key + " = " + value;
                logger.Info(text);
            }
            catch (Exception e)
            {
                logger.Error("unexpecteded exception during SetEnvironmentVariable : " + key + " to " + value, e);
            }
        }

        internal String getEnvironment(String key)
        {
            String val = null;
            try
            {
                val = Environment.GetEnvironmentVariable(key, EnvironmentVariableTarget.User);
            }
            catch (Exception e)
            {
                logger.Error("unexpecteded exception during GetEnvironmentVariable : " + key, e);
            }
            return val;
        }

        internal SortedList<String, String> getEnvironmentList()
        {
            SortedList<String, String> envList = new SortedList<String, String>();

            IDictionary enviromentVariables = Environment.GetEnvironmentVariables();
            foreach (DictionaryEntry de in enviromentVariables)
            {
                // SortedList.Add throws on a duplicate key, and this method has no catch, so any
                // such exception reaches the caller.
                envList.Add((de.Key).ToString(), (de.Value).ToString());
            }
            return envList;
        }
    }

}
