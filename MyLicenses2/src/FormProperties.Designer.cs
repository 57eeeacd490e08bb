namespace MyLicenses
{
    partial class FormProperties
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormProperties));
            this.props = new System.Windows.Forms.PropertyGrid();
            this.SuspendLayout();
            // 
            // props
            // 
            this.props.CommandsDisabledLinkColor = System.Drawing.SystemColors.ControlDark;
            this.props.Dock = System.Windows.Forms.DockStyle.Fill;
            this.props.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.props.Location = new System.Drawing.Point(0, 0);
            this.props.Name = "props";
            this.props.Size = new System.Drawing.Size(800, 440);
            this.props.TabIndex = 0;
            // 
            // FormProperties
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 440);
            this.Controls.Add(this.props);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormProperties";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "FormProperties";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PropertyGrid props;
    }
}
