// Plain stand-in for the fingerprint device's library (SecuBSPMx): no device is read. A capture
// reads the scanned template from the file that the appSetting BioMetricScanFile names (no file: the
// capture fails); matching compares the scanned template with a kept one.
using System.Configuration;
using System.IO;

namespace SecuBSPMx
{
    public enum BSPError
    {
        NONE,
        CAPTURE_FAILED
    }

    public class SecuBSP
    {
        /// <summary>The template of the last capture.</summary>
        public string FIRTextData { get; private set; }

        public BSPError Capture()
        {
            string scanFile = ConfigurationManager.AppSettings["BioMetricScanFile"];
            if (string.IsNullOrEmpty(scanFile) || !File.Exists(scanFile))
                return BSPError.CAPTURE_FAILED;
            FIRTextData = File.ReadAllText(scanFile).Trim();
            return BSPError.NONE;
        }

        public bool VerifyMatch(string capturedTemplate, string storedTemplate)
        {
            return capturedTemplate.Length > 0 && capturedTemplate == storedTemplate.Trim();
        }
    }
}
