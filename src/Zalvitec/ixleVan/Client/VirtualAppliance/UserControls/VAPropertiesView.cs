/*
 * Provides a view for editing virtual appliance settings (name, IP address, root password, IP
 * override and cluster default), either as a dialog over existing configs or inside a deployment
 * flow. InitializeView stores the config list and EditVA fills the fields, switching to a shared
 * multi-edit mode when more than one config is given. Text and checkbox handlers validate through
 * the Presenter, record problems on vaErrorProvider, and call OnValidate, which raises
 * OnVAValidated with Cancel set when anything is invalid or empty. When Presenter.VADeploymentDTO
 * exists, the handlers also copy each change into it. OkClick writes the field values into every
 * config and saves them through the presenter.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Zalvitec.ixleVan.Client.VirtualAppliance.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using vRng = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings;
using Zalvitec.Windows.Forms.Interfaces;

#endregion

namespace Zalvitec.ixleVan.Client.VirtualAppliance.UserControls
{
    [SmartPart]
    internal class VAPropertiesView : VAViewPropertyDesigner, IVAProperties, IBaseView
    {
        /// <summary>
        /// Win32 focus message id that InitializeView posts to the password box.
        /// </summary>
        public const uint WM_SETFOCUS = 0x0007;

				/// <summary>
				/// Configs being edited; when this is null or empty, OkClick closes with Cancel
				/// instead of saving.
				/// </summary>
				private List<VirtualApplianceConfigDTO> _configDtoList;
				/// <summary>
				/// Set by tbvaName_TextChanged when a deployment DTO exists; once true,
				/// SetDefaultVaName no longer overwrites the name.
				/// </summary>
				private bool _nameChanged;

					/// <summary>
					/// Queues the message on the window's thread and returns without waiting for it
					/// to be handled.
					/// </summary>
					[DllImport("user32.dll", EntryPoint="PostMessage", CharSet=CharSet.Auto, ExactSpelling=false, SetLastError=true)]
					public static extern bool PostMessage(IntPtr hWnd, uint Msg, uint wParam, uint lParam);

				

				/// <summary>
				/// Cancel is true when either field has an error or is empty; InitializeView hooks
				/// this event to the OK button's Enabled state.
				/// </summary>
				public event EventHandler<CancelEventArgs> OnVAValidated;

				public string IPAddress
				{
					get { return tbFQDN.Text;}
					// A null value becomes an empty box, but only a non-null value runs
					// ValidateIPAddress. Setting Text also raises IPAddressTextChanged.
					set { tbFQDN.Text = (value == null) ? string.Empty : value.ToString();
									if (value != null)
									{
                                        ValidateIPAddress();
									}
					}
				}

				public string VAName
				{
					get { return tbvaName.Text; }
					set{ tbvaName.Text = value; }
				}

				public string RootPassword
				{
					get { return tbRootPassword.Text; }
				}
				
				public bool OverrideIP
				{
					get { return checkboxOverride.Checked; }
				}

				public bool ClusterDefault
				{
					get { return checkboxClusterDefault.Checked; }
				}

				public bool IsParentAWizardPage { get; set; }
				public HostSystemNodeDTO SelectedHostNodeDto { get;set;}	

			#region Methods
                
				internal void Cancel(object sender, EventArgs e)
                {
                    Presenter.Cancel();
                }

				internal void EditVA()
				{
				    // With no configs there is nothing to show, and the fields keep their current
				    // values.
				    if (_configDtoList == null || _configDtoList.Count == 0) return;
					// Multi-edit locks the IP box behind a placeholder and blanks the password and
					// flags, so one set of values is applied to every config; OkClick looks for
					// the same placeholder text and leaves each config's IP alone.
					if (_configDtoList.Count > 1)
					{
						tbFQDN.Text = "[Multiple IP Addresses]";
						tbFQDN.ReadOnly = true;
						checkboxOverride.Enabled = false;
						tbRootPassword.Text = string.Empty;
                        checkboxOverride.Checked = false;
                        checkboxClusterDefault.Checked = false;
					}
					else
					{ 
						tbFQDN.Text = _configDtoList[0].IPAdress;	
						tbRootPassword.Text = _configDtoList[0].RootPassword;
						// The override counts as set whenever IPAddressOverride is non-null. A
						// change to Checked runs checkboxOverride_CheckedChanged, which can
						// replace the text assigned just above.
						checkboxOverride.Checked = _configDtoList[0].VirtualApplianceDTO.IPAddressOverride != null;
                        checkboxClusterDefault.Checked = _configDtoList[0].VirtualApplianceDTO.ClusterDefault;
					}
					tbvaName.ReadOnly = true;
					// The name can't be edited here; in multi-edit a localized label stands in for
					// the individual names.
					tbvaName.Text = (_configDtoList.Count > 1) ? vRng.VirtualAppliancesMultipleEdit : _configDtoList[0].VAName;
					tbRootPassword.Focus();
				}

				private void InvokeOnValidated(CancelEventArgs e)
				{
					// Copying the delegate to a local first means the null check and the call use
					// the same handler list.
					EventHandler<CancelEventArgs> handler = OnVAValidated;

					if (handler != null) handler(this, e);
				}
				
				private void ValidateIPAddress()
				{
					vaErrorProvider.Clear();

					#region Is the presenter set?
					// Without a presenter, validation is skipped and errors stay cleared.
					if(Presenter == null)
					{
						return;
					}
					#endregion

                    #region VA PoweredOn?
				    // If the presenter's check fails, the IP box is emptied and the method returns
				    // before OnValidate runs.
				    if (!Presenter.Validate())
				    {
				        vaErrorProvider.SetError(tbFQDN, vRng.VirtualApplianceNotPoweredOn);
				        tbFQDN.Text = string.Empty;
				        return;
				    }
				    #endregion

					#region Is the IP a valid IP
					ValidationResults vr = Presenter.Validate(new FQDNValidator(tbFQDN.Text));

					if(!vr.IsValid)
					{
						vaErrorProvider.SetError(tbFQDN, vRng.VirtualApplianceFQDN);
					}
					#endregion

					// Focus moves to the password box only when the IP box has no error.
					if (vaErrorProvider.GetError(tbFQDN) == string.Empty)
					{
						tbRootPassword.Focus();
					}

				    OnValidate();
				}

				private void RootPasswordTextChanged(object sender, EventArgs e)
				{
					if(sender == null || !(sender is TextBox))
					{
						return;
					}

					// Clears only the password box's error; any error on the IP box stays in
					// place.
					vaErrorProvider.SetError(sender as Control, string.Empty);
					ValidationResults vr = Presenter.Validate(new PasswordValidator(((TextBox)sender).Text));

					if(!vr.IsValid)
					{
                        vaErrorProvider.SetError(sender as Control, vRng.VirtualApplianceRootPassword);
					}
                    
                    OnValidate();
				}

				private void IPAddressTextChanged(object sender, EventArgs e)
				{
					if(sender == null || !(sender is TextBox))
					{
						return;
					}

					// Clear removes the errors on all controls, not just the IP box.
					vaErrorProvider.Clear();

				    // The multi-edit placeholder is not a real address, so validating it is
				    // skipped.
				    if (tbFQDN.Text != "[Multiple IP Addresses]")
				    {
				        ValidationResults vr = Presenter.Validate(new FQDNValidator(tbFQDN.Text));

				        if (!vr.IsValid)
				        {
				            // The error text depends on the mode: an invalid IP in a deployment
				            // flow, otherwise a prompt to select a virtual appliance.
				            if (Presenter.VADeploymentDTO != null)
				            {
				                vaErrorProvider.SetError(tbFQDN, vRng.VADInvalidIP);
				            }
				            else
				            {
				                vaErrorProvider.SetError(tbFQDN, vRng.VirtualApplianceSelectVA);
				            }
				        }
				    }

				    OnValidate();

                    // The text reaches the deployment DTO even when it failed validation.
                    if(Presenter.VADeploymentDTO != null)
                    {
                        Presenter.VADeploymentDTO.IPAddress = tbFQDN.Text;
                    }
				}

				private void OnValidate()
				{
					// Example: a valid IP with an empty password still gives Cancel = true, so the
					// OK button stays disabled.
					InvokeOnValidated(new CancelEventArgs(
						vaErrorProvider.GetError(tbRootPassword) != string.Empty ||
						vaErrorProvider.GetError(tbFQDN) != string.Empty ||
						tbFQDN.Text == string.Empty ||
						tbRootPassword.Text == string.Empty));
				}

				private void RootPasswordGotFocus(object sender, EventArgs e)
				{
					tbRootPassword.Select();
				}

				private void OkClick(object sender, EventArgs e)
				{
				    try
				    {
				        // With nothing to save, the dialog closes as cancelled.
				        if (_configDtoList == null || _configDtoList.Count == 0)
				        {
				            Close(DialogResult.Cancel);
				            return;
				        }
				        foreach (VirtualApplianceConfigDTO config in _configDtoList)
				        {
				            config.RootPassword = tbRootPassword.Text;
				            config.VirtualApplianceDTO.RootPassword = tbRootPassword.Text;
				            if (tbFQDN.Text != "[Multiple IP Addresses]")
				            {
				                config.IPAdress = tbFQDN.Text;
				                // When the override is unchecked the override value is stored as
				                // null, and EditVA later reads that back as unchecked.
				                config.VirtualApplianceDTO.IPAddressOverride = checkboxOverride.Checked ? tbFQDN.Text : null;
				            }
				            config.ClusterDefault = checkboxClusterDefault.Checked;
                            config.VirtualApplianceDTO.ClusterDefault = checkboxClusterDefault.Checked;
				        }
				        Presenter.Save(_configDtoList);
				        Close(DialogResult.OK);
				    }
				    catch (VirtualApplianceValidationException ex)
				    {
				        ShowError(ex.Message);
				        ((Form)Parent.Parent).DialogResult = DialogResult.None;
				    }
				    catch (Exception exc)
				    {
				        // Any other failure is shown with its message on a new line, inserted into
				        // the localized format string.
				        ShowError(string.Format(vRng.VirtualApplianceSaveFailedMultiple, "\n" + exc.Message));
				        ((Form)Parent.Parent).DialogResult = DialogResult.None;
				    }
				}

				private void VAPropertiesViewOnVAValidated(object sender, CancelEventArgs e)
				{
					buttonOK.Enabled = !e.Cancel;
				}

				private void checkboxOverride_CheckedChanged(object sender, EventArgs e)
				{
					// The IP box is editable only while the override is checked.
					tbFQDN.ReadOnly = !checkboxOverride.Checked;
				    if (checkboxOverride.Checked)
				    {
                        // When the override is on, the text shows the stored override; when it is
                        // off, it shows the guest IP reported for the VM node. Either way the text
                        // change runs IPAddressTextChanged.
                        tbFQDN.Text = Presenter.VaDTO != null ? Presenter.VaDTO.IPAddressOverride : string.Empty;
				    }
				    else
				    {
				        tbFQDN.Text = Presenter.VirtualMachineNodeDTO != null ? Presenter.VirtualMachineNodeDTO.GuestIpAddress : string.Empty;
				    }

                    if(Presenter.VADeploymentDTO != null)
                    {
                        Presenter.VADeploymentDTO.IPAddressOverriden = checkboxOverride.Checked;
                    }
				}

                private void tbvaName_TextChanged(object sender, EventArgs e)
                {
                    // Only user edits in a deployment flow mark the name as changed;
                    // SetDefaultVaName unhooks this handler while it writes its default.
                    if (Presenter.VADeploymentDTO != null)
                    {
                        Presenter.VADeploymentDTO.VAName = tbvaName.Text;
                        _nameChanged = true;
                    }
                }

				public void ValidateVA()
				{
					OnValidate();
				}
			#endregion

			#region Construction
				/// <summary>
				/// Localizes the labels, turns off CausesValidation on the text boxes, and wires
				/// the handlers. Validation is driven by TextChanged, not by focus-change
				/// Validating events.
				/// </summary>
				public VAPropertiesView ()
				{
					InitializeComponent();
				    lblVAName.Text = vRng.VirtualApplianceLabel;
                    lblFQDN.Text = vRng.IPAddress;
                    lblRootPassword.Text = vRng.RootPassword;
                    checkboxClusterDefault.Text = vRng.VirtualApplianceClusterDefault;
                    GroupBox.Text = vRng.VirtualApplianceProperties;
			        Title = vRng.VirtualApplianceModifyVA;
                    Header.Title = vRng.VirtualApplianceModifyVA;
                    Header.Description = vRng.VirtualApplianceModifyDescription;
					tbFQDN.ReadOnly = true;
					tbvaName.CausesValidation = false;
					tbFQDN.CausesValidation = false;
					tbRootPassword.CausesValidation = false;
					CausesValidation = true;
				    tbFQDN.Multiline = false;
				    tbvaName.Multiline = false;
				    ShowHeader = true;
					buttonOK.Click += OkClick;
					tbRootPassword.GotFocus += RootPasswordGotFocus;
					tbRootPassword.TextChanged += RootPasswordTextChanged;
					tbFQDN.TextChanged += IPAddressTextChanged;
				    tbvaName.TextChanged += tbvaName_TextChanged;
                    checkboxClusterDefault.CheckedChanged += checkboxClusterDefault_CheckedChanged;
				    // Replaces the designer's default caption with the localized text.
				    checkboxOverride.Text = vRng.OverrideIPAddress;
				}

				private void checkboxClusterDefault_CheckedChanged(object sender, EventArgs e)
				{
				    if (Presenter.VADeploymentDTO != null)
				    {
				        // The DTO stores the inverse: checking "cluster default" means the VA is
				        // not host-only.
				        Presenter.VADeploymentDTO.VAonHost = !checkboxClusterDefault.Checked;
				    }
				}

				/// <summary>
				/// Buttons and header show only when the view is used as a dialog.
				/// </summary>
				public void InitializeView(List<VirtualApplianceConfigDTO> configDtos, bool showDialogButtons)
				{
                    InitializeLayout();
				    Buttons.Visible = showDialogButtons;
					Header.Visible = showDialogButtons;
				    _configDtoList = configDtos;
					if (_configDtoList != null && _configDtoList.Count > 0)
					{
						EditVA();
						// OnVAValidated is hooked to the OK button only when there are configs to
						// edit.
						OnVAValidated += VAPropertiesViewOnVAValidated;

                        // Reading Handle creates the window handle if needed. The posted message
                        // is processed after pending messages, so focus lands on the password
                        // after the form has shown.
                        PostMessage(tbRootPassword.Handle, WM_SETFOCUS, 0, 0);
					}
					else
					{
						// With no configs, the override checkbox is enabled so an address can be
						// entered.
						checkboxOverride.Enabled = true;
					}
				}

                /// <summary>
                /// Resets all the text fields associated with this view
                /// This is to be used to avoid presenting a user with sensitive information like usernames and passwords
                /// </summary>
		        public override void ResetText()
		        {
                    VAName = string.Empty;
                    // Going through the property runs ValidateIPAddress on the empty text.
                    IPAddress = string.Empty;
                    tbRootPassword.Text = string.Empty;
                    vaErrorProvider.Clear();
		        }

                public void EnableClusterDefault(bool enable)
                {
                    checkboxClusterDefault.Enabled = enable;
                }
			    #endregion

                #region Layout

                public void UpdateControlLayoutForEditVA()
                {
                    // Fixed 370×120 group box for the edit layout.
                    GroupBox.ClientSize = new System.Drawing.Size(370, 120);
                    Dock = DockStyle.None;
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    GroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Default;
                    GroupBox.Dock = DockStyle.Top;
                    InitializeViewForVA();
                }

                public void UpdateControlForAddVA()
                {
                    // A 1-pixel-high group box collapses it for the add layout, and the IP and
                    // cluster controls are hidden.
                    GroupBox.ClientSize = new System.Drawing.Size(370, 1);
                    Dock = DockStyle.None;
                    Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                    GroupBox.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Default;
                    GroupBox.Dock = DockStyle.Top;
                    tbFQDN.Visible = false;
                    checkboxOverride.Visible = false;
                    lblFQDN.Visible = false;
                    checkboxClusterDefault.Visible = false;
                    InitializeViewForVA();
                }

                /// <summary>
                /// Hides the header and password fields and makes the name editable; both layout
                /// methods end here.
                /// </summary>
                private void InitializeViewForVA()
                {
                    Header.Visible = false;
                    lblRootPassword.Visible = false;
                    tbRootPassword.Visible = false;
                    tbvaName.Enabled = true;
                    tbvaName.ReadOnly = false;
                    tbFQDN.ReadOnly = true;
                    checkboxClusterDefault.Location = new System.Drawing.Point(14, 90);
                    lblVAName.Text = vRng.VAName;
                }

                /// <summary>
                /// A null DTO leaves the view unchanged.
                /// </summary>
                public void SetupViewForDeploymentWizard(VADeploymentDTO dto)
                {
                    if (dto != null)
                    {
                        SelectedHostNodeDto = dto.SelectedHostNodeDTO;
                        SetDefaultVaName();
                    }
                }

                /// <summary>
                /// Setting these values raises their change handlers, which write back into
                /// Presenter.VADeploymentDTO. Both that DTO and dto.SelectedHostNodeDTO must be
                /// non-null.
                /// </summary>
                public void SetupViewForVAConfiguration(VADeploymentDTO dto)
                {
                    tbFQDN.Text = dto.IPAddress;
                    checkboxOverride.Checked = Presenter.VADeploymentDTO.IPAddressOverriden;
                    tbvaName.Text = dto.VAName;
                    tbvaName.Enabled = false;
                    checkboxClusterDefault.Checked = !dto.VAonHost;
                    // Whether the cluster-default box can change is decided by the presenter from
                    // the selected host's name.
                    EnableClusterDefault(Presenter.CanEditClusterDefaultVA(dto.SelectedHostNodeDTO.Name));
                    tbFQDN.Visible = true;
                    checkboxOverride.Visible = true;
                    lblFQDN.Visible = true;
                }

                private void SetDefaultVaName()
                {
                    // A name the user typed is never replaced by the default.
                    if (_nameChanged) return;
                    // Unhooking stops this method's own write from setting _nameChanged; it is
                    // rehooked at the end.
                    tbvaName.TextChanged -= tbvaName_TextChanged;
                    if (SelectedHostNodeDto != null)
                    {
                        int num;
                        string[] nameParts = SelectedHostNodeDto.Name.Split(new[] {'.' });
                        if (Int32.TryParse(nameParts[0], out num))
                        {
                            tbvaName.Text = (String.Format(vRng.VADDefaultVAName, SelectedHostNodeDto.Name));
                        }
                        else
                        {
                            tbvaName.Text = (String.Format(vRng.VADDefaultVAName, nameParts[0]));
                        }
                    }
                    // The default name is copied into the deployment DTO even when no host is
                    // selected.
                    if (Presenter.VADeploymentDTO != null)
                    {
                        Presenter.VADeploymentDTO.VAName = tbvaName.Text;
                    }
                    tbvaName.TextChanged += tbvaName_TextChanged;
                }

                #endregion Layout

                #region Component Designer generated code

                /// <summary>
                /// Owns the designer components created with it, which Dispose releases.
                /// </summary>
                private IContainer components;
                private Zalvitec.ixleVan.Client.Common.UserControls.ErrorProvider vaErrorProvider;
                private TextBox tbRootPassword;
                private TextBox tbFQDN;
                private TextBox tbvaName;
                private Zalvitec.Windows.Forms.Controls.Checkbox checkboxOverride;
                private Zalvitec.Windows.Forms.Controls.Label lblRootPassword;
                private Zalvitec.Windows.Forms.Controls.Label lblFQDN;
                private Zalvitec.Windows.Forms.Controls.Label lblVAName;
                private Zalvitec.Windows.Forms.Controls.Checkbox checkboxClusterDefault;

                protected override void Dispose(bool disposing)
                {
                    if (disposing && components != null)
                    {
                        components.Dispose();
                    }
                    base.Dispose(disposing);
                }

                /// <summary>
                /// Designer layout: the OK and Cancel buttons carry DialogResult values, the
                /// password box masks input, and the IP and name boxes start read-only.
                /// </summary>
                private void InitializeComponent()
                {
                    components = new Container();
                    ComponentResourceManager resources = new ComponentResourceManager(typeof(VAPropertiesView));
                    vaErrorProvider = new Zalvitec.ixleVan.Client.Common.UserControls.ErrorProvider(components);
                    tbRootPassword = new TextBox();
                    checkboxOverride = new Zalvitec.Windows.Forms.Controls.Checkbox(components);
                    tbFQDN = new TextBox();
                    tbvaName = new TextBox();
                    lblVAName = new Zalvitec.Windows.Forms.Controls.Label(components);
                    lblFQDN = new Zalvitec.Windows.Forms.Controls.Label(components);
                    lblRootPassword = new Zalvitec.Windows.Forms.Controls.Label(components);
                    checkboxClusterDefault = new Zalvitec.Windows.Forms.Controls.Checkbox(components);
                    ((ISupportInitialize)GroupBox).BeginInit();
                    GroupBox.SuspendLayout();
                    ((ISupportInitialize)vaErrorProvider).BeginInit();
                    ((ISupportInitialize)checkboxOverride).BeginInit();
                    ((ISupportInitialize)checkboxClusterDefault).BeginInit();
                    SuspendLayout();
                    // 
                    // GroupBox
                    // 
                    GroupBox.Controls.Add(checkboxClusterDefault);
                    GroupBox.Controls.Add(lblRootPassword);
                    GroupBox.Controls.Add(lblFQDN);
                    GroupBox.Controls.Add(lblVAName);
                    GroupBox.Controls.Add(tbRootPassword);
                    GroupBox.Controls.Add(tbvaName);
                    GroupBox.Controls.Add(tbFQDN);
                    GroupBox.Controls.Add(checkboxOverride);
                    GroupBox.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.Default;
                    GroupBox.Location = new System.Drawing.Point(0, 64);
                    GroupBox.Size = new System.Drawing.Size(370, 153);
                    GroupBox.WrapText = false;
                    // 
                    // Header
                    // 
                    Header.Size = new System.Drawing.Size(370, 64);
                    // 
                    // Buttons
                    // 
                    Buttons.CausesValidation = false;
                    Buttons.Location = new System.Drawing.Point(0, 217);
                    Buttons.Size = new System.Drawing.Size(370, 48);
                    Buttons.Visible = false;
                    // 
                    // buttonOK
                    // 
                    buttonOK.CausesValidation = false;
                    buttonOK.DialogResult = DialogResult.OK;
                    buttonOK.Location = new System.Drawing.Point(17, 12);
                    buttonOK.TabIndex = 2;
                    // 
                    // buttonCancel
                    // 
                    buttonCancel.CausesValidation = false;
                    buttonCancel.DialogResult = DialogResult.Cancel;
                    buttonCancel.Location = new System.Drawing.Point(100, 12);
                    buttonCancel.TabIndex = 3;
                    // 
                    // vaErrorProvider
                    // 
                    vaErrorProvider.BlinkStyle = ErrorBlinkStyle.NeverBlink;
                    vaErrorProvider.ContainerControl = this;
                    vaErrorProvider.Icon = (System.Drawing.Icon)resources.GetObject("vaErrorProvider.Icon");
                    vaErrorProvider.Tag = "0";
                    // 
                    // tbRootPassword
                    // 
                    tbRootPassword.Location = new System.Drawing.Point(152, 92);
                    tbRootPassword.Name = "tbRootPassword";
                    tbRootPassword.Size = new System.Drawing.Size(167, 20);
                    tbRootPassword.TabIndex = 10;
                    tbRootPassword.UseSystemPasswordChar = true;
                    tbRootPassword.WordWrap = false;
                    // 
                    // checkboxOverride
                    // 
                    checkboxOverride.BackColor = System.Drawing.Color.Transparent;
                    checkboxOverride.BackColorInternal = System.Drawing.Color.Transparent;
                    checkboxOverride.Location = new System.Drawing.Point(152, 68);
                    checkboxOverride.Name = "checkboxOverride";
                    checkboxOverride.Size = new System.Drawing.Size(167, 16);
                    checkboxOverride.TabIndex = 8;
                    checkboxOverride.Text = "Override IP Address";
                    checkboxOverride.CheckedChanged += checkboxOverride_CheckedChanged;
                    // 
                    // tbFQDN
                    // 
                    tbFQDN.CausesValidation = false;
                    tbFQDN.Location = new System.Drawing.Point(152, 44);
                    tbFQDN.Name = "tbFQDN";
                    tbFQDN.ReadOnly = true;
                    tbFQDN.ScrollBars = ScrollBars.Vertical;
                    tbFQDN.Size = new System.Drawing.Size(167, 20);
                    tbFQDN.TabIndex = 7;
                    tbFQDN.TabStop = false;
                    tbFQDN.WordWrap = false;
                    // 
                    // tbvaName
                    // 
                    tbvaName.CausesValidation = false;
                    tbvaName.Location = new System.Drawing.Point(152, 18);
                    tbvaName.Name = "tbvaName";
                    tbvaName.ReadOnly = true;
                    tbvaName.ScrollBars = ScrollBars.Vertical;
                    tbvaName.Size = new System.Drawing.Size(167, 20);
                    tbvaName.TabIndex = 5;
                    tbvaName.WordWrap = false;
                    // 
                    // lblVAName
                    // 
                    lblVAName.Location = new System.Drawing.Point(14, 21);
                    lblVAName.Name = "lblVAName";
                    lblVAName.Size = new System.Drawing.Size(132, 14);
                    lblVAName.TabIndex = 4;
                    lblVAName.Text = "Name";
                    // 
                    // lblFQDN
                    // 
                    lblFQDN.Location = new System.Drawing.Point(14, 47);
                    lblFQDN.Name = "lblFQDN";
                    lblFQDN.Size = new System.Drawing.Size(132, 14);
                    lblFQDN.TabIndex = 6;
                    lblFQDN.Text = "IP Address";
                    // 
                    // lblRootPassword
                    // 
                    lblRootPassword.Location = new System.Drawing.Point(14, 95);
                    lblRootPassword.Name = "lblRootPassword";
                    lblRootPassword.Size = new System.Drawing.Size(132, 14);
                    lblRootPassword.TabIndex = 9;
                    lblRootPassword.Text = "Root Password";
                    // 
                    // checkboxClusterDefault
                    // 
                    checkboxClusterDefault.BackColor = System.Drawing.Color.Transparent;
                    checkboxClusterDefault.BackColorInternal = System.Drawing.Color.Transparent;
                    checkboxClusterDefault.Location = new System.Drawing.Point(14, 127);
                    checkboxClusterDefault.Name = "checkboxClusterDefault";
                    checkboxClusterDefault.Size = new System.Drawing.Size(305, 14);
                    checkboxClusterDefault.TabIndex = 11;
                    checkboxClusterDefault.Text = "Use as default virtual appliance for cluster";
                    // 
                    // VAPropertiesView
                    // 
                    AutoScaleMode = AutoScaleMode.Inherit;
                    Margin = new Padding(0);
                    MinimumSize = new System.Drawing.Size(0, 180);
                    Name = "VAPropertiesView";
                    Size = new System.Drawing.Size(370, 265);
                    Title = "VA Properties";
                    ((ISupportInitialize)GroupBox).EndInit();
                    GroupBox.ResumeLayout(false);
                    GroupBox.PerformLayout();
                    ((ISupportInitialize)vaErrorProvider).EndInit();
                    ((ISupportInitialize)checkboxOverride).EndInit();
                    ((ISupportInitialize)checkboxClusterDefault).EndInit();
                    ResumeLayout(false);
                }

                #endregion
	}
}
