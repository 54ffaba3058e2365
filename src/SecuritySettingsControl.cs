#region Using
using System;
using System.Windows.Forms;
#endregion

namespace eDocPluginPdfSecurity
{
	#region SecuritySettingsControl
	/// <summary>
	/// The passwords and permissions of a profile, on FConfig's Security tab.
	/// </summary>
	public partial class SecuritySettingsControl : UserControl
	{
		private bool disableEditOptions = false;

		#region SecuritySettingsControl
		/// <summary>
		/// Initializes an instance of the <see cref="SecuritySettingsControl"/> class.
		/// </summary>
		public SecuritySettingsControl()
		{
			InitializeComponent();
			// The list indexes are the values XMLProfile stores and Program.SecurePdf maps.
			cmbPrinting.SelectedIndex = 0;
			cmbChanges.SelectedIndex = 0;
			UpdateEnabled();
		}
		#endregion

		#region Properties
		public bool EnableOpenPassword
		{
			get { return cbOpenPassword.Checked; }
			set { cbOpenPassword.Checked = value; }
		}

		public string OpenPassword
		{
			get { return tbOpenPassword.Text; }
			set { tbOpenPassword.Text = value; }
		}

		public bool EnablePermPassword
		{
			get { return cbPermPassword.Checked; }
			set { cbPermPassword.Checked = value; }
		}

		public string PermissionsPassword
		{
			get { return tbPermPassword.Text; }
			set { tbPermPassword.Text = value; }
		}

		/// <summary>
		/// 0 None, 1 Low resolution, 2 High resolution.
		/// </summary>
		public int PrintingAllowed
		{
			get { return cmbPrinting.SelectedIndex; }
			set { cmbPrinting.SelectedIndex = value; }
		}

		/// <summary>
		/// 0 None, 1 pages, 2 form fields, 3 comments and form fields, 4 any except extracting pages.
		/// </summary>
		public int ChangesAllowed
		{
			get { return cmbChanges.SelectedIndex; }
			set { cmbChanges.SelectedIndex = value; }
		}

		public bool AllowFullCopy
		{
			get { return cbFullCopy.Checked; }
			set { cbFullCopy.Checked = value; }
		}

		public bool AllowCopyForAccessibility
		{
			get { return cbAccessibility.Checked; }
			set { cbAccessibility.Checked = value; }
		}

		/// <summary>
		/// True disables every edit control.
		/// </summary>
		public bool DisableEditOptions
		{
			get { return disableEditOptions; }
			set
			{
				disableEditOptions = value;
				UpdateEnabled();
			}
		}
		#endregion // Properties

		#region UpdateEnabled
		/// <summary>
		/// A password box is enabled while its check box is checked, and the permissions while
		/// the permissions password is.
		/// </summary>
		private void UpdateEnabled()
		{
			bool edit = !disableEditOptions;
			bool permissions = edit && cbPermPassword.Checked;
			cbOpenPassword.Enabled = edit;
			tbOpenPassword.Enabled = edit && cbOpenPassword.Checked;
			cbPermPassword.Enabled = edit;
			tbPermPassword.Enabled = permissions;
			cmbPrinting.Enabled = permissions;
			cmbChanges.Enabled = permissions;
			cbFullCopy.Enabled = permissions;
			cbAccessibility.Enabled = permissions;
		}

		private void cbPassword_CheckedChanged(object sender, EventArgs e)
		{
			UpdateEnabled();
		}
		#endregion // UpdateEnabled
	}
	#endregion // SecuritySettingsControl
}
