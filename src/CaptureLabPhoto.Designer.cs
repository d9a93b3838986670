namespace WFC_CardPrint
{
    partial class CaptureLabPhoto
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
            this.components = new System.ComponentModel.Container();
            this.picLabour = new System.Windows.Forms.PictureBox();
            this.btnCapture = new System.Windows.Forms.Button();
            this.webCamCapture1 = new WebCam_Capture.WebCamCapture();
            ((System.ComponentModel.ISupportInitialize)(this.picLabour)).BeginInit();
            this.SuspendLayout();
            // 
            // picLabour
            // 
            this.picLabour.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picLabour.Location = new System.Drawing.Point(12, 12);
            this.picLabour.Name = "picLabour";
            this.picLabour.Size = new System.Drawing.Size(320, 240);
            this.picLabour.TabIndex = 0;
            this.picLabour.TabStop = false;
            // 
            // btnCapture
            // 
            this.btnCapture.Location = new System.Drawing.Point(12, 258);
            this.btnCapture.Name = "btnCapture";
            this.btnCapture.Size = new System.Drawing.Size(320, 30);
            this.btnCapture.TabIndex = 1;
            this.btnCapture.Text = "Capture";
            this.btnCapture.UseVisualStyleBackColor = true;
            this.btnCapture.Click += new System.EventHandler(this.btnCapture_Click);
            // 
            // webCamCapture1
            // 
            this.webCamCapture1.CaptureHeight = 240;
            this.webCamCapture1.CaptureWidth = 320;
            this.webCamCapture1.ImageCaptured += new WebCam_Capture.WebCamEventHandler(this.webCamCapture1_ImageCaptured);
            // 
            // CaptureLabPhoto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 300);
            this.Controls.Add(this.btnCapture);
            this.Controls.Add(this.picLabour);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CaptureLabPhoto";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Capture Labour Photo";
            this.Load += new System.EventHandler(this.CaptureLabPhoto_Load);
            ((System.ComponentModel.ISupportInitialize)(this.picLabour)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.PictureBox picLabour;
        private System.Windows.Forms.Button btnCapture;
        private WebCam_Capture.WebCamCapture webCamCapture1;
    }
}
