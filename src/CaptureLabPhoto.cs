using System;
using System.Windows.Forms;
using WebCam_Capture;

namespace WFC_CardPrint
{
    /// <summary>
    /// Shows the webcam's frames; Capture saves the shown frame as the photo of the scheme
    /// application (ClsGeneral.SchemeAppKey) and closes.
    /// </summary>
    public partial class CaptureLabPhoto : Form
    {
        public CaptureLabPhoto()
        {
            InitializeComponent();
        }

        private void CaptureLabPhoto_Load(object sender, EventArgs e)
        {
            webCamCapture1.Start(0);
        }

        private void webCamCapture1_ImageCaptured(object source, WebcamEventArgs e)
        {
            picLabour.Image = e.WebCamImage;
        }

        private void btnCapture_Click(object sender, EventArgs e)
        {
            webCamCapture1.Stop();
            Helper.SaveImageCapture(picLabour.Image, ClsGeneral.SchemeAppKey);
            this.Close();
        }
    }
}
