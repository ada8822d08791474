using System;
using System.Collections.Generic;
using System.IO;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.Cryptography;

namespace Zalvitec.CatalogManager.Consumable.Capture
{
    /// <summary>
    /// Saves and transforms the required information to perform a Save point/repo based catalog.
    /// </summary>
    public class SavePointInfo
    {
        //Required, no defaults
        /// <summary>
        /// Full path to the save point repository being used
        /// </summary>
        public string RepoLocation { get; private set; }
        /// <summary>
        /// "VAR=VALUE VAR2=VALUE2" full list of envvars from repo file
        /// </summary>
        public string RepoEnvVariables { get; private set; }
        /// <summary>
        /// relative path to file under repo, no leading "/"
        /// "flathub/shares/FLAT123456000.vzo"
        /// </summary>
        public string RelativePath { get; private set; }
        /// <summary>
        /// Hex UUID string from .st file (begins with FLAT)
        /// </summary>
        public string StubFileUUID { get; private set; }

        /// <summary>
        /// full path to vznwinio. Adapter Shell will not use cygwin path.
        /// </summary>
        public FileInfo VznWinIOPath { get; private set; }

        /// <summary>
        /// Dictionary of all environment variables required for commands to be run
        /// </summary>
        public Dictionary<string, string> EnvironmentVariables { get; private set; }

        /// <summary>
        /// comma-delimited numeric string containing the numeric Mount IDs,
        /// one for each disk to snap
        /// </summary>
        public string AbmScanList { get; private set; }


        public SavePointInfo(
                      string repoLocation,
                      string repoEnvVariables,
                      string relativePath,
                      string stubFileUUID,
                      string abm_scanList
)
        {
            // This reads no other property, so it can run before the assignments below.
            VznWinIOPath = BuildVznWinIOPath();

            RepoLocation = repoLocation;
            RepoEnvVariables = repoEnvVariables;

            RelativePath = relativePath;
            StubFileUUID = stubFileUUID;
            AbmScanList = abm_scanList;

            // This must stay last because it reads RepoEnvVariables and AbmScanList, which are
            // assigned above.
            EnvironmentVariables = BuildEnvironmentVariables();
        }

        private FileInfo BuildVznWinIOPath()
        {
            IxlevanCygwinPackage pkg = new IxlevanCygwinPackage();
            return new FileInfo(Path.Combine(pkg.BetPath, "vznwinio.exe"));
        }

        /// <summary>
        /// Build a dictionary of required environment variables.
        /// First, take the full list of env vars from the repo file (e.g. "VAR=VALUE VAR2=VALUE2")
        /// Tokenize it into a dict with lower-case keys
        /// Add an item for the AbmScanList which is used by catalog
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> BuildEnvironmentVariables()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            if (!String.IsNullOrEmpty(RepoEnvVariables))
            {
                // Items are split on single spaces, so a value cannot contain a space. Empty items
                // from repeated spaces have no '=' and are skipped.
                string[] vars= RepoEnvVariables.Split(' ');

                foreach (string item in vars)
                {
                    if (item.IndexOf('=') != -1)
                    {
                        // Only the first '=' splits an item, so "A=b=c" gives key "a" and value
                        // "b=c". Keys differing only in case collide after lowering, and Add
                        // throws ArgumentException.
                        string key = item.Substring(0, item.IndexOf('='));
                        string val = item.Substring(item.IndexOf('=') + 1, item.Length - (item.IndexOf('=') + 1));
                        result.Add(key.ToLower(), val);
                    }
                }
            }

            //we need to double sha256 this key now. once here and once before writing the repo file.
            if (result.ContainsKey("aes_key"))
            {
                // This lookup works only because keys were lowered above, so "AES_KEY" in the repo
                // file also matches.
                result["aes_key"] = Sha256.Compute(result["aes_key"]).ToUpper();
            }

            if (!String.IsNullOrEmpty(AbmScanList))
            {
                // The scan list is added after parsing. A repo variable already named
                // disk_scan_list makes Add throw ArgumentException.
                result.Add("disk_scan_list", AbmScanList);
            }

            return result;
        }




        public static string ShortPath(string path)
        {
            return CygwinPackage.GetShortPath(path);
        }
        private string EscapePath(string path)
        {
            return EscapeSpaces(EscapeSlashes(path));
        }

        private string EscapeSlashes(string input)
        {
            return input.Replace("\\", "\\\\");
        }

        private string EscapeSpaces(string input)
        {
            return input.Replace(" ", "\\ ");
        }

    }
}
