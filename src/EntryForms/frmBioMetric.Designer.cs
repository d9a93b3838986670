namespace WFC_CardPrint.EntryForms
{
    partial class frmBioMetric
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
            this.lblLabRegNo = new System.Windows.Forms.Label();
            this.btnScan = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblLabRegNo
            // 
            this.lblLabRegNo.Location = new System.Drawing.Point(12, 15);
            this.lblLabRegNo.Name = "lblLabRegNo";
            this.lblLabRegNo.Size = new System.Drawing.Size(300, 23);
            this.lblLabRegNo.TabIndex = 0;
            // 
            // btnScan
            // 
            this.btnScan.Location = new System.Drawing.Point(12, 50);
            this.btnScan.Name = "btnScan";
            this.btnScan.Size = new System.Drawing.Size(300, 30);
            this.btnScan.TabIndex = 1;
            this.btnScan.Text = "Scan Finger";
            this.btnScan.UseVisualStyleBackColor = true;
            this.btnScan.Click += new System.EventHandler(this.btnScan_Click);
            // 
            // frmBioMetric
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(324, 92);
            this.Controls.Add(this.btnScan);
            this.Controls.Add(this.lblLabRegNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmBioMetric";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Verify Labour Bio-Metric";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Label lblLabRegNo;
        private System.Windows.Forms.Button btnScan;
    }
}
