/*
 * Holds one row of the screenshot and video list: whether the file is selected and its path.
 */
using Infragistics.Win.Misc;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.Views
{
    public class ScreenshotVideoRows
    {
        /// <summary>
        /// The path is fixed at construction, and only Selected can change afterwards.
        /// </summary>
        public ScreenshotVideoRows(bool selected, string fileName)
        {
            Selected = selected;
            _fileName = fileName;
        }

        public bool Selected { get; set; }

        private string _fileName;

        public string FilePath
        {
            get { return _fileName; }
        }
    }
}
