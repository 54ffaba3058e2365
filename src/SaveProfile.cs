#region Using
using System;
using System.Windows.Forms;
using eDocPluginPdfSecurity.Properties;
#endregion

namespace eDocPluginPdfSecurity
{
	#region SaveProfile
	/// <summary>
	/// Asks for the name of a new, copied or renamed profile.
	/// </summary>
	public partial class SaveProfile : Form
	{
		/// <summary>
		/// What the name is asked for.
		/// </summary>
		public profileAction action = profileAction.newProfile;

		#region SaveProfile
		/// <summary>
		/// Initializes an instance of the <see cref="SaveProfile"/> class.
		/// </summary>
		public SaveProfile()
		{
			InitializeComponent();
			lbName.Text = Resources.NewName;
			UpdateOK();
		}
		#endregion

		#region ProfileName
		/// <summary>
		/// The profile name in the name box, trimmed.
		/// </summary>
		public string ProfileName
		{
			get { return tbName.Text.Trim(); }
			set { tbName.Text = value; }
		}
		#endregion

		#region UpdateOK
		/// <summary>
		/// OK is enabled only for a name that is not empty and names no existing profile file,
		/// since copy and rename can't write over a file and a new profile would.
		/// </summary>
		private void UpdateOK()
		{
			XMLProfile profile = new XMLProfile();
			profile.Name = ProfileName;
			btOK.Enabled = profile.Name.Length > 0 && profile.GetXmlPath(true) == "";
		}

		private void tbName_TextChanged(object sender, EventArgs e)
		{
			UpdateOK();
		}
		#endregion // UpdateOK
	}
	#endregion // SaveProfile
}
