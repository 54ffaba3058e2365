#region Using
using System;
using System.Windows.Forms;
using eDocPluginPdfSecurity.Properties;
#endregion

namespace eDocPluginPdfSecurity
{
	#region InstallEDocPlugin_Form
	/// <summary>
	/// A form to use when attaching the plugin to existing printer chains.
	/// </summary>
	public partial class InstallEDocPlugin_Form : Form
	{
		#region InstallEDocPlugin_Form
		/// <summary>
		/// Initializes an instance of the <see cref="InstallEDocPlugin_Form"/> class.
		/// </summary>
		public InstallEDocPlugin_Form()
		{
			InitializeComponent();
		}

		#endregion

		#region InstallEDocPlugin_Form_Load
		/// <summary>
		/// Handles the Load event of the InstallEDocPlugin_Form control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void InstallEDocPlugin_Form_Load(object sender, EventArgs e)
		{
			this.Text = Resources.pluginTitle;
			foreach (PCItem item in MyUtils.chainsWithoutPlugin.List)
			{
				// Columns: 0 printer, 1 chain, 2 add checkbox. The checkbox starts as null, which
				// counts as unchecked.
				DataGridViewRow row = this.dgvPrintersChains.Rows[dgvPrintersChains.Rows.Add()];
				row.Cells[0].Value = item.printer;
				row.Cells[1].Value = item.chain;
			}

			// This key path and the name "EDocPluginSettings" must match the ones used in
			// FormClosing.
			string pathPlugin = MyUtils.regPath + @"\" + MyUtils.argPrinterAlt + @"\Coords";
			int def_width = this.Width;
			int def_height = this.Height;
			WindowsPosition.LoadPosition(pathPlugin, "EDocPluginSettings", this, def_width, def_height);
			// The designer size is put back after LoadPosition, so the dialog always opens at that
			// size.
			this.Width = def_width;
			this.Height = def_height;
		}

		#endregion

		#region btAdd_Click
		/// <summary>
		/// Handles the Click event of the btAdd control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void btAdd_Click(object sender, EventArgs e)
		{
			// Create a list of "printer / chain" names that will be added for the plugin.
			foreach (DataGridViewRow row in dgvPrintersChains.Rows)
			{
				bool check = true;
				// A null checkbox value counts as unchecked.
				if (row.Cells[2].Value == null)
					check = false;
				else
					check = (bool)row.Cells[2].Value;
				if (check)
				{
					PCItem item = new PCItem();
					item.printer = (string)row.Cells[0].Value;
					item.chain = (string)row.Cells[1].Value;
					// Items are appended to the shared chainsToAdd list, which is not cleared
					// here.
					MyUtils.chainsToAdd.Add(item);
				}
			}
			// Setting DialogResult closes the modal dialog and makes ShowDialog return OK.
			this.DialogResult = DialogResult.OK;
		}
		#endregion

		#region btCancel_Click
		/// <summary>
		/// Handles the Click event of the btCancel control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void btCancel_Click(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
		}
		#endregion

		#region dgvPrintersChains_CellContentClick
		/// <summary>
		/// Handles the CellContentClick event of the dgvPrintersChains control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="DataGridViewCellEventArgs"/> instance containing the event data.</param>
		private void dgvPrintersChains_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			// A negative row index is the header row.
			if (e.RowIndex < 0)
				return;
			DataGridViewRow row = dgvPrintersChains.Rows[e.RowIndex];
			if (e.ColumnIndex == 2)
			{
				// Check if a row was selected, change the check box according to value.
				bool check = true;
				if (row.Cells[2].Value == null)
					check = false;
				else
					check = (bool)row.Cells[2].Value;
				// The grid is EditProgrammatically, so clicks don't toggle the checkbox; this
				// handler flips it.
				row.Cells[2].Value = !check;
			}
		}
		#endregion // dgvPrintersChains_CellContentClick

		#region InstallEDocPlugin_Form_FormClosing
		private void InstallEDocPlugin_Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			string pathPlugin = MyUtils.regPath + @"\" + MyUtils.argPrinterAlt + @"\Coords";
			WindowsPosition.SavePosition(pathPlugin, "EDocPluginSettings", this);
		}
		#endregion // InstallEDocPlugin_Form_FormClosing
	}
	#endregion // InstallEDocPlugin_Form
}
