using System;
using System.Data;
using System.Windows.Forms;

namespace WFC_CardPrint
{
    /// <summary>
    /// Lets the operator tick the rows of a passbook page to print. Print hands the ticked rows back
    /// through ClsGeneral.setRenewalPrintableData (null when none is ticked, so all rows are kept)
    /// and sets the passbook counters for the page.
    /// </summary>
    public partial class PrintableData : Form
    {
        private DataSet dsData;
        private DataTable dtPrintable;
        private string SchemeKey = "0";

        public PrintableData(string Title, DataSet dsData)
        {
            InitializeComponent();
            ClsGeneral.setRenewalPrintableData = null;
            this.dsData = dsData;
            lblTitle.Text = Title;
            // A copy with a tick column in front, so the operator's choice stays apart from the data.
            dtPrintable = dsData.Tables[0].Copy();
            dtPrintable.Columns.Add("Print", typeof(bool)).SetOrdinal(0);
            foreach (DataRow dr in dtPrintable.Rows)
                dr["Print"] = false;
            dgvData.DataSource = dtPrintable;
        }

        public PrintableData(string Title, DataSet dsData, string SchemeKey) : this(Title, dsData)
        {
            this.SchemeKey = SchemeKey;
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            dgvData.EndEdit();
            DataSet dsPrintable = dsData.Clone();
            foreach (DataRow dr in dtPrintable.Rows)
            {
                if ((bool)dr["Print"])
                    dsPrintable.Tables[0].ImportRow(dsData.Tables[0].Rows[dtPrintable.Rows.IndexOf(dr)]);
            }
            if (dsPrintable.Tables[0].Rows.Count > 0)
                ClsGeneral.setRenewalPrintableData = dsPrintable;
            ClsGeneral.LineNo = dsPrintable.Tables[0].Rows.Count > 0 ? dsPrintable.Tables[0].Rows.Count : dtPrintable.Rows.Count;

            // The lines already printed for this registration, report and scheme, found as
            // UpdateLineNoDetail finds the row it adds to.
            BOC_DataUpdate objDataUpdate = new BOC_DataUpdate();
            string WhereClause = objDataUpdate.GetLineWhereClause(ClsGeneral.ReportNo, Convert.ToInt32(SchemeKey));
            DataTable dtLineData = objDataUpdate.GetExistingLineInfo(ClsGeneral.LabRegNo, WhereClause);
            ClsGeneral.TotalLineNo = dtLineData.Rows.Count > 0 ? Convert.ToInt32(dtLineData.Rows[0]["Lines"]) : 0;
            ClsGeneral.PageHeaderAlreadyPrinted = ClsGeneral.TotalLineNo > 0 ? 1 : 0;
            ClsGeneral.HeadingNo = 1;
            ClsGeneral.IsPrintClicked_PrintableData = 1;
            this.Close();
        }
    }
}
