// Plain stand-in for the webcam component (WebCam_Capture): no camera is read. Start raises
// ImageCaptured with a blank frame.
using System;
using System.ComponentModel;
using System.Drawing;

namespace WebCam_Capture
{
    public class WebcamEventArgs : EventArgs
    {
        public Image WebCamImage { get; set; }
    }

    public delegate void WebCamEventHandler(object source, WebcamEventArgs e);

    public class WebCamCapture : Component
    {
        public int CaptureWidth { get; set; } = 320;
        public int CaptureHeight { get; set; } = 240;

        public event WebCamEventHandler ImageCaptured;

        /// <summary>
        /// Raises ImageCaptured once, at once, with a blank frame; the real component keeps sending
        /// camera frames until Stop.
        /// </summary>
        public void Start(ulong FrameNumber)
        {
            Bitmap frame = new Bitmap(CaptureWidth, CaptureHeight);
            using (Graphics graphics = Graphics.FromImage(frame))
                graphics.Clear(Color.White);
            if (ImageCaptured != null)
                ImageCaptured(this, new WebcamEventArgs { WebCamImage = frame });
        }

        public void Stop()
        {
        }
    }
}
