/*
 * Builds a workflow for a manifest from an XML step configuration stored under Config/Files beside
 * the entry assembly. Each workflow gets a module factory resolved from the component context.
 */
using System;
using System.IO;
using Autofac;
using System.Reflection;

namespace Zalvitec.CatalogManager.Workflow.Workflows
{
    using Manifest;
    using Modules;
    using CoreLibrary.Serialization;
    using Config;

    class WorkflowFactory : IWorkflowFactory
    {
        private readonly IComponentContext _ctx;

        public WorkflowFactory(IComponentContext _ctx)
        {
            this._ctx = _ctx;
        }


        public IWorkflow CreateWorkflowFromManifest(WorkflowManifest manifest)
        {
            // A null manifest or any other manifest type falls through every check and yields
            // null.
            if (manifest is ActivateManifest)
            {
                return CreateActivateWorkflow();
            }
            else if (manifest is DeleteManifest)
            {
                return CreateDeleteWorkflow();
            }
            else if (manifest is SaveManifest)
            {
                return CreateSaveWorkflow();
            }

            return null;
        }

        public IWorkflow CreateSaveWorkflow()
        {
            return CreateWorkflow(@"Config\Files\SaveWorkflowConfig.xml");
        }

        public IWorkflow CreateActivateWorkflow()
        {
            return CreateWorkflow(@"Config\Files\ActivateWorkflowConfig.xml");
        }

        public IWorkflow CreateDeleteWorkflow()
        {
            return CreateWorkflow(@"Config\Files\DeleteWorkflowConfig.xml");
        }

        protected virtual Workflow CreateWorkflow(string filePath)
        {
            // When there is no entry assembly, which can happen under some hosts, the
            // configuration path is resolved from the current directory instead.
            string appPath = Assembly.GetEntryAssembly() != null ?
                                new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName :
                                Environment.CurrentDirectory;

            // Backslashes are swapped for the platform separator, so
            // "Config\Files\SaveWorkflowConfig.xml" becomes "Config/Files/SaveWorkflowConfig.xml"
            // on Unix-like systems.
            FileInfo configFile = new FileInfo(Path.Combine(appPath, filePath.Replace('\\', Path.DirectorySeparatorChar)));
            WorkflowConfig config = ReadWorkflowConfig(configFile); 
            
            return new Workflow(config, _ctx.Resolve<IModuleFactory>());
        }

        protected virtual WorkflowConfig ReadWorkflowConfig(FileInfo configFile)
        {
            // A missing or unreadable file makes File.OpenText throw, and the exception reaches
            // the caller of the Create method.
            using (StreamReader reader = File.OpenText(configFile.FullName))
            {
                string xmlConfig = reader.ReadToEnd();
                reader.Close();
                // The whole file text is deserialized into the step and rollback configuration the
                // workflow runs from.
                return XmlSerializer.FromString<WorkflowConfig>(xmlConfig);
            }
        }
    }
}
