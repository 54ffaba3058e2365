namespace eDocPluginPdfSecurity
{
	partial class InstallEDocPlugin_Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallEDocPlugin_Form));
			this.label1 = new System.Windows.Forms.Label();
			this.dgvPrintersChains = new System.Windows.Forms.DataGridView();
			this.colPrinters = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colChains = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.colAdd = new System.Windows.Forms.DataGridViewCheckBoxColumn();
			this.btCancel = new System.Windows.Forms.Button();
			this.btAdd = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.dgvPrintersChains)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// dgvPrintersChains
			// 
			resources.ApplyResources(this.dgvPrintersChains, "dgvPrintersChains");
			this.dgvPrintersChains.AllowUserToAddRows = false;
			this.dgvPrintersChains.AllowUserToDeleteRows = false;
			this.dgvPrintersChains.AllowUserToResizeRows = false;
			this.dgvPrintersChains.BackgroundColor = System.Drawing.Color.White;
			this.dgvPrintersChains.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.dgvPrintersChains.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Sunken;
			this.dgvPrintersChains.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgvPrintersChains.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.colPrinters,
			this.colChains,
			this.colAdd});
			this.dgvPrintersChains.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
			this.dgvPrintersChains.Name = "dgvPrintersChains";
			this.dgvPrintersChains.RowHeadersVisible = false;
			this.dgvPrintersChains.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
			this.dgvPrintersChains.RowTemplate.Height = 24;
			this.dgvPrintersChains.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.dgvPrintersChains.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPrintersChains_CellContentClick);
			// 
			// colPrinters
			// 
			this.colPrinters.FillWeight = 200F;
			resources.ApplyResources(this.colPrinters, "colPrinters");
			this.colPrinters.Name = "colPrinters";
			// 
			// colChains
			// 
			this.colChains.FillWeight = 200F;
			resources.ApplyResources(this.colChains, "colChains");
			this.colChains.Name = "colChains";
			// 
			// colAdd
			// 
			resources.ApplyResources(this.colAdd, "colAdd");
			this.colAdd.Name = "colAdd";
			// 
			// btCancel
			// 
			resources.ApplyResources(this.btCancel, "btCancel");
			this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btCancel.Name = "btCancel";
			this.btCancel.UseVisualStyleBackColor = true;
			this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
			// 
			// btAdd
			// 
			resources.ApplyResources(this.btAdd, "btAdd");
			this.btAdd.Name = "btAdd";
			this.btAdd.UseVisualStyleBackColor = true;
			this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
			// 
			// InstallEDocPlugin_Form
			// 
			this.AcceptButton = this.btAdd;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btCancel;
			this.Controls.Add(this.btAdd);
			this.Controls.Add(this.btCancel);
			this.Controls.Add(this.dgvPrintersChains);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "InstallEDocPlugin_Form";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.InstallEDocPlugin_Form_FormClosing);
			this.Load += new System.EventHandler(this.InstallEDocPlugin_Form_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgvPrintersChains)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DataGridView dgvPrintersChains;
		private System.Windows.Forms.DataGridViewTextBoxColumn colPrinters;
		private System.Windows.Forms.DataGridViewTextBoxColumn colChains;
		private System.Windows.Forms.DataGridViewCheckBoxColumn colAdd;
		private System.Windows.Forms.Button btCancel;
		private System.Windows.Forms.Button btAdd;
	}
}
