using System;
using System.Windows.Forms;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Database.Installer
{
    public partial class ScriptViewerForm : Form
    {
        #region " Constructors "

        public ScriptViewerForm()
        {
            InitializeComponent();
            this.btnClose.Text = ixleVanCommonStrings.Close;
            Text = ixleVanCommonStrings.ViewScript;
        }

        #endregion " Constructors "

        #region " Properties "

        public String ScriptText
        {
            set { this.rtbViewScript.Text = value; }
            get { return rtbViewScript.Text; }
        }

        public string ScriptPath
        {
            set { this.Text = "View Script: " + value; }
            get { return this.Text; }
        }

        #endregion " Properties "

        #region " Functions "

        public void AppendScriptText(String text)
        {
            this.rtbViewScript.AppendText(text);
        }

        #endregion " Functions "
    }
}
