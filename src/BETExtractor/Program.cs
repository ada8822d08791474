/*
 * Runs as a command-line tool that checks its arguments and picks a package by flag: "-VR" selects
 * IxlevanCygwinPackage and "-PA" selects PhysicalApplianceCygwinPackage. Main creates the optional
 * destination directory first, then builds an Extractor with that path. The chosen package goes to
 * a LocalDependencyManager's VerifyReadyToRunCommand.
 */
using Zalvitec.BET.DependencyManagement;
using Zalvitec.BET.Packages.Wrappers;
using Zalvitec.Shell.DependencyManagement;
using System.IO;
using System;

namespace BETExtractor
{
    class Extractor
    {
        /// <summary>
        /// A null or empty destination makes both extract methods use the package's parameterless
        /// constructor.
        /// </summary>
        public Extractor(string destinationPath)
        {
            DestinationPath = destinationPath;
        }

        public String DestinationPath { get; private set; }

        public void ExtractForIxlevan()
        {
            // Uses the Service execution context, while the physical appliance path uses Cli.
            var dm = new LocalDependencyManager(ExecutionContext.Service);

            var pkg = string.IsNullOrEmpty(DestinationPath) ? 
                new IxlevanCygwinPackage() : new IxlevanCygwinPackage(DestinationPath);

            dm.VerifyReadyToRunCommand(pkg);
        }

        public void ExtractForPhysicalAppliance()
        {
            var dm = new LocalDependencyManager(ExecutionContext.Cli);

            var pkg = string.IsNullOrEmpty(DestinationPath) ? 
                new PhysicalApplianceCygwinPackage() : new PhysicalApplianceCygwinPackage(DestinationPath);

            dm.VerifyReadyToRunCommand(pkg);
        }
    }

    class Program
    {
        static void Main(string[] args)
        {
            // Accepts a flag plus at most one destination path, e.g. "-PA C:\out"; zero or three
            // arguments print usage.
            if (args.Length == 0 || args.Length > 2)
            {
                PrintUsage();
                return;
            }

            if (args[0] != "-VR" && args[0] != "-PA")
            {
                PrintUsage();
                return;
            }

            // create the directory
            var path = args.Length > 1 ? args[1] : null;

            // Directory.CreateDirectory also creates any missing parent directories.
            if (!string.IsNullOrEmpty(path) && !Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

            // extract the files
            var extractor = new Extractor(path);

            switch (args[0])
            {
                    case "-VR":
                        extractor.ExtractForIxlevan();
                        break;

                    case "-PA":
                        extractor.ExtractForPhysicalAppliance();
                        break;

                    default:
                        PrintUsage();
                        break;
            }
        }

        static void PrintUsage()
        {
            Console.WriteLine("Usage: BETExtractor -{VR|PA} [Destination path]");
        }
    }
}
