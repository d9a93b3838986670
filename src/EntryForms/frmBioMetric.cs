/*
 * Looks up the finger template stored for one registration, scans a finger through a SecuBSP
 * object, and writes the outcome to the shared ClsGeneral.BioMetricVerifyStatus before closing. A
 * caller reads that field once the form has closed.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using SecuBSPMx;

namespace WFC_CardPrint.EntryForms
{
    /// <summary>
    /// Checks the worker's finger against the template kept for the registration and leaves the
    /// result in ClsGeneral.BioMetricVerifyStatus: "1" no template kept, "2" matched, "3" not
    /// matched. Closed without a scan, the status stays empty.
    /// </summary>
    public partial class frmBioMetric : Form
    {
        private string LabRegNo = "";
        private SecuBSP objBSP = new SecuBSP();

        public frmBioMetric(string LabRegNo, string Mode)
        {
            InitializeComponent();
            this.LabRegNo = LabRegNo;
            // Cleared on construction, so a status left by an earlier check can never be mistaken
            // for this one's result.
            ClsGeneral.BioMetricVerifyStatus = "";
            lblLabRegNo.Text = "Registration No: " + LabRegNo;
        }

        private void btnScan_Click(object sender, EventArgs e)
        {
            string StoredTemplate = "";
            using (SqlConnection sqlcon = new SqlConnection(ClsGeneral.ConStr))
            {
                sqlcon.Open();
                SqlCommand sqlcmd = new SqlCommand("select FingerTemplate from BOC_LabourBioMetric where LabRegNo=@LabRegNo", sqlcon);
                sqlcmd.Parameters.AddWithValue("@LabRegNo", LabRegNo ?? "");
                // Convert.ToString turns both a missing row (null) and DBNull into an empty
                // string, so no row and a null template both count as no template stored.
                StoredTemplate = Convert.ToString(sqlcmd.ExecuteScalar());
            }
            // The database is checked before the device, so a registration with no template closes
            // at once with "1" and no scan is asked for.
            if (StoredTemplate.Length == 0)
            {
                ClsGeneral.BioMetricVerifyStatus = "1";
                this.Close();
                return;
            }
            // A failed capture leaves the status empty and the form open, so the operator can
            // place the finger and press Scan again.
            if (objBSP.Capture() != BSPError.NONE)
            {
                MessageBox.Show("Finger Not Captured! Place the finger on the device and scan again.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // FIRTextData holds the template from the capture just made.
            ClsGeneral.BioMetricVerifyStatus = objBSP.VerifyMatch(objBSP.FIRTextData, StoredTemplate) ? "2" : "3";
            this.Close();
        }
    }
}
