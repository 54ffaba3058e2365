namespace eDocPluginPdfSecurity
{
	partial class SecuritySettingsControl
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

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbOpenPassword = new System.Windows.Forms.CheckBox();
			this.tbOpenPassword = new System.Windows.Forms.TextBox();
			this.cbPermPassword = new System.Windows.Forms.CheckBox();
			this.tbPermPassword = new System.Windows.Forms.TextBox();
			this.lbPrinting = new System.Windows.Forms.Label();
			this.cmbPrinting = new System.Windows.Forms.ComboBox();
			this.lbChanges = new System.Windows.Forms.Label();
			this.cmbChanges = new System.Windows.Forms.ComboBox();
			this.cbFullCopy = new System.Windows.Forms.CheckBox();
			this.cbAccessibility = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// cbOpenPassword
			// 
			this.cbOpenPassword.Location = new System.Drawing.Point(8, 8);
			this.cbOpenPassword.Name = "cbOpenPassword";
			this.cbOpenPassword.Size = new System.Drawing.Size(460, 20);
			this.cbOpenPassword.TabIndex = 0;
			this.cbOpenPassword.Text = "Require a password to open the document";
			this.cbOpenPassword.UseVisualStyleBackColor = true;
			this.cbOpenPassword.CheckedChanged += new System.EventHandler(this.cbPassword_CheckedChanged);
			// 
			// tbOpenPassword
			// 
			this.tbOpenPassword.Location = new System.Drawing.Point(28, 32);
			this.tbOpenPassword.Name = "tbOpenPassword";
			this.tbOpenPassword.Size = new System.Drawing.Size(220, 20);
			this.tbOpenPassword.TabIndex = 1;
			this.tbOpenPassword.UseSystemPasswordChar = true;
			// 
			// cbPermPassword
			// 
			this.cbPermPassword.Location = new System.Drawing.Point(8, 66);
			this.cbPermPassword.Name = "cbPermPassword";
			this.cbPermPassword.Size = new System.Drawing.Size(460, 20);
			this.cbPermPassword.TabIndex = 2;
			this.cbPermPassword.Text = "Restrict printing and editing (password to change the permissions)";
			this.cbPermPassword.UseVisualStyleBackColor = true;
			this.cbPermPassword.CheckedChanged += new System.EventHandler(this.cbPassword_CheckedChanged);
			// 
			// tbPermPassword
			// 
			this.tbPermPassword.Location = new System.Drawing.Point(28, 90);
			this.tbPermPassword.Name = "tbPermPassword";
			this.tbPermPassword.Size = new System.Drawing.Size(220, 20);
			this.tbPermPassword.TabIndex = 3;
			this.tbPermPassword.UseSystemPasswordChar = true;
			// 
			// lbPrinting
			// 
			this.lbPrinting.Location = new System.Drawing.Point(28, 125);
			this.lbPrinting.Name = "lbPrinting";
			this.lbPrinting.Size = new System.Drawing.Size(120, 18);
			this.lbPrinting.TabIndex = 4;
			this.lbPrinting.Text = "Printing allowed:";
			// 
			// cmbPrinting
			// 
			this.cmbPrinting.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbPrinting.Items.AddRange(new object[] {
			"None",
			"Low resolution",
			"High resolution"});
			this.cmbPrinting.Location = new System.Drawing.Point(150, 122);
			this.cmbPrinting.Name = "cmbPrinting";
			this.cmbPrinting.Size = new System.Drawing.Size(310, 21);
			this.cmbPrinting.TabIndex = 5;
			// 
			// lbChanges
			// 
			this.lbChanges.Location = new System.Drawing.Point(28, 155);
			this.lbChanges.Name = "lbChanges";
			this.lbChanges.Size = new System.Drawing.Size(120, 18);
			this.lbChanges.TabIndex = 6;
			this.lbChanges.Text = "Changes allowed:";
			// 
			// cmbChanges
			// 
			this.cmbChanges.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbChanges.Items.AddRange(new object[] {
			"None",
			"Inserting, deleting and rotating pages",
			"Filling in form fields and signing",
			"Commenting, filling in form fields and signing",
			"Any except extracting pages"});
			this.cmbChanges.Location = new System.Drawing.Point(150, 152);
			this.cmbChanges.Name = "cmbChanges";
			this.cmbChanges.Size = new System.Drawing.Size(310, 21);
			this.cmbChanges.TabIndex = 7;
			// 
			// cbFullCopy
			// 
			this.cbFullCopy.Location = new System.Drawing.Point(28, 184);
			this.cbFullCopy.Name = "cbFullCopy";
			this.cbFullCopy.Size = new System.Drawing.Size(440, 20);
			this.cbFullCopy.TabIndex = 8;
			this.cbFullCopy.Text = "Enable copying of text, images and other content";
			this.cbFullCopy.UseVisualStyleBackColor = true;
			// 
			// cbAccessibility
			// 
			this.cbAccessibility.Location = new System.Drawing.Point(28, 208);
			this.cbAccessibility.Name = "cbAccessibility";
			this.cbAccessibility.Size = new System.Drawing.Size(440, 20);
			this.cbAccessibility.TabIndex = 9;
			this.cbAccessibility.Text = "Enable text access for screen readers";
			this.cbAccessibility.UseVisualStyleBackColor = true;
			// 
			// SecuritySettingsControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.cbOpenPassword);
			this.Controls.Add(this.tbOpenPassword);
			this.Controls.Add(this.cbPermPassword);
			this.Controls.Add(this.tbPermPassword);
			this.Controls.Add(this.lbPrinting);
			this.Controls.Add(this.cmbPrinting);
			this.Controls.Add(this.lbChanges);
			this.Controls.Add(this.cmbChanges);
			this.Controls.Add(this.cbFullCopy);
			this.Controls.Add(this.cbAccessibility);
			this.Name = "SecuritySettingsControl";
			this.Size = new System.Drawing.Size(476, 236);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.CheckBox cbOpenPassword;
		private System.Windows.Forms.TextBox tbOpenPassword;
		private System.Windows.Forms.CheckBox cbPermPassword;
		private System.Windows.Forms.TextBox tbPermPassword;
		private System.Windows.Forms.Label lbPrinting;
		private System.Windows.Forms.ComboBox cmbPrinting;
		private System.Windows.Forms.Label lbChanges;
		private System.Windows.Forms.ComboBox cmbChanges;
		private System.Windows.Forms.CheckBox cbFullCopy;
		private System.Windows.Forms.CheckBox cbAccessibility;
	}
}
