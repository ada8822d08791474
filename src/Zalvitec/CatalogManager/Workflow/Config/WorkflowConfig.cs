/*
 * Describes a named workflow as two ordered lists of steps, one for normal running and one for
 * rollback, filled by XmlSerializer.
 */
using System;
using System.Collections;
using System.Xml.Serialization;

namespace Zalvitec.CatalogManager.Workflow.Config
{
    [Serializable()]
    public class WorkflowConfig
    {
        protected string _name;
        protected string _description;
        protected ArrayList _steps = new ArrayList();
        protected ArrayList _rollbackSteps = new ArrayList();

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        /// <summary>
        /// The item type makes XmlSerializer build each entry as a WorkflowStep, which reads itself
        /// through its own ReadXml.
        /// </summary>
        [XmlArrayItem(typeof(WorkflowStep))]
        public ArrayList Steps
        {
            get { return _steps; }
            set { _steps = value; }
        }

        /// <summary>
        /// Rollback steps are kept apart from Steps but use the same item type.
        /// </summary>
        [XmlArrayItem(typeof(WorkflowStep))]
        public ArrayList RollbackSteps
        {
            get { return _rollbackSteps; }
            set { _rollbackSteps = value; }
        }
    }
}
