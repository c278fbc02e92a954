namespace AlteLix.FlyView
{
    partial class frmOptions
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.chkEnabled = new System.Windows.Forms.CheckBox();
            this.chkUseExternalFiles = new System.Windows.Forms.CheckBox();
            this.lblPathToExternalFiles = new System.Windows.Forms.Label();
            this.txtPathToExternalFiles = new System.Windows.Forms.TextBox();
            this.pnlProperties = new System.Windows.Forms.FlowLayoutPanel();
            this.lblLicense = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // chkEnabled
            // 
            this.chkEnabled.AutoSize = true;
            this.chkEnabled.Location = new System.Drawing.Point(12, 12);
            this.chkEnabled.Name = "chkEnabled";
            this.chkEnabled.TabIndex = 0;
            this.chkEnabled.Text = "Enable FlyView on SharePoint pages";
            // 
            // chkUseExternalFiles
            // 
            this.chkUseExternalFiles.AutoSize = true;
            this.chkUseExternalFiles.Location = new System.Drawing.Point(12, 38);
            this.chkUseExternalFiles.Name = "chkUseExternalFiles";
            this.chkUseExternalFiles.TabIndex = 1;
            this.chkUseExternalFiles.Text = "Use external files";
            // 
            // lblPathToExternalFiles
            // 
            this.lblPathToExternalFiles.AutoSize = true;
            this.lblPathToExternalFiles.Location = new System.Drawing.Point(12, 66);
            this.lblPathToExternalFiles.Name = "lblPathToExternalFiles";
            this.lblPathToExternalFiles.Text = "Path to external files:";
            // 
            // txtPathToExternalFiles
            // 
            this.txtPathToExternalFiles.Location = new System.Drawing.Point(12, 84);
            this.txtPathToExternalFiles.Name = "txtPathToExternalFiles";
            this.txtPathToExternalFiles.Size = new System.Drawing.Size(400, 20);
            this.txtPathToExternalFiles.TabIndex = 2;
            // 
            // pnlProperties
            // 
            this.pnlProperties.AutoScroll = true;
            this.pnlProperties.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.pnlProperties.Location = new System.Drawing.Point(12, 114);
            this.pnlProperties.Name = "pnlProperties";
            this.pnlProperties.Size = new System.Drawing.Size(400, 220);
            this.pnlProperties.TabIndex = 3;
            this.pnlProperties.WrapContents = false;
            // 
            // lblLicense
            // 
            this.lblLicense.AutoSize = true;
            this.lblLicense.Location = new System.Drawing.Point(12, 344);
            this.lblLicense.Name = "lblLicense";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(256, 370);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(337, 370);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            // 
            // frmOptions
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(424, 405);
            this.Controls.Add(this.chkEnabled);
            this.Controls.Add(this.chkUseExternalFiles);
            this.Controls.Add(this.lblPathToExternalFiles);
            this.Controls.Add(this.txtPathToExternalFiles);
            this.Controls.Add(this.pnlProperties);
            this.Controls.Add(this.lblLicense);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmOptions";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FlyView Options";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.CheckBox chkEnabled;
        private System.Windows.Forms.CheckBox chkUseExternalFiles;
        private System.Windows.Forms.Label lblPathToExternalFiles;
        private System.Windows.Forms.TextBox txtPathToExternalFiles;
        private System.Windows.Forms.FlowLayoutPanel pnlProperties;
        private System.Windows.Forms.Label lblLicense;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
