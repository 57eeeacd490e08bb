namespace MyLicenses
{
    partial class FormRenew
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRenew));
            this.lblCurrent = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.dateTimePickerNew = new System.Windows.Forms.DateTimePicker();
            this.btRenew = new System.Windows.Forms.Button();
            this.txtCurrentEOS = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtProductKey = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // lblCurrent
            // 
            this.lblCurrent.AutoSize = true;
            this.lblCurrent.Location = new System.Drawing.Point(32, 95);
            this.lblCurrent.Name = "lblCurrent";
            this.lblCurrent.Size = new System.Drawing.Size(147, 13);
            this.lblCurrent.TabIndex = 0;
            this.lblCurrent.Text = "Current End Of Subscription : ";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(32, 144);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(135, 13);
            this.label2.TabIndex = 1;
            this.label2.Text = "New End Of Subscription : ";
            // 
            // dateTimePickerNew
            // 
            this.dateTimePickerNew.Location = new System.Drawing.Point(199, 140);
            this.dateTimePickerNew.Name = "dateTimePickerNew";
            this.dateTimePickerNew.Size = new System.Drawing.Size(200, 20);
            this.dateTimePickerNew.TabIndex = 2;
            // 
            // btRenew
            // 
            this.btRenew.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btRenew.Location = new System.Drawing.Point(191, 199);
            this.btRenew.Name = "btRenew";
            this.btRenew.Size = new System.Drawing.Size(75, 23);
            this.btRenew.TabIndex = 3;
            this.btRenew.Text = "Renew";
            this.btRenew.UseVisualStyleBackColor = true;
            // 
            // txtCurrentEOS
            // 
            this.txtCurrentEOS.Location = new System.Drawing.Point(199, 91);
            this.txtCurrentEOS.Name = "txtCurrentEOS";
            this.txtCurrentEOS.ReadOnly = true;
            this.txtCurrentEOS.Size = new System.Drawing.Size(200, 20);
            this.txtCurrentEOS.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(35, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Product Key";
            // 
            // txtProductKey
            // 
            this.txtProductKey.Location = new System.Drawing.Point(106, 32);
            this.txtProductKey.Name = "txtProductKey";
            this.txtProductKey.ReadOnly = true;
            this.txtProductKey.Size = new System.Drawing.Size(310, 20);
            this.txtProductKey.TabIndex = 6;
            // 
            // FormRenew
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(456, 261);
            this.Controls.Add(this.txtProductKey);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtCurrentEOS);
            this.Controls.Add(this.btRenew);
            this.Controls.Add(this.dateTimePickerNew);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblCurrent);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormRenew";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Renew Subscription";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblCurrent;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btRenew;
        private System.Windows.Forms.TextBox txtCurrentEOS;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox txtProductKey;
        internal System.Windows.Forms.DateTimePicker dateTimePickerNew;
    }
}
