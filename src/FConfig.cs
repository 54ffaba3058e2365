/*
 * Shows a modal dialog that edits the PDF security options of named profiles held in
 * MyUtils.xmlFiles, a shared store with the profile list, the current profile and two flags. On
 * load the combo box is filled, the current profile is selected and its values are copied into the
 * SecuritySettingsControl. Switching profiles or using New, Copy or Rename first offers to save
 * unsaved edits. Profile values go to per-profile XML files through SaveXML, while the selection
 * and flags go through SaveReg. OK copies the control back into the current profile and saves
 * both, and window size and position are restored on load and stored on close.
 */
using mcl1;
using System;
using System.Diagnostics;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace eDocPluginPdfSecurity
{
	public class FConfig : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btNew;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.CheckBox cbSelectProfile;
		private System.Windows.Forms.Button btRename;
		private System.Windows.Forms.GroupBox gbProfiles;
		private System.Windows.Forms.Button btDelete;
		private System.Windows.Forms.Button btCopy;
		private System.Windows.Forms.ComboBox cbProfiles;
		private System.Windows.Forms.Label lbProfiles;
		private System.Windows.Forms.Button buttonCancel;
		/// <summary>
		/// Backing values for the About tab labels; SetLabels treats null like an empty string.
		/// </summary>
		private string	applicationTitle			= "";
		private string	applicationVersion			= "";
		private System.Windows.Forms.TabControl tab;
		private System.Windows.Forms.TabPage tabSecurity;
		private System.Windows.Forms.TabPage tabAbout;
		private SecuritySettingsControl	scSecurity;
		/// <summary>
		/// True only while FConfig_Load fills and selects the combo box, so the
		/// SelectedIndexChanged it raises does not ask to save edits the user never made.
		/// </summary>
		private bool fromLoad = false;
		private System.Windows.Forms.CheckBox cbShowSecPane;
		private System.Windows.Forms.Label LAppVers;
		private System.Windows.Forms.PictureBox pictBox;
		private System.Windows.Forms.LinkLabel LLMay;
		private System.Windows.Forms.LinkLabel LLPrinter;
		private System.Windows.Forms.Label LAppTitle;
		/// <summary>
		/// When false the dialog acts as a profile picker: the profile buttons, the select-profile
		/// box and the About tab are removed in FConfig_Load, so the caller must set it before the
		/// form loads.
		/// </summary>
		public bool isConfig			= true;
		private System.Windows.Forms.Button btActivate;
		private ActivationInfo activationInfo1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public FConfig()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#region Properties
		/// <summary>
		/// Empty values show a single space rather than empty text; a version of "1.2.3" shows as
		/// "v. 1.2.3".
		/// </summary>
		private void SetLabels()
		{
			if (applicationTitle == null) applicationTitle = "";
			if (applicationVersion == null) applicationVersion = "";
			if ( applicationTitle.Length > 0 )
			{
				LAppTitle.Text = applicationTitle;
			}
			else
			{
				LAppTitle.Text = " ";
			}
			if ( applicationVersion.Length > 0 )
			{
				LAppVers.Text = "v. " + applicationVersion;
			}
			else
			{
				LAppVers.Text = " ";
			}
		}
		/// <summary>
		/// Setting either property refreshes both labels, so the two can be assigned in any order.
		/// </summary>
		public string ApplicationTitle
		{
			set
			{
				applicationTitle = value;
				SetLabels();
			}
			get
			{
				return applicationTitle;
			}
		}
		public string ApplicationVersion
		{
			set
			{
				applicationVersion = value;
				SetLabels();
			}
			get
			{
				return applicationVersion;
			}
		}
		#endregion



		#region Config
		/// <summary>
		/// The argument is only tested for null; the eight values are read from the shared current
		/// profile, so each caller makes the profile current before calling.
		/// </summary>
		private void LoadXMLValues(XMLProfile	profile)
		{
			if ( profile == null ) return;
			// Security Tab
			scSecurity.EnableOpenPassword	= MyUtils.xmlFiles.currentProfile.EnableOpenPassword;
			scSecurity.EnablePermPassword	= MyUtils.xmlFiles.currentProfile.EnablePermPassword;
			scSecurity.OpenPassword			= MyUtils.xmlFiles.currentProfile.OpenPassword;
			scSecurity.PermissionsPassword	= MyUtils.xmlFiles.currentProfile.PermissionsPassword;
			scSecurity.PrintingAllowed		= MyUtils.xmlFiles.currentProfile.PrintingAllowed;
			scSecurity.ChangesAllowed		= MyUtils.xmlFiles.currentProfile.ChangesAllowed;
			scSecurity.AllowCopyForAccessibility		= MyUtils.xmlFiles.currentProfile.AllowCopyForAccessibility;
			scSecurity.AllowFullCopy			= MyUtils.xmlFiles.currentProfile.AllowFullCopy;
		}
		#endregion
		
		#region Form
		private void FConfig_Load(object sender, System.EventArgs e)
		{
			fromLoad						= true;
			ApplicationTitle				= Properties.Resources.pluginTitle;
			ApplicationVersion				= GetVersion();
			cbSelectProfile.Checked			= MyUtils.xmlFiles.bAllowSelectProfile;
			cbShowSecPane.Checked			= MyUtils.xmlFiles.bShowSecPane;

			foreach ( XMLProfile p in MyUtils.xmlFiles.profiles )
			{
				cbProfiles.Items.Add(p);
			}
			// With no remembered profile the first listed one becomes current and is stored
			// through SaveReg; with an empty list nothing is selected, currentProfile stays null
			// and no values are loaded.
			if ( MyUtils.xmlFiles.currentProfile != null )
			{
				cbProfiles.SelectedItem = MyUtils.xmlFiles.currentProfile;
			}
			else
			{
				if ( cbProfiles.Items.Count > 0 )
				{
					MyUtils.xmlFiles.currentProfile = (XMLProfile)cbProfiles.Items[0];
					cbProfiles.SelectedIndex = 0;
					MyUtils.xmlFiles.SaveReg();
				}
			}
			if ( MyUtils.xmlFiles.currentProfile != null )
			{
				LoadXMLValues(MyUtils.xmlFiles.currentProfile);
			}
			// The labels move down 10 pixels into the space of the hidden check box, and
			// RemoveAt(1) drops the About tab, the second page added in InitializeComponent.
			if (!isConfig)
			{
				scSecurity.DisableEditOptions = false;
				btNew.Visible		= false;
				btCopy.Visible		= false;
				btRename.Visible	= false;
				btDelete.Visible	= false;
				cbSelectProfile.Visible		= false;
				lbProfiles.Top = lbProfiles.Top + 10;
				cbProfiles.Top = cbProfiles.Top + 10;
				tab.TabPages.RemoveAt(1);
			}
			if ( MyUtils.argPrinter.Length > 0 )
			{
				this.Text				= this.Text + " - " + MyUtils.argPrinter;
			}
			activationInfo1.Visible = true;
			// The same key is built in FConfig_FormClosing, so the two must change together or the
			// position is saved where it is never read.
			string keyName = MyUtils.regPath + "\\" + MyUtils.argPrinterAlt + "\\" + "Coords";
			int w = Width;
			int h = Height;
			// LoadPosition receives the current size by reference and may replace it; the result
			// is written back to the form.
			WindowsPosition.LoadPosition ( keyName, "Settings", this, ref w, ref h );
			Width = w;
			Height = h;

			// Forzo windowstate / putta davanti a tutto
			WindowState = FormWindowState.Normal;
			// TopMost brings the dialog in front of other windows; the timer clears it about a
			// third of a second later so it does not stay above them.
			TopMost = true;
			System.Windows.Forms.Timer topTimer = new System.Windows.Forms.Timer();
			topTimer.Interval = 333;
			topTimer.Tick += new EventHandler( topTimer_Tick );
			topTimer.Start();

			fromLoad						= false;
		}
		private void topTimer_Tick(object sender, EventArgs e)
		{
			// The timer is stopped and disposed on its first tick, so TopMost is cleared once.
			System.Windows.Forms.Timer topTimer = (System.Windows.Forms.Timer)sender;
			topTimer.Stop();
			topTimer.Dispose();
			TopMost =false;
		}

		public static string GetVersion()
		{
			try 
			{
				return Assembly.GetEntryAssembly().GetName().Version.ToString(3);
			}
			catch 
			{
				return "";
			};
		}
		#endregion

		#region Profili
		/// <summary>
		/// Compares the same eight values that LoadXMLValues and GetConfigValues copy; a setting
		/// added to only one of the three would never prompt or never be saved.
		/// </summary>
		private bool IsDirty()
		{
			if ( MyUtils.xmlFiles.currentProfile == null)				return false;

			if ( MyUtils.xmlFiles.currentProfile.ChangesAllowed		!= scSecurity.ChangesAllowed )		return true;
			if ( MyUtils.xmlFiles.currentProfile.EnableOpenPassword != scSecurity.EnableOpenPassword )	return true;
			if ( MyUtils.xmlFiles.currentProfile.EnablePermPassword != scSecurity.EnablePermPassword )	return true;
			if ( MyUtils.xmlFiles.currentProfile.OpenPassword		!= scSecurity.OpenPassword )		return true;
			if ( MyUtils.xmlFiles.currentProfile.PermissionsPassword !=scSecurity.PermissionsPassword )	return true;
			if ( MyUtils.xmlFiles.currentProfile.PrintingAllowed	!= scSecurity.PrintingAllowed )		return true;
			if ( MyUtils.xmlFiles.currentProfile.AllowCopyForAccessibility	!= scSecurity.AllowCopyForAccessibility )		return true;
			if ( MyUtils.xmlFiles.currentProfile.AllowFullCopy		!= scSecurity.AllowFullCopy )		return true;
			return false;
		}		
		/// <summary>
		/// Needs a non-null current profile; it changes the profile in memory only, and SaveXML is
		/// a separate step.
		/// </summary>
		private void GetConfigValues()
		{
			MyUtils.xmlFiles.currentProfile.EnableOpenPassword	= scSecurity.EnableOpenPassword;
			MyUtils.xmlFiles.currentProfile.EnablePermPassword	= scSecurity.EnablePermPassword;
			MyUtils.xmlFiles.currentProfile.OpenPassword		= scSecurity.OpenPassword;
			MyUtils.xmlFiles.currentProfile.PermissionsPassword = scSecurity.PermissionsPassword;
			MyUtils.xmlFiles.currentProfile.ChangesAllowed		= scSecurity.ChangesAllowed;
			MyUtils.xmlFiles.currentProfile.PrintingAllowed		= scSecurity.PrintingAllowed;
			MyUtils.xmlFiles.currentProfile.AllowCopyForAccessibility	= scSecurity.AllowCopyForAccessibility;
			MyUtils.xmlFiles.currentProfile.AllowFullCopy		= scSecurity.AllowFullCopy;
		}
		/// <summary>
		/// Asks only when a value differs; Yes writes the control into the current profile and its
		/// XML, No leaves the file unchanged and the next load overwrites the edits.
		/// </summary>
		private void SaveDirty()
		{
			if ( !IsDirty() ) return;
			DialogResult dr = MessageBox.Show(Properties.Resources.SaveProfile, Properties.Resources.pluginTitle, MessageBoxButtons.YesNo );
			if ( dr == DialogResult.Yes )
			{
				GetConfigValues();
				MyUtils.xmlFiles.currentProfile.SaveXML();
			}
		}
		private void cbProfiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The save prompt runs before currentProfile changes, so the edits are compared with
			// the profile they came from.
			if (!fromLoad) SaveDirty();
			// Removing the selected item (rename, delete) can raise this with nothing selected.
			if ( MyUtils.xmlFiles.currentProfile != null && cbProfiles.SelectedItem != null )
			{
				XMLProfile profile = (XMLProfile)cbProfiles.SelectedItem;
				// Names are compared without regard to case.
				if ( MyUtils.xmlFiles.currentProfile.Name.ToLower() != profile.Name.ToLower() )
				{
					MyUtils.xmlFiles.currentProfile = profile;
				}
				LoadXMLValues(profile);
			}
			// The default profile, matched without regard to case, cannot be renamed or deleted.
			if ( isConfig )
			{
				bool enabled = true;
				if ( MyUtils.xmlFiles.currentProfile != null )
				{
					if ( MyUtils.xmlFiles.currentProfile.Name.ToLower() == MyUtils.defaultProfileName.ToLower() )
					{
						enabled = false;
					}
				}
				btRename.Enabled	= enabled;
				btDelete.Enabled	= enabled;
			}
			else
			{
				scSecurity.DisableEditOptions = false;
			}

		}

		/// <summary>
		/// The new profile is saved with default values and made current; assigning SelectedIndex
		/// raises SelectedIndexChanged, which loads those values into the control.
		/// </summary>
		private void btNew_Click(object sender, System.EventArgs e)
		{
			SaveDirty();
			SaveProfile s		= new SaveProfile();
			s.action			= profileAction.newProfile;
			s.Text				= Properties.Resources.TitleProfileNew;
			s.ProfileName		= MyUtils.xmlFiles.currentProfile.Name;
			DialogResult r		= s.ShowDialog();
			if ( r == DialogResult.OK )
			{
				XMLProfile profile	= new XMLProfile();
				profile.Name		= s.ProfileName;
				profile.SaveXML();
				MyUtils.xmlFiles.currentProfile = profile;
				MyUtils.xmlFiles.SaveReg();
				cbProfiles.SelectedIndex = cbProfiles.Items.Add(profile);
			}
		}
		private void btCopy_Click(object sender, System.EventArgs e)
		{
			if ( cbProfiles.SelectedIndex < 0 ) return;
			SaveDirty();
			SaveProfile s		= new SaveProfile();
			s.action			= profileAction.copyProfile;
			s.Text				= Properties.Resources.TitleProfileCopy;
			// The source path is taken before the dialog, while currentProfile is still the
			// profile being copied.
			string fileSource	= MyUtils.xmlFiles.currentProfile.GetXmlPath(true);
			// trimma
			s.ProfileName		= MyUtils.xmlFiles.currentProfile.Name.Trim(MyUtils.invalidProfileChars);
			DialogResult r		= s.ShowDialog();
			if ( r == DialogResult.OK )
			{
				XMLProfile profile	= new XMLProfile();
				profile.Name		= s.ProfileName;
				File.Copy(fileSource, profile.GetXmlPath(false));
				// The copied file is read into the new profile so it starts with the source's
				// values.
				profile.LoadXml();
				MyUtils.xmlFiles.currentProfile = profile;
				MyUtils.xmlFiles.SaveReg();
				cbProfiles.SelectedIndex = cbProfiles.Items.Add(profile);
			}
		}
		private void btRename_Click(object sender, System.EventArgs e)
		{
			SaveDirty();
			SaveProfile s		= new SaveProfile();
			s.action			= profileAction.renameProfile;
			s.Text				= Properties.Resources.TitleProfileRename;
			s.ProfileName		= MyUtils.xmlFiles.currentProfile.Name;
			string oldname		= cbProfiles.SelectedItem.ToString();
			string fileSource	= MyUtils.xmlFiles.currentProfile.GetXmlPath(true);
			DialogResult r		= s.ShowDialog();
			if ( r == DialogResult.OK )
			{
				// The same profile object is renamed, and its file moves from the old path to the
				// one built from the new name; the item is removed and added again so the list
				// shows the new text, now at the end.
				MyUtils.xmlFiles.currentProfile.Name	= s.ProfileName;
				File.Move(fileSource, MyUtils.xmlFiles.currentProfile.GetXmlPath(false));
				MyUtils.xmlFiles.SaveReg();
				cbProfiles.Items.RemoveAt(cbProfiles.SelectedIndex);
				int idx = cbProfiles.Items.Add(MyUtils.xmlFiles.currentProfile);
				cbProfiles.SelectedIndex = idx;
			}
		}
		private void btDelete_Click(object sender, System.EventArgs e)
		{
			// After the item is removed the first one is selected, and the change handler makes it
			// current before SaveReg stores it. A failed file deletion is reported but the item is
			// still removed.
			if ( cbProfiles.SelectedIndex < 0 ) return;
			if ( MyUtils.xmlFiles.currentProfile.Name.ToLower() == MyUtils.defaultProfileName.ToLower() ) return;
			string oldname		= cbProfiles.SelectedItem.ToString();
			string fileSource	= MyUtils.xmlFiles.currentProfile.GetXmlPath(true);
			if ( MessageBox.Show(Properties.Resources.DeleProfile + "\"" + MyUtils.xmlFiles.currentProfile.Name + "\"",
				Properties.Resources.pluginTitle, 
				MessageBoxButtons.YesNo, 
				MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)
				== DialogResult.Yes )
			{
				if ( File.Exists(fileSource) )
				{
					try { File.Delete(fileSource); }
					catch ( Exception e2 ) { MessageBox.Show(e2.Message); };
				}			
				cbProfiles.Items.RemoveAt(cbProfiles.SelectedIndex);
				if ( cbProfiles.Items.Count > 0 )
				{
					cbProfiles.SelectedIndex = 0;
					MyUtils.xmlFiles.SaveReg();
				}
			}
		}
		#endregion

		/// <summary>
		/// Writes the control values and both flags, then saves the profile XML and the store
		/// before closing with OK.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// config values  
			GetConfigValues();
			MyUtils.xmlFiles.bAllowSelectProfile = cbSelectProfile.Checked;
			MyUtils.xmlFiles.bShowSecPane		= cbShowSecPane.Checked;
			MyUtils.xmlFiles.currentProfile.SaveXML();
			MyUtils.xmlFiles.SaveReg();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Closes without comparing or saving; the designer gives this button DialogResult.Cancel.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		// about
		private void LLPrinter_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try 
			{
				if ( LLPrinter.Text.ToLower().IndexOf("http://") < 0 )
					Process.Start ("http://" + LLPrinter.Text);
				else
					Process.Start (LLPrinter.Text);
			}
			catch ( Exception er )
			{
				MessageBox.Show(er.Message, Properties.Resources.pluginTitle);
			}
		}
		private void LLMay_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			try 
			{
				// try e-mail
				if ( LLMay.Text.ToLower().IndexOf("mailto: ") < 0 )
					Process.Start ("mailto: " + LLMay.Text);
				else
					Process.Start (LLMay.Text);
			}
			catch ( Exception er )
			{
				MessageBox.Show(er.Message, Properties.Resources.pluginTitle);
			}
		}

		private void lbProfiles_Click(object sender, System.EventArgs e)
		{
		}

		private void btActivate_Click(object sender, System.EventArgs e)
		{
			// LicMan.exe is looked for in the folder of this assembly, not in the working
			// directory.
			string callerpath  = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
			string thispath		= System.IO.Path.Combine(callerpath, "LicMan.exe");
			if ( !System.IO.File.Exists(thispath) )
			{
				string msg = Properties.Resources.LicManMissing;
				MessageBox.Show(this.Parent, msg);
				return;
			}
			try 
			{
				System.Diagnostics.Process.Start(thispath);
			}
			catch ( Exception e2 ) {
				MessageBox.Show ( e2.Message );
			}

		}

		/// <summary>
		/// Runs whether the dialog closes through OK, Cancel or the window frame, so the position
		/// is always stored.
		/// </summary>
		private void FConfig_FormClosing(object sender, FormClosingEventArgs e)
		{
			string keyName = MyUtils.regPath + "\\" + MyUtils.argPrinterAlt + "\\" + "Coords";
			WindowsPosition.SavePosition(keyName, "Settings", this);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FConfig));
			this.btNew = new System.Windows.Forms.Button();
			this.buttonOK = new System.Windows.Forms.Button();
			this.cbSelectProfile = new System.Windows.Forms.CheckBox();
			this.btRename = new System.Windows.Forms.Button();
			this.gbProfiles = new System.Windows.Forms.GroupBox();
			this.btDelete = new System.Windows.Forms.Button();
			this.btCopy = new System.Windows.Forms.Button();
			this.cbProfiles = new System.Windows.Forms.ComboBox();
			this.lbProfiles = new System.Windows.Forms.Label();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.tab = new System.Windows.Forms.TabControl();
			this.tabSecurity = new System.Windows.Forms.TabPage();
			this.cbShowSecPane = new System.Windows.Forms.CheckBox();
			this.tabAbout = new System.Windows.Forms.TabPage();
			this.LAppVers = new System.Windows.Forms.Label();
			this.pictBox = new System.Windows.Forms.PictureBox();
			this.LLMay = new System.Windows.Forms.LinkLabel();
			this.LLPrinter = new System.Windows.Forms.LinkLabel();
			this.LAppTitle = new System.Windows.Forms.Label();
			this.btActivate = new System.Windows.Forms.Button();
			this.activationInfo1 = new mcl1.ActivationInfo();
			this.scSecurity = new eDocPluginPdfSecurity.SecuritySettingsControl();
			this.gbProfiles.SuspendLayout();
			this.tab.SuspendLayout();
			this.tabSecurity.SuspendLayout();
			this.tabAbout.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictBox)).BeginInit();
			this.SuspendLayout();
			// 
			// btNew
			// 
			this.btNew.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btNew, "btNew");
			this.btNew.Name = "btNew";
			this.btNew.UseVisualStyleBackColor = false;
			this.btNew.Click += new System.EventHandler(this.btNew_Click);
			// 
			// buttonOK
			// 
			this.buttonOK.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.UseVisualStyleBackColor = false;
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// cbSelectProfile
			// 
			resources.ApplyResources(this.cbSelectProfile, "cbSelectProfile");
			this.cbSelectProfile.BackColor = System.Drawing.Color.Transparent;
			this.cbSelectProfile.Name = "cbSelectProfile";
			this.cbSelectProfile.UseVisualStyleBackColor = false;
			// 
			// btRename
			// 
			this.btRename.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btRename, "btRename");
			this.btRename.Name = "btRename";
			this.btRename.UseVisualStyleBackColor = false;
			this.btRename.Click += new System.EventHandler(this.btRename_Click);
			// 
			// gbProfiles
			// 
			this.gbProfiles.BackColor = System.Drawing.Color.Transparent;
			this.gbProfiles.Controls.Add(this.cbSelectProfile);
			this.gbProfiles.Controls.Add(this.btNew);
			this.gbProfiles.Controls.Add(this.btRename);
			this.gbProfiles.Controls.Add(this.btDelete);
			this.gbProfiles.Controls.Add(this.btCopy);
			this.gbProfiles.Controls.Add(this.cbProfiles);
			this.gbProfiles.Controls.Add(this.lbProfiles);
			resources.ApplyResources(this.gbProfiles, "gbProfiles");
			this.gbProfiles.Name = "gbProfiles";
			this.gbProfiles.TabStop = false;
			// 
			// btDelete
			// 
			this.btDelete.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btDelete, "btDelete");
			this.btDelete.Name = "btDelete";
			this.btDelete.UseVisualStyleBackColor = false;
			this.btDelete.Click += new System.EventHandler(this.btDelete_Click);
			// 
			// btCopy
			// 
			this.btCopy.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.btCopy, "btCopy");
			this.btCopy.Name = "btCopy";
			this.btCopy.UseVisualStyleBackColor = false;
			this.btCopy.Click += new System.EventHandler(this.btCopy_Click);
			// 
			// cbProfiles
			// 
			this.cbProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbProfiles.FormattingEnabled = true;
			resources.ApplyResources(this.cbProfiles, "cbProfiles");
			this.cbProfiles.Name = "cbProfiles";
			this.cbProfiles.SelectedIndexChanged += new System.EventHandler(this.cbProfiles_SelectedIndexChanged);
			// 
			// lbProfiles
			// 
			resources.ApplyResources(this.lbProfiles, "lbProfiles");
			this.lbProfiles.Name = "lbProfiles";
			this.lbProfiles.Click += new System.EventHandler(this.lbProfiles_Click);
			// 
			// buttonCancel
			// 
			this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.UseVisualStyleBackColor = false;
			this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
			// 
			// tab
			// 
			this.tab.Controls.Add(this.tabSecurity);
			this.tab.Controls.Add(this.tabAbout);
			resources.ApplyResources(this.tab, "tab");
			this.tab.Name = "tab";
			this.tab.SelectedIndex = 0;
			// 
			// tabSecurity
			// 
			this.tabSecurity.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.tabSecurity.Controls.Add(this.cbShowSecPane);
			this.tabSecurity.Controls.Add(this.scSecurity);
			resources.ApplyResources(this.tabSecurity, "tabSecurity");
			this.tabSecurity.Name = "tabSecurity";
			// 
			// cbShowSecPane
			// 
			resources.ApplyResources(this.cbShowSecPane, "cbShowSecPane");
			this.cbShowSecPane.Name = "cbShowSecPane";
			this.cbShowSecPane.UseVisualStyleBackColor = true;
			// 
			// tabAbout
			// 
			this.tabAbout.BackColor = System.Drawing.SystemColors.ButtonFace;
			this.tabAbout.Controls.Add(this.activationInfo1);
			this.tabAbout.Controls.Add(this.LAppVers);
			this.tabAbout.Controls.Add(this.pictBox);
			this.tabAbout.Controls.Add(this.LLMay);
			this.tabAbout.Controls.Add(this.LLPrinter);
			this.tabAbout.Controls.Add(this.LAppTitle);
			resources.ApplyResources(this.tabAbout, "tabAbout");
			this.tabAbout.Name = "tabAbout";
			// 
			// LAppVers
			// 
			resources.ApplyResources(this.LAppVers, "LAppVers");
			this.LAppVers.Name = "LAppVers";
			// 
			// pictBox
			// 
			this.pictBox.Image = global::eDocPluginPdfSecurity.Properties.Resources.logo_edoc;
			resources.ApplyResources(this.pictBox, "pictBox");
			this.pictBox.Name = "pictBox";
			this.pictBox.TabStop = false;
			// 
			// LLMay
			// 
			resources.ApplyResources(this.LLMay, "LLMay");
			this.LLMay.Name = "LLMay";
			this.LLMay.TabStop = true;
			this.LLMay.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LLMay_LinkClicked);
			// 
			// LLPrinter
			// 
			resources.ApplyResources(this.LLPrinter, "LLPrinter");
			this.LLPrinter.Name = "LLPrinter";
			this.LLPrinter.TabStop = true;
			this.LLPrinter.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.LLPrinter_LinkClicked);
			// 
			// LAppTitle
			// 
			resources.ApplyResources(this.LAppTitle, "LAppTitle");
			this.LAppTitle.Name = "LAppTitle";
			// 
			// btActivate
			// 
			resources.ApplyResources(this.btActivate, "btActivate");
			this.btActivate.Name = "btActivate";
			this.btActivate.UseVisualStyleBackColor = true;
			this.btActivate.Click += new System.EventHandler(this.btActivate_Click);
			// 
			// activationInfo1
			// 
			this.activationInfo1.AppId = "2PY";
			resources.ApplyResources(this.activationInfo1, "activationInfo1");
			this.activationInfo1.Name = "activationInfo1";
			// 
			// scSecurity
			// 
			this.scSecurity.BackColor = System.Drawing.SystemColors.ButtonFace;
			resources.ApplyResources(this.scSecurity, "scSecurity");
			this.scSecurity.Name = "scSecurity";
			// 
			// FConfig
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.Controls.Add(this.btActivate);
			this.Controls.Add(this.tab);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.gbProfiles);
			this.Controls.Add(this.buttonCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FConfig";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FConfig_FormClosing);
			this.Load += new System.EventHandler(this.FConfig_Load);
			this.gbProfiles.ResumeLayout(false);
			this.gbProfiles.PerformLayout();
			this.tab.ResumeLayout(false);
			this.tabSecurity.ResumeLayout(false);
			this.tabSecurity.PerformLayout();
			this.tabAbout.ResumeLayout(false);
			this.tabAbout.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictBox)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion
    }

	/// <summary>
	/// Supplies the current foreground window as an owner for dialogs; on Mono, when that handle
	/// belongs to no control of this program, it returns the handle of one shared Control created
	/// on first use.
	/// </summary>
	internal class ForeWnd : System.Windows.Forms.IWin32Window 
	{
		[DllImport("user32.dll")]
		static extern IntPtr GetForegroundWindow();

		/// <summary>
		/// Mono's MessageBox takes as owner only a window of this program; a control without a
		/// form stands in for any other, and the message box then has no owner.
		/// </summary>
		static Control noOwner;

		public IntPtr Handle
		{
			get 
			{
				IntPtr handle = GetForegroundWindow();
				// Mono is detected by whether the Mono.Runtime type exists.
				if (Type.GetType("Mono.Runtime") != null && Control.FromHandle(handle) == null)
				{
					if (noOwner == null) noOwner = new Control();
					return noOwner.Handle;
				}
				return handle;
			}
		}
	}
}
