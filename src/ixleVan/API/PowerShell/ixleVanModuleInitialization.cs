/*
 * Finds the file path of the API assembly and opens the .NET configuration that belongs to it. The
 * path is first sought among the current process's loaded modules. If none matches, it is taken
 * from the executing assembly's code base, and OpenExeConfiguration then loads the config file
 * that sits beside that path.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Zalvitec.ixleVan.Facade;

namespace ixleVan.API.PowerShell
{
    /// <summary>
    /// Class to handle obtaining a configuration for the ixleVan Remoting Lib.
    /// </summary>
    public static class ABapiConfiguration
    {
        public static Configuration GetApiConfiguration()
        {
            // get path for the module
            string apiAssemblyLocation = GetApiDllPathFromProcessModule();
            if (String.IsNullOrEmpty(apiAssemblyLocation))
            {
                apiAssemblyLocation = GetApiDllPathFromCodeBase();
                // Reached only when the code base also yields an empty path.
                if (String.IsNullOrEmpty(apiAssemblyLocation))
                {
                    throw new ArgumentException("Unable to locate ixleVan API assembly in loaded assembly list.");
                }
            }
            

            // get config for module
            Configuration config = ConfigurationManager.OpenExeConfiguration(apiAssemblyLocation);

            return config;
        }

        private static string GetApiDllPathFromProcessModule()
        {

            var proc = Process.GetCurrentProcess();
            // Does a case-insensitive substring match on the file name alone, so for example
            // C:\m\ixleVan.API.PowerShell.dll qualifies because its lowered name contains
            // "ixlevan.api"; the first match wins.
            var locationObjs = from ProcessModule pm in proc.Modules
                               where
                                   (Path.GetFileName(pm.FileName) ?? string.Empty).ToLower().IndexOf("ixlevan.api") !=
                                   -1
                               select pm;

            return locationObjs.Count() > 0 ? locationObjs.First().FileName : "";
        }

        private static string GetApiDllPathFromCodeBase()
        {
            var location = new Uri(Assembly.GetExecutingAssembly().CodeBase);
            return location.LocalPath;
        }
    }
}
