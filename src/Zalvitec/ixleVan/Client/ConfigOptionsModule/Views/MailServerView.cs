/*
 * Edits the mail server settings and sends a test email through them. SetData binds an email
 * options DTO to the server, port, from-address and limit-notifications controls, and GetData
 * builds a new DTO from what the controls now hold. The injected presenter's Validate results are
 * shown beside the fields, and ValidateForm records the outcome in HasValidated. The test email
 * goes out asynchronously, and its outcome is reported in SendCompletedCallback. Editing a field
 * clears errors, outlines the test button so Return triggers it, and publishes UnselectedNext.
 * Loading the view, or starting a send, publishes SelectedNext.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Net.Mail;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Windows.Forms.Controls;
using TextBox=Zalvitec.Windows.Forms.Controls.TextBox;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.Views
{
    [SmartPart]
    public partial class MailServerView : BaseConfigView, IMailServerView
    {
        public MailServerView()
        {
            InitializeComponent();

            // Stays false until ValidateForm finds no errors, so the view never reports itself
            // validated before the first test-button click.
            HasValidated = false;
        	btnSendTestEmail.Enabled = true;

        	// These localized strings overwrite the texts set in InitializeComponent, so they must
        	// run after it.
        	viewHeader.Description = Localization.Properties.ixleVanCommonStrings.MailServerDescription;
			viewHeader.Title = Localization.Properties.ixleVanCommonStrings.MailServerTitle;

			txtFrom.NullText = Localization.Properties.ixleVanCommonStrings.MailServerFromEmailAddress;
            lblFrom.Text = Localization.Properties.ixleVanCommonStrings.MailServerFromAddress;
            lblPort.Text = Localization.Properties.ixleVanCommonStrings.AmpPort;
            txtSMTPServer.NullText = Localization.Properties.ixleVanCommonStrings.MailServerSMTPAddress;
            lblSMTPServer.Text = Localization.Properties.ixleVanCommonStrings.MailServerSMTPServer;
            groupBox1.Text = Localization.Properties.ixleVanCommonStrings.MailServerSMTPServerConfiguration;
            btnSendTestEmail.Text = Localization.Properties.ixleVanCommonStrings.MailServerSendTestEmail;
        	checkboxLimitEmailNotifications.Text =
        		Localization.Properties.ixleVanCommonStrings.MailServerLimitEmailNotifications;
        }

        #region Data members

    	/// <summary>
    	/// Used without null checks in Load and ValidateForm, so the Presenter setter must have run
    	/// before the view loads or the test button is clicked.
    	/// </summary>
    	private MailServerPresenter _presenter;
        /// <summary>
        /// Recipient chosen in the test dialog, kept so the asynchronous completion callback can
        /// name it in its message.
        /// </summary>
        private string _sendTo;

        /// <summary>
        /// These keys serve as the DTO property names for data binding and as the ValidationResult
        /// keys matched in SetError, so renaming a DTO property means changing both uses.
        /// </summary>
        private const String SMTP_SERVER = "SMTPServer";
        private const String PORT = "Port";
        private const String FROM_EMAIL = "FromEmail";
    	private const string LIMIT_EMAIL_NOTIFICATIONS = "LimitEmailNotifications";
        private const string TEXT_PROPERTY = "Text";
    	private const string CHECKED_PROPERTY = "Checked";
        #endregion

        #region Properties
        
        /// <summary>
        /// CreateNew has ObjectBuilder build a fresh presenter for this view and assign it here.
        /// </summary>
        [CreateNew]
        public MailServerPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Gives the presenter a reference back to this view.
                _presenter.View = this;
            }
        }

		/// <summary>
		/// True only when the last ValidateForm call found no field errors; edits do not reset it.
		/// </summary>
		public Boolean HasValidated { get; set; }
        #endregion
        
        #region Methods

        public void SetData(ConfigOptionsBaseDTO dto)
        {
            // A DTO of any other type is ignored and the controls keep their previous bindings.
            ConfigOptionsEmailDTO emailOptions = dto as ConfigOptionsEmailDTO;
            if(emailOptions != null)
            {
                // WinForms throws if a second binding is added for the same control property, so
                // clearing first lets SetData be called again with a new DTO.
                txtSMTPServer.DataBindings.Clear();
                txtPort.DataBindings.Clear();
                txtFrom.DataBindings.Clear();
            	checkboxLimitEmailNotifications.DataBindings.Clear();

                txtSMTPServer.DataBindings.Add(TEXT_PROPERTY, emailOptions, SMTP_SERVER);
                txtPort.DataBindings.Add(TEXT_PROPERTY, emailOptions, PORT);
                txtFrom.DataBindings.Add(TEXT_PROPERTY, emailOptions, FROM_EMAIL);
				checkboxLimitEmailNotifications.DataBindings.Add(CHECKED_PROPERTY, emailOptions, LIMIT_EMAIL_NOTIFICATIONS);
            }
        }

        public ConfigOptionsBaseDTO GetData()
        {
            // Stays -1 unless the masked editor's Value is a boxed Int32, e.g. Value 25 gives port
            // 25.
            int port = -1;
            if(txtPort.Value.GetType() == typeof(Int32))
            {
                port = (Int32)txtPort.Value;
            }
            // Builds a new DTO from the control values rather than returning the bound one.
            return new ConfigOptionsEmailDTO(txtSMTPServer.Text, 
                                             port, 
                                             txtFrom.Text,
											 checkboxLimitEmailNotifications.Checked);
        }

        /// <summary>
        /// Returns true if any result is keyed to the server, from or port field, or if anything
        /// throws. A results set holding only other keys gives false and shows nothing.
        /// </summary>
        private Boolean SetError(ValidationResults results)
        {
            Boolean hasErrors = false;
            try
            {
                // Clears earlier markers so only the current results are shown.
                errorProvider.Clear();
                foreach (ValidationResult vr in results)
                {
                    // The message is treated as a resource name first; when no such resource
                    // exists, the raw message is shown.
                    string message = Localization.Properties.ixleVanCommonStrings.ResourceManager.GetString(vr.Message) ?? vr.Message;

                    if (vr.Key == SMTP_SERVER)
                    {
                        errorProvider.SetError(txtSMTPServer, message);
                        hasErrors = true;
                    }
                    if (vr.Key == FROM_EMAIL)
                    {
                        errorProvider.SetError(txtFrom, message);
                        hasErrors = true;
                    }

                    if (vr.Key == PORT)
                    {
                        errorProvider.SetError(txtPort, message);
                        hasErrors = true;
                    }
                }
            } catch(Exception)
            {
                // A failure while showing errors counts as an error, so validation cannot pass by
                // accident.
                hasErrors = true;
            }
            return hasErrors;
        }

        private void ValidateForm()
        {
            if (SetError(_presenter.Validate()))
            {
                HasValidated = false;
            } else
            {
                HasValidated = true;
            }
        }

        private void SendCompletedCallback(object sender, AsyncCompletedEventArgs e)
        {
            // When called off the UI thread, the callback re-invokes itself on the UI thread,
            // where InvokeRequired is false and the message box can be shown.
            if(!InvokeRequired)
            {
                MessageBoxIcon icon;
                if(e.Error == null)
                {
                    icon = MessageBoxIcon.Asterisk;

                    MessageBox.Show(string.Format("{0}\n{1} {2}.",
                        Localization.Properties.ixleVanCommonStrings.MailServerSMTPServerVerifiedSuccessfully,
                        Localization.Properties.ixleVanCommonStrings.MailServerAnEmailWasSentTo,
                        _sendTo),
                        Localization.Properties.ixleVanCommonStrings.MailServerSMTPVerification,
                        MessageBoxButtons.OK, icon);
                } else
                {
                    const string text = "{0}\n\r{1}";
                    // Success and failure both use the Asterisk icon; only the text differs.
                    icon = MessageBoxIcon.Asterisk;

                    MessageBox.Show(string.Format(text,
                        Localization.Properties.ixleVanCommonStrings.MailServerSMTPServerVerificationFailed, 
                        e.Error.Message),
						Localization.Properties.ixleVanCommonStrings.MailServerSMTPVerification,
                        MessageBoxButtons.OK, icon);
                }
            } else
            {
                Invoke(new SendCompletedEventHandler(SendCompletedCallback), new object[] { sender, e });
            }
        }

        private void MailServerView_Load(object sender, EventArgs e)
        {
            _presenter.InitializeView();
        	// With the outline off, Return is not captured by the test button until a field is
        	// edited.
        	btnSendTestEmail.ShowOutline = false;

            // The view announces SelectedNext on load; a null check is needed because the event
            // has no handler until a subscriber attaches.
            if (ShowSelectedNext != null)
                ShowSelectedNext(this, new EventArgs());
        }

        /// <summary>
        /// Processes a command key.
        /// </summary>
        /// <param name="msg">A <see cref="T:System.Windows.Forms.Message"/>, passed by reference, that represents the window message to process.</param>
        /// <param name="keyData">One of the <see cref="T:System.Windows.Forms.Keys"/> values that represents the key to process.</param>
        /// <returns>
        /// true if the character was processed by the control; otherwise, false.
        /// </returns>
        protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Return sends a test only while the button is outlined, which is true after any field
            // edit and false again after load or a started send. Any other key goes to the base
            // handling.
            if (keyData == Keys.Return && btnSendTestEmail.Enabled && btnSendTestEmail.ShowOutline)
            {
                btnSendTestEmail.PerformClick();
                return true;
            }
            
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Handles the Click event of the btnSendTestEmail control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">System.EventArgs.</param>
        private void btnSendTestEmail_Click(object sender, EventArgs e)
        {
            // Validation runs before the thread check, so the Invoke branch below validates a
            // second time when it re-enters.
            ValidateForm();
            if (HasValidated)
            {
                if(!InvokeRequired)
                {
                    TestEmailDestinationDialog dlg = new TestEmailDestinationDialog();
                    // The dialog starts with the from address as its recipient. Any result other
                    // than OK returns without sending.
                    dlg.SendTo = txtFrom.Text;
                    
                    if(dlg.ShowDialog(this) != DialogResult.OK)
                        return;
                    
                    _sendTo = dlg.SendTo;

                    // These addresses are built before the try block, so exceptions from them are
                    // not caught by the handlers below.
                    MailAddress from = new MailAddress(txtFrom.Text);
                    MailAddress to = new MailAddress(_sendTo);
                    MailMessage testEmail = new MailMessage(from, to);
                    testEmail.Subject = string.Format(Localization.Properties.ixleVanCommonStrings.MailServerTestEmailSubject, Localization.Properties.ixleVanCommonStrings.ixleVanLongName);
                    testEmail.Body = string.Format(Localization.Properties.ixleVanCommonStrings.MailServerTestEmailBody, Localization.Properties.ixleVanCommonStrings.ixleVanLongName, Environment.MachineName);
                    try
                    {
                        // Int32.Parse reads the port from the editor's text; a parse failure falls
                        // into the general catch.
                        SmtpClient client = new SmtpClient(txtSMTPServer.Text, Int32.Parse(txtPort.Text));
                        client.SendCompleted += SendCompletedCallback;

                        // The user state is handed back in the completion event args, but
                        // SendCompletedCallback does not read it.
                        string userState = "test message";
                        // SendAsync returns at once; delivery success or failure arrives later in
                        // SendCompletedCallback, and only errors raised while starting the send
                        // reach the catches here.
                        client.SendAsync(testEmail, userState);
                        // Removes the outline so Return stops resending until the next edit, and
                        // announces SelectedNext as on load.
                        btnSendTestEmail.ShowOutline = false;

                        if (ShowSelectedNext != null)
                            ShowSelectedNext(this, new EventArgs());
                    }
                    catch (SmtpException sEx)
                    {
                        const string text = "{0}\n\r{1}";
                        MessageBoxIcon icon = MessageBoxIcon.Asterisk;

                        MessageBox.Show(string.Format(text, 
                            Localization.Properties.ixleVanCommonStrings.MailServerSMTPServerVerificationFailed, 
                            sEx.Message),
							Localization.Properties.ixleVanCommonStrings.MailServerSMTPVerification,
                            MessageBoxButtons.OK, icon);
                    }
                    catch (Exception ex)
                    {
                        const string text = "{0}\n\r{1}";
                        MessageBoxIcon icon = MessageBoxIcon.Asterisk;

                        MessageBox.Show(string.Format(text,
                            Localization.Properties.ixleVanCommonStrings.MailServerSMTPServerVerificationFailed,
                            ex.Message),
							Localization.Properties.ixleVanCommonStrings.MailServerSMTPVerification, 
                            MessageBoxButtons.OK, icon);
                    }
                } else
                {
                    // Re-enters this handler on the UI thread, where the dialog and message boxes
                    // can be shown.
                    Invoke(new EventHandler(btnSendTestEmail_Click), new object[] {sender, e});                    
                }
            }
        }
        
        /// <summary>
        /// Handles the TextChanged event of the txtSMTPServer control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">System.EventArgs.</param>
        private void txtSMTPServer_TextChanged(object sender, EventArgs e)
        {
            // Any edit clears all field error markers, not only this field's. Only this handler
            // also calls NotifyDefault.
            errorProvider.Clear();
            btnSendTestEmail.NotifyDefault(true);
            btnSendTestEmail.ShowOutline = true;

            if (ShowUnselectedNext != null)
                ShowUnselectedNext(this, new EventArgs());
        }

        /// <summary>
        /// Handles the TextChanged event of the txtPort control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">System.EventArgs.</param>
        private void txtPort_TextChanged(object sender, EventArgs e)
        {
            errorProvider.Clear();
            btnSendTestEmail.ShowOutline = true;

            if (ShowUnselectedNext != null)
                ShowUnselectedNext(this, new EventArgs());
        }

        /// <summary>
        /// Handles the TextChanged event of the txtFrom control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">System.EventArgs.</param>
        private void txtFrom_TextChanged(object sender, EventArgs e)
        {
            errorProvider.Clear();
            btnSendTestEmail.ShowOutline = true;

            if (ShowUnselectedNext != null)
                ShowUnselectedNext(this, new EventArgs());
        }

        #endregion

        #region Events

        /// <summary>
        /// Global topics let subscribers elsewhere in the application react to this view's state
        /// through the event broker.
        /// </summary>
        [EventPublication("Global::ixleVan/Client/SelectedNext", PublicationScope.Global)]
        public event EventHandler ShowSelectedNext;


        [EventPublication("Global::ixleVan/Client/UnselectedNext", PublicationScope.Global)]
        public event EventHandler ShowUnselectedNext;

        #endregion
    }
}
