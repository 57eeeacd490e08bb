namespace MyLicenses
{
    partial class MainForm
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gridLicenses = new System.Windows.Forms.DataGridView();
            this.btProperties = new System.Windows.Forms.Button();
            this.btRenew = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridLicenses)).BeginInit();
            this.SuspendLayout();
            // 
            // gridLicenses
            // 
            this.gridLicenses.AllowUserToAddRows = false;
            this.gridLicenses.AllowUserToDeleteRows = false;
            this.gridLicenses.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridLicenses.Location = new System.Drawing.Point(12, 12);
            this.gridLicenses.MultiSelect = false;
            this.gridLicenses.Name = "gridLicenses";
            this.gridLicenses.ReadOnly = true;
            this.gridLicenses.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.gridLicenses.Size = new System.Drawing.Size(876, 347);
            this.gridLicenses.TabIndex = 0;
            // 
            // btProperties
            // 
            this.btProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btProperties.Location = new System.Drawing.Point(732, 365);
            this.btProperties.Name = "btProperties";
            this.btProperties.Size = new System.Drawing.Size(75, 23);
            this.btProperties.TabIndex = 1;
            this.btProperties.Text = "Properties";
            this.btProperties.UseVisualStyleBackColor = true;
            this.btProperties.Click += new System.EventHandler(this.btProperties_Click);
            // 
            // btRenew
            // 
            this.btRenew.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btRenew.Location = new System.Drawing.Point(813, 365);
            this.btRenew.Name = "btRenew";
            this.btRenew.Size = new System.Drawing.Size(75, 23);
            this.btRenew.TabIndex = 2;
            this.btRenew.Text = "Renew";
            this.btRenew.UseVisualStyleBackColor = true;
            this.btRenew.Click += new System.EventHandler(this.btRenew_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 400);
            this.Controls.Add(this.btRenew);
            this.Controls.Add(this.btProperties);
            this.Controls.Add(this.gridLicenses);
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MyLicenses";
            ((System.ComponentModel.ISupportInitialize)(this.gridLicenses)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        internal System.Windows.Forms.DataGridView gridLicenses;
        private System.Windows.Forms.Button btProperties;
        private System.Windows.Forms.Button btRenew;
    }
}
