/*
 * Loads a local RDLC report from the path in RDLCName and picks one of five loaders (renewal,
 * registration, scheme, family or training) by keywords in that path. Each loader reads SQL Server
 * data, and most of them let the user choose rows in a PrintableData dialog, whose choice comes
 * back through ClsGeneral.setRenewalPrintableData. Load binds the resulting table to the report
 * under DataSetName, sets report parameters, refreshes the viewer and logs a "Send For Print"
 * request. The form and its dialogs share state through static ClsGeneral fields such as
 * IsPrintClicked_PrintableData, ReportNo, PageHeader, LabRegNo and SchemeAppKey. The EXIT button
 * records "Card Printed" when the user confirms. Registration data also writes a QR image to a
 * fixed file, and the report reads that file as an external image.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using QRCoder;
using System.Drawing.Imaging;
using System.IO;
using WFC_CardPrint.Entity;

namespace WFC_CardPrint
{
    public partial class PrintCardForm : Form
    {
        private ReportViewer reportViewer1;

        public PrintCardForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Report file path, passed to LocalReport.ReportPath and also searched for the keywords
        /// that select the data loader.
        /// </summary>
        private string RDLCName = string.Empty;
        /// <summary>
        /// Must equal the dataset name declared in the RDLC, because Load looks up the table by
        /// this name and the loaders rename their first table to it.
        /// </summary>
        private string DataSetName = "";
        private string LabRegNO = "";
        /// <summary>
        /// A non-empty value marks a scheme print and selects the query in GetSchemeQuery. It stays
        /// empty when the three-argument constructor is used.
        /// </summary>
        private string SchemeKey = "";
        /// <summary>
        /// Set by GetDataForReport and sent with every print log record in UpdatePrintRequest.
        /// </summary>
        private string CardPrintType = "";
        private string ReportNoDescription = "";
        private int HeadingNo = 0;
        private int LineNo = 0;
        private int ReportNo = 0;
        /// <summary>
        /// Supplies the registration and renewal rows for GetRegistrationData and GetRenewalData.
        /// </summary>
        private clsLabourRegMst clsLabReg = new clsLabourRegMst();

        /// <summary>
        /// Used for non-scheme reports. SchemeKey keeps its empty default, so Load sets
        /// IsSchemePrint to 0.
        /// </summary>
        public PrintCardForm(string RDLCName, string DataSetName, string LabRegNO)
        {
            InitializeComponent();
            this.RDLCName = RDLCName;
            this.DataSetName = DataSetName;
            this.LabRegNO = LabRegNO;
        }
        /// <summary>
        /// Used for scheme reports. The scheme key is stored so Load flags a scheme print and
        /// GetSchemeData can pick its query.
        /// </summary>
        public PrintCardForm(string RDLCName, string DataSetName, string LabRegNO, string SchemeKey)
        {
            InitializeComponent();
            this.RDLCName = RDLCName;
            this.DataSetName = DataSetName;
            this.LabRegNO = LabRegNO;
            this.SchemeKey = SchemeKey;
        }

        private void PrintCardForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Publishes whether this is a scheme print to the static ClsGeneral state, where
                // other forms can read it.
                if (SchemeKey.Length > 0)
                    ClsGeneral.IsSchemePrint = 1;
                else
                    ClsGeneral.IsSchemePrint = 0;

                reportViewer2.ProcessingMode = ProcessingMode.Local;
                LocalReport localreport = reportViewer2.LocalReport;
                localreport.ReportPath = RDLCName;
                // An empty placeholder. GetDataForReport replaces it through the ref argument, and
                // it is left empty only if no keyword matches RDLCName.
                DataSet ds = new DataSet(DataSetName);

                // Reset before loading so the flag reflects only this run. The PrintableData
                // dialog, opened by most loaders, can set it to 1 when the user chooses to print.
                ClsGeneral.IsPrintClicked_PrintableData = 0;
                // populate ds
                GetDataForReport(LabRegNO, ref ds, RDLCName);
                // If the user did not confirm printing in PrintableData and the report is not
                // number 1 or 2, the header flags are reset to "0" and the form is closed.
                if (ClsGeneral.IsPrintClicked_PrintableData == 0 && ClsGeneral.ReportNo != 1 && ClsGeneral.ReportNo != 2)
                {
                    ClsGeneral.InnerHeading = "0";
                    ClsGeneral.PageHeader = "0";
                    Close();
                }

                ReportDataSource rd = new ReportDataSource();
                rd.Name = DataSetName;//This refers to the dataset name in the RDLC file
                // Registration data names its table "DataSetReg" rather than DataSetName. For a
                // registration report, DataSetName must therefore be "DataSetReg" for this lookup
                // to find the rows.
                rd.Value = ds.Tables[DataSetName];
                localreport.DataSources.Add(rd);
                // Any lines already printed force the header to be hidden, with "0".
                if (ClsGeneral.TotalLineNo > 0)
                    ClsGeneral.PageHeader = "0";

                // For report 1 the header flag becomes "", so the check before RefreshReport skips
                // setting HeaderView and the RDLC's own value applies.
                if (ClsGeneral.ReportNo == 1)
                {
                    ClsGeneral.PageHeader = "";
                }
                // Built now but applied only further down, and only when PageHeader is "0" or "1".
                ReportParameter rp = new ReportParameter("HeaderView", ClsGeneral.PageHeader);
                if (ClsGeneral.ReportNo == 1)
                {

                    // The district key comes from the dynamic table named in ClsGeneral. That key
                    // drives the serial number lookup.
                    string DistKey = GetScalarValue("select TempDistKey from " + ClsGeneral.DynamicTableName + " where LabRegNo=@LabRegNo", new SqlParameter("@LabRegNo", LabRegNO));
                    string SerialNumber = GenerateSerialNumber(DistKey);
                    // Without a serial number, Load returns before RefreshReport, so the report is
                    // not rendered and no print request is logged.
                    if (SerialNumber.Length == 0)
                    {
                        MessageBox.Show("Serial Number Not Generated!\nTry after some time", "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                    ReportParameter rpSerialNumber = new ReportParameter("SerialNo", SerialNumber);
                    reportViewer2.LocalReport.SetParameters(rpSerialNumber);

                    ReportParameter rpWFCCode = new ReportParameter("WFC_Code", ClsGeneral.WFC_Code + ", " + ClsGeneral.WFC_Address);
                    reportViewer2.LocalReport.SetParameters(rpWFCCode);

                    // The file URI of the image that GenerateQRCode wrote while the data was
                    // loading. The report can load it because the designer enables external
                    // images.
                    string path = @"file:///D:/QRCode1.png";
                    ReportParameter rpQRCodePath = new ReportParameter("QrCodePath", path);
                    reportViewer2.LocalReport.SetParameters(rpQRCodePath);

                    // The registration table is chosen per district from the registration number,
                    // by getTableName.
                    string tablename = getTableName(LabRegNO);
                    // ISNULL turns a missing HusbandWifeRegNo into '', so the Length check below
                    // separates the two cases.
                    string HWLabRegNoQuery = "select ISNULL(HusbandWifeRegNo,'')HusbandWifeRegNo from " + tablename + " where LabRegNo=@LabRegNo";
                    string HWLabRegNo = GetScalarValue(HWLabRegNoQuery, new SqlParameter("@LabRegNo", LabRegNO));
                    ReportParameter HWLabRegnoParam = new ReportParameter("HWLabRegNo", HWLabRegNo);
                    reportViewer2.LocalReport.SetParameters(HWLabRegnoParam);

                    if (HWLabRegNo.Length > 0)
                    {
                        // The partner's table is chosen from the partner's own registration
                        // number, since it may belong to another district, and the partner's row
                        // is read from it.
                        tablename = getTableName(HWLabRegNo);
                        // Joins the district master so the parameter reads as the block name, a
                        // comma, and the district name.
                        string HWMDistQuery = "select (TempBlock+', '+DistrictName)OfficeDetail from " + tablename + " A ";
                        HWMDistQuery += "inner join Gen_DistrictMst B on A.TempDistKey=B.DistrictKey ";
                        HWMDistQuery += " where LabRegNo =@LabRegNo";
                        ReportParameter HWMDist = new ReportParameter("HWMDist", GetScalarValue(HWMDistQuery, new SqlParameter("@LabRegNo", HWLabRegNo)));
                        reportViewer2.LocalReport.SetParameters(HWMDist);
                    }
                    else
                    {
                        // An empty value is still set, so the report gets a value for HWMDist when
                        // there is no HWLabRegNo.
                        ReportParameter HWMDist = new ReportParameter("HWMDist", "");
                        reportViewer2.LocalReport.SetParameters(HWMDist);
                    }


                }


                // HeaderView is applied only for the values "0" and "1". Report 1, whose flag is
                // "", keeps the RDLC default.
                if (ClsGeneral.PageHeader.Equals("0") || ClsGeneral.PageHeader.Equals("1"))
                {
                    reportViewer2.LocalReport.SetParameters(rp);
                }
                reportViewer2.RefreshReport();
                // A "Send For Print" row is written only when the table has rows and the user
                // chose to print in PrintableData.
                if (ds.Tables[0].Rows.Count > 0 && ClsGeneral.IsPrintClicked_PrintableData == 1)
                {
                    UpdatePrintRequest("Send For Print", 0);
                }
            }
            catch (Exception er)
            {
                // Any failure in loading or parameter setup is shown to the user, and the form
                // closes.
                MessageBox.Show("Error: " + er.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
        }
        /// <summary>
        /// Reads AppFormNo using the static ClsGeneral.LabRegNo, not this form's LabRegNO. A stored
        /// value longer than 10 characters is reused as the serial number. For example, a
        /// 5-character AppFormNo leads to a new number being requested from
        /// ClsGeneral.getPassbookSerialNo, with the district, "I" and the district's division key.
        /// The first cell of the first returned row is used, or "" when no row comes back.
        /// </summary>
        private string GenerateSerialNumber(string DistKey)
        {
            string SerialNumber = "";
            string AppFormNo = GetScalarValue("select AppFormNo from " + ClsGeneral.DynamicTableName + " where LabRegNo=@LabRegNo", new SqlParameter("@LabRegNo", ClsGeneral.LabRegNo ?? (object)DBNull.Value));
            if (AppFormNo.Length > 10)
                return AppFormNo;
            DataTable dt = ClsGeneral.getPassbookSerialNo(DistKey, "I", GetScalarValue("select DivisionKey from Gen_DistrictMst where DistrictKey=@DistrictKey", new SqlParameter("@DistrictKey", DistKey ?? (object)DBNull.Value)));
            if (dt.Rows.Count > 0)
            {
                SerialNumber = Convert.ToString(dt.Rows[0][0]);
            }
            return SerialNumber;
        }
        /// <summary>
        /// The checks are separate ifs, not else-ifs, and ToUpper makes them case-insensitive. A
        /// path holding two keywords runs both loaders, and the later one wins, in the order
        /// renewal, registration, scheme, family, training. For example, "SchemeFamily.rdlc" runs
        /// the scheme loader with its biometric prompts and then returns family data with
        /// CardPrintType "Family". Only the renewal branch copies HeadingNo from ClsGeneral.
        /// </summary>
        private void GetDataForReport(string LabRegNO, ref DataSet dataset, string RDLCName)
        {
            if (RDLCName.ToUpper().Contains("RENEWAL"))
            {
                CardPrintType = "Renewal";
                ClsGeneral.ReportNoDescription = "Renewal Data";
                dataset = GetRenewalData();
                HeadingNo = ClsGeneral.HeadingNo;
            }
            if (RDLCName.ToUpper().Contains("REGISTRATION"))
            {
                CardPrintType = "Registration";
                dataset = GetRegistrationData();
            }
            if (RDLCName.ToUpper().Contains("SCHEME"))
            {
                CardPrintType = "Scheme " + SchemeKey;
                dataset = GetSchemeData();
            }
            if (RDLCName.ToUpper().Contains("FAMILY"))
            {
                CardPrintType = "Family";
                dataset = GetFamilyData();
            }
            if (RDLCName.ToUpper().Contains("TRAINING"))
            {
                CardPrintType = "Training";
                dataset = GetSkilledData();
            }
        }


        // for getting Skilled Data
        public DataSet GetSkilledData()
        {
            // Numbers the rows by application date and formats the date with style 103. The rows
            // are filled into a table named "DSSkilled1".
            DataSet ds = new DataSet();
            string Query = "select Row_Number() over (order by ApplicationDate)SrNo,convert(varchar,CONVERT(date,ApplicationDate),103)ApplicationDate,BeneficiaryName,AadhaarCardNo,TrainingType,TrainingDuration,TrainingPlace,TrainingHours,TrainingAgency from SkillDevelopmentAppMst where LabRegNo=@LabRegNO";
            using (SqlConnection con = new SqlConnection(ClsGeneral.ConStr))
            {
                SqlCommand cmd = new SqlCommand(Query, con);
                cmd.Parameters.Add(new SqlParameter("@LabRegNo", LabRegNO));
                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                sda.Fill(ds, "DSSkilled1");
            }
            // The dialog's choice returns through the static setRenewalPrintableData. When that is
            // null, all queried rows are kept.
            PrintableData printData = new PrintableData("Advanced Training Skilled Program (Select Printable or All Data)", ds);
            printData.ShowDialog();
            DataSet printableDs = ClsGeneral.setRenewalPrintableData;
            if (printableDs != null)
                ds = printableDs;

            // Renamed so that Load's ds.Tables[DataSetName] lookup finds this table.
            ds.DataSetName = DataSetName;
            ds.Tables[0].TableName = DataSetName;
            return ds;
        }

        public DataSet GetFamilyData()
        {
            DataSet ds = new DataSet();
            // Returns one row per family member of the registration, with SrNo counting from 1.
            string Query = "select ROW_NUMBER() over (order by LabRegNo)SrNo,LabRegNo,MemberName,MemberRelation,Aadhaar,MemberGender,MemberAge,IsNomee from BOC_LabourFamilyDetail where LabRegNo=@LabRegNO";
            using (SqlConnection con = new SqlConnection(ClsGeneral.ConStr))
            {
                SqlCommand cmd = new SqlCommand(Query, con);
                cmd.Parameters.Add(new SqlParameter("@LabRegNo", LabRegNO));
                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                sda.Fill(ds, "FAmilyDataSet");
            }
            // Same choose-then-rename sequence as the skilled loader, so the chosen rows end up in
            // a table named DataSetName.
            PrintableData printData = new PrintableData("Labour Family Information (Select Printable or All Data)", ds);
            printData.ShowDialog();
            DataSet printableDs = ClsGeneral.setRenewalPrintableData;
            if (printableDs != null)
                ds = printableDs;

            ds.DataSetName = DataSetName;
            ds.Tables[0].TableName = DataSetName;
            return ds;
        }

        /// <summary>
        /// Selects the SQL by the form's SchemeKey field. A key not listed returns an empty string.
        /// </summary>
        public string GetSchemeQuery(string schemeKey)
        {
            string Query = "";
            switch (SchemeKey)
            {
                // Cases 9, 10 and 7 return the same column set, with MBC and MBS filled from
                // different source columns, and they include only schemes whose StatusText is
                // 'Approved'.
                case "9":
                    Query = @"select ROW_NUMBER() over (order by A.SchemeKey)'SrNo', A.SchemeAppKey,A.SchemeKey,LabRegNo,AppNo,SchemeName,
                    NamiDautherStudent 'NomName',convert(date,MarriageDate) as 'MBC',CONCAT(MarriageRegNo,' ',convert(date,MarriageRegDate)) as 'MBS',CONCAT(convert(date,AppDate),'') as AppDate,'' as 'LEOSignStamp' 
                    from BOC_SchemeAppMst A inner join Gen_SchemeMst B on A.SchemeKey=B.SchemeKey and StatusText='Approved'
                    where LabRegNo=@LabRegNO and A.SchemeKey=@SchemeKey";
                    break;
                case "10":
                    Query = @"select ROW_NUMBER() over (order by A.SchemeKey)'SrNo', A.SchemeAppKey,A.SchemeKey,LabRegNo,AppNo,SchemeName,
                    NamiDautherStudent 'NomName',convert(date,BirthDate) as 'MBC',Concat(BirthRegNo,' ',convert(date,BirthRegDate)) as 'MBS',CONCAT(convert(date,AppDate),'') as AppDate,'' as 'LEOSignStamp' 
                    from BOC_SchemeAppMst A inner join Gen_SchemeMst B on A.SchemeKey=B.SchemeKey and StatusText='Approved'
                    where LabRegNo=@LabRegNO and A.SchemeKey=@SchemeKey";
                    break;
                case "7":
                    Query = @"select ROW_NUMBER() over (order by A.SchemeKey)'SrNo', A.SchemeAppKey,A.SchemeKey,LabRegNo,AppNo,SchemeName,
                    NamiDautherStudent 'NomName',Class as 'MBC',Concat(FinYear,'') as 'MBS',CONCAT(convert(date,AppDate),'') as AppDate,'' as 'LEOSignStamp' from BOC_SchemeAppMst A
                    inner join Gen_SchemeMst B on A.SchemeKey=B.SchemeKey and StatusText='Approved'
                    where LabRegNo=@LabRegNO and A.SchemeKey=@SchemeKey";
                    break;
                case "1":
                case "3":
                case "12":
                case "15":
                    // NextPayDate is DateByDLC plus one month, for example the same day of the
                    // following month, or '' when DateByDLC is empty. CompleteYear is DATEDIFF in
                    // years, so it counts year boundaries crossed, not full years.
                    Query = @"select Row_Number() over (order by A.LabRegNo)SrNo,A.SchemeAppKey,A.LabRegNo,A.SchemeKey,B.SchemeName,A.AppNo,
                    case when IsNull(C.DateByDLC,'')<>'' then CONCAT(convert(date,C.DateByDLC),'') end as DateByDLC,
                    DATEDIFF(YY,D.DateOfReg,GetDate())CompleteYear,''as 'PaymentMode',
                    case when IsNull(C.DateByDLC,'')<>'' then CONCAT(CONVERT(date,dateadd(mm,1,C.DateByDLC)),'') else '' end as 'NextPayDate',
                    CONCAT(convert(date,A.AppDate),'')as AppDate,'' as 'LEOSignStamp',@UserName as UserName ";
                    Query += @" from BOC_SchemeAppMst A
                    inner join Gen_SchemeMst B on A.SchemeKey=B.SchemeKey and StatusText='Approved'
                    inner join BOC_SchemeAppDetail C on A.SchemeAppKey=C.SchemeAppKey
                    inner join vw_AllLabourRegData D on A.LabRegNo=D.LabRegNo
                    where A.LabRegNo=@LabRegNO and A.SchemeKey=@SchemeKey";
                    break;
                case "4":
                    // IsOtherNominee defaults to 0 through IsNull. GetSchemeData later turns it
                    // into Yes or No text when the user prints.
                    Query = @"select Row_Number() over (order by A.LabRegNo)SrNo,A.SchemeAppKey,A.LabRegNo,A.SchemeKey,B.SchemeName,A.AppNo,
                    A.NamiDautherStudent,A.AadhaarCardNo,A.NomineeRLN,IsNull(A.IsOtherNominee,0)IsOtherNominee,
                    A.AccountNo,Concat(A.BankName+' / ',A.IFSCCode)As BankName,A.IFSCCode,
                    CONCAT(convert(date,A.AppDate),'')as AppDate,'' as 'LEOSignStamp',@UserName as UserName ";
                    Query += @"from BOC_SchemeAppMst A
                    inner join Gen_SchemeMst B on A.SchemeKey=B.SchemeKey and StatusText='Approved'
                    inner join BOC_SchemeAppDetail C on A.SchemeAppKey=C.SchemeAppKey
                    where LabRegNo=@LabRegNO and A.SchemeKey=@SchemeKey";
                    break;
                case "8":
                case "11":
                case "14":
                case "16":
                case "17":
                case "18":
                case "19":
                    // Reads from the validation view, not BOC_SchemeAppMst, and adds SchGivDate to
                    // the columns.
                    Query = @"select ROW_NUMBER() over (order by A.SchemeKey)'SrNo',A.SchemeAppKey,A.LabRegNo,A.AppNo,A.SchemeKey,B.SchemeName,
                    CONCAT(convert(date,A.AppDate),'') as AppDate,DATEDIFF(YY,C.DateOfReg,GetDate())CompleteYear,CONCAT(convert(date,SchGivDate),'') as SchGivDate,
                    '' as 'LEOSignStamp',@UserName as UserName from vw_AllLabourSchemeData_Validation A ";
                    Query += @" inner join Gen_SchemeMst B on A.SchemeKey=B.SchemeKey
                    inner join vw_AllLabourRegNo C on A.LabRegNo=C.LabRegNO
                    where A.LabRegNo=@LabRegNO and A.SchemeKey=@SchemeKey";
                    break;
                default:
                    break;
            }

            return Query;
        }
        /// <summary>
        /// Shows scheme rows only after a biometric check. When rows exist, the first row's
        /// SchemeAppKey is stored in ClsGeneral so that UpdatePrintRequest can update it later.
        /// </summary>
        private DataSet GetSchemeData()
        {
            DataSet ds = new DataSet();
            string Query = GetSchemeQuery(SchemeKey);
            using (SqlConnection con = new SqlConnection(ClsGeneral.ConStr))
            {
                SqlCommand cmd = new SqlCommand(Query, con);
                // The query parameters are added only when SchemeKey is non-empty. Every listed
                // query uses @SchemeKey and @LabRegNO, and most use @UserName.
                if (SchemeKey.Length > 0)
                {
                    cmd.Parameters.Add(new SqlParameter("@LabRegNo", LabRegNO));
                    cmd.Parameters.Add(new SqlParameter("@SchemeKey", SchemeKey));
                    cmd.Parameters.Add(new SqlParameter("@UserName", ClsGeneral.UserName ?? ""));
                }
                SqlDataAdapter sda = new SqlDataAdapter(cmd);
                sda.Fill(ds, DataSetName);
            }

            // When no rows are found, the message is shown and Close is requested.
            if (ds.Tables[0].Rows.Count == 0)
            {
                MessageBox.Show("No Data Found, Kindly Check the inormation First !", "WFC-GARVERIX", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                this.Close();
            }
            else
            {
                string SchemeAppKey = Convert.ToString(ds.Tables[0].Rows[0]["SchemeAppKey"]);
                ClsGeneral.SchemeAppKey = SchemeAppKey;

                // Yes opens the biometric form. No clears the rows and closes the form.
                DialogResult dlg = MessageBox.Show("Verify Labour Bio-Metric First, Before Scheme Distribution!\nKindly Verify the Labour Bio-Metric.", "Alert!", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                if (dlg == DialogResult.Yes)
                {
                    WFC_CardPrint.EntryForms.frmBioMetric frm = new WFC_CardPrint.EntryForms.frmBioMetric(ClsGeneral.LabRegNo, "1");
                    frm.ShowDialog();
                    // The biometric form reports its outcome through the static
                    // BioMetricVerifyStatus. Only "2" keeps the rows. Every other value clears
                    // them and closes the form.
                    switch (ClsGeneral.BioMetricVerifyStatus)
                    {
                        case "1":
                            MessageBox.Show("Bio-Metric Data Not Found!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            ds.Tables[0].Clear();
                            this.Close();
                            break;
                        case "2":
                            MessageBox.Show("Bio-Metric Data Matched !", "Success", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // A match marks the application as given, with the biometric status
                            // set and today's date, and then opens the photo capture form.
                            ExecuteNonQuery("update BOC_SchemeAppMst set SchemeGiven=1,BiometricStatus=1,SchGivDate=getDate() where LabRegNo=@LabRegNo and SchemeAppKey=@SchemeAppKey",
                                new SqlParameter("@LabRegNo", ClsGeneral.LabRegNo ?? (object)DBNull.Value),
                                new SqlParameter("@SchemeAppKey", SchemeAppKey ?? (object)DBNull.Value));
                            CaptureLabPhoto ObjCaptureLabPhoto = new CaptureLabPhoto();
                            ObjCaptureLabPhoto.ShowDialog();
                            break;
                        case "3":
                            MessageBox.Show("Bio-Metric Data NOT Matched !", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            ds.Tables[0].Clear();
                            this.Close();
                            break;
                        default:
                            MessageBox.Show("Bio-Metric Data Not Found!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            ds.Tables[0].Clear();
                            this.Close();
                            break;
                    }
                }
                else
                {
                    ds.Tables[0].Clear();
                    this.Close();
                }
            }
            // Dialog Box to Select Printable Data and modify according to selected information
            PrintableData printData = new PrintableData("Labour Scheme Information (Select Printable Data)", ds, SchemeKey);

            printData.ShowDialog();
            DataSet printableDs = ClsGeneral.setRenewalPrintableData;
            // check if selectedPrintableData is not null, else all columns
            if (printableDs != null)
            {
                ds = printableDs;
            }
            ds.DataSetName = DataSetName;
            ds.Tables[0].TableName = DataSetName;

            // For schemes 9 and 10, MBC keeps only the text before its first space, which drops
            // the time part of a converted date.
            if (SchemeKey == "9" || SchemeKey == "10")
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (Convert.ToString(dr["MBC"]).Length > 0)
                    {
                        dr["MBC"] = Convert.ToString(dr["MBC"]).Split(' ')[0];
                    }
                }
            }
            // For scheme 4, and only when the user chose to print, "True" becomes "Yes" and any
            // other non-empty value becomes "No". Empty cells are left as they are.
            if (SchemeKey == "4")
            {
                if (ClsGeneral.IsPrintClicked_PrintableData == 1)
                {
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        if (Convert.ToString(dr["IsOtherNominee"]).Length > 0)
                        {
                            if (Convert.ToString(dr["IsOtherNominee"]).Equals("True"))
                                dr["IsOtherNominee"] = "Yes";
                            else
                                dr["IsOtherNominee"] = "No";
                        }
                    }
                }

            }
            return ds;
        }

        /// <summary>
        /// A table name containing "Grl" gives type G, one containing "Kmu" gives K, and any other
        /// gives "". This loader does not itself open PrintableData, so it returns all rows of the
        /// detail.
        /// </summary>
        private DataSet GetRegistrationData()
        {
            string TableName = getTableName(LabRegNO);
            string LabType = "";
            if (TableName.Contains("Grl"))
                LabType = "G";
            else if (TableName.Contains("Kmu"))
                LabType = "K";
            DataSet ds = clsLabReg.getRegistrationDetail(LabRegNO, LabType);
            // The table is named "DataSetReg", not DataSetName.
            ds.Tables[0].TableName = "DataSetReg";

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Each date keeps only the text before its first space.
                if (Convert.ToString(dr["DOB"]).Length > 0)
                {
                    dr["DOB"] = Convert.ToString(dr["DOB"]).Split(' ')[0];
                }
                if (Convert.ToString(dr["DateOfReg"]).Length > 0)
                {
                    dr["DateOfReg"] = Convert.ToString(dr["DateOfReg"]).Split(' ')[0];
                }
            }

            if (ds.Tables[0].Rows.Count > 0)
            {
                // The QR code is built only when a first row exists, since it reads row 0.
                GenerateQRCode(ds.Tables[0]);

            }
            return ds;
        }
        /// <summary>
        /// The payload joins four fields of the first row as
        /// "LabourName-…|LabRegNo-…|AadhaarCardNo-…|MobileNo-…". It is encoded at error correction
        /// level H with 20 pixels per module and saved as PNG to the fixed path that Load passes as
        /// QrCodePath. Load runs this before it refreshes the report, so the file exists when the
        /// report renders.
        /// </summary>
        protected void GenerateQRCode(DataTable dt)
        {
            try
            {

                string qrcodedata = "LabourName-" + dt.Rows[0]["LabourNameEng"].ToString() +
                    "|LabRegNo-" + dt.Rows[0]["LabRegNo"].ToString() +
                    "|AadhaarCardNo-" + dt.Rows[0]["AadhaarCardNo"].ToString() +
                    "|MobileNo-" + dt.Rows[0]["MobileNo"].ToString();
                using (QRCodeGenerator qrGenerator = new QRCodeGenerator())
                using (QRCodeData qrCodeData = qrGenerator.CreateQrCode(qrcodedata, QRCodeGenerator.ECCLevel.H))
                using (Bitmap objBitmap = new QRCode(qrCodeData).GetGraphic(20))
                {
                    // Any earlier image is removed before the new one is saved to the same path.
                    if (File.Exists(@"D:\QRCode1.png"))
                    {
                        File.Delete(@"D:\QRCode1.png");//delete image  
                    }
                    objBitmap.Save(@"D:\QRCode1.png", System.Drawing.Imaging.ImageFormat.Png);
                }
            }
            catch (Exception er)
            {
                // On failure any image file is removed and a message is shown. The exception is
                // not rethrown, so the report still renders.
                if (File.Exists(@"D:\QRCode1.png"))
                {
                    File.Delete(@"D:\QRCode1.png");//delete image  
                }
                MessageBox.Show("QR Code Not Generated!\n" + er.Message, "Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Trims the dates, stamps the current user on every row and lets the user choose the
        /// printable rows. The table must have a UserName column. Exceptions are caught, and
        /// whatever the data set holds at that moment is returned.
        /// </summary>
        public DataSet GetRenewalData()
        {
            DataSet ds = new DataSet();
            try
            {
                ds = clsLabReg.getRenewalDetail(LabRegNO);
                ds.Tables[0].TableName = "RenewalDataSet";

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    if (Convert.ToString(dr["RenewalDate"]).Length > 0)
                    {
                        dr["RenewalDate"] = Convert.ToString(dr["RenewalDate"]).Split(' ')[0];
                    }
                    if (Convert.ToString(dr["NextDueDate"]).Length > 0)
                    {
                        dr["NextDueDate"] = Convert.ToString(dr["NextDueDate"]).Split(' ')[0];
                    }
                    // The same user name, ClsGeneral.UserName, goes on every row.
                    dr["UserName"] = ClsGeneral.UserName;
                }
                PrintableData printData = new PrintableData("Labour Renewal Information (Select Printable Data)", ds);
                printData.ShowDialog();
                DataSet printableDs = ClsGeneral.setRenewalPrintableData;
                if (printableDs != null)
                    ds = printableDs;
                ds.DataSetName = DataSetName;
                ds.Tables[0].TableName = DataSetName;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Error:, Pls Try again");
            }
            return ds;
        }

        /// <summary>
        /// Yes records "Card Printed", closes the form and removes the QR image. No keeps the form
        /// open so the user can print again. Cancel closes without logging. PageHeader is set to
        /// "1" after all three choices.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            DialogResult dlgResult = MessageBox.Show(" Is Card Printed Succussfully ?", "Confirmation", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (dlgResult == System.Windows.Forms.DialogResult.Yes)
            {
                ClsGeneral.IsSchemePrint = 0;
                ClsGeneral.IsPrinted = 1;
                UpdatePrintRequest("Card Printed", 1);
                this.Close();
                if (File.Exists(@"D:\QRCode1.png"))
                {
                    File.Delete(@"D:\QRCode1.png");//delete image  
                }
            }
            else if (dlgResult == DialogResult.No)
            {
                ClsGeneral.IsPrinted = 0;
            }
            else
            {
                ClsGeneral.IsPrinted = 0;
                this.Close();
            }
            ClsGeneral.PageHeader = "1";
        }

        /// <summary>
        /// The district code comes from the registration number. A 9-character number uses the
        /// characters at index 1–2, and a longer one uses index 2–3. For example, both "A12345678"
        /// and "AB12345678" give "12". When no table matches, ExecuteScalar returns null and
        /// ToString throws. Load's catch then reports the error.
        /// </summary>
        private string getTableName(string LabRegNo)
        {
            string TableName = "";
            string Districtcode = "";
            using (SqlConnection conn = new SqlConnection(ClsGeneral.ConStr))
            {
                conn.Open();
                if (LabRegNo.Length == 9)
                    Districtcode = LabRegNo.Substring(1, 2);
                else
                    Districtcode = LabRegNo.Substring(2, 2);
                string q = "select TableName from BOC_TableDetails A inner join Gen_DistrictMst b on A.DistKey=B.DistrictKey where B.Code=@Code";
                SqlCommand scom = new SqlCommand(q, conn);
                scom.Parameters.Add(new SqlParameter("@Code", Districtcode));
                TableName = scom.ExecuteScalar().ToString();
            }
            return TableName;
        }

        /// <summary>
        /// Convert.ToString maps both a null result and DBNull to "", which is why callers test
        /// Length instead of checking for null.
        /// </summary>
        private string GetScalarValue(string query, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(ClsGeneral.ConStr))
            {
                SqlCommand scom = new SqlCommand(query, conn);
                scom.Parameters.AddRange(parameters);
                conn.Open();
                return Convert.ToString(scom.ExecuteScalar());
            }
        }

        /// <summary>
        /// Opens its own connection for each call and returns the count of affected rows.
        /// </summary>
        private int ExecuteNonQuery(string query, params SqlParameter[] parameters)
        {
            using (SqlConnection conn = new SqlConnection(ClsGeneral.ConStr))
            {
                SqlCommand scom = new SqlCommand(query, conn);
                scom.Parameters.AddRange(parameters);
                conn.Open();
                return scom.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A print-command row is always inserted. Line details are written only when CardPrinted
        /// is 1.
        /// </summary>
        public void UpdatePrintRequest(string StatusText, int CardPrinted)
        {
            try
            {
                WFC_SMC_DataProcessingDetails ObjSMCProc = new WFC_SMC_DataProcessingDetails();
                ObjSMCProc.CardPrintDates = DateTime.Now.ToString();
                ObjSMCProc.CardPrinted = CardPrinted;
                ObjSMCProc.LabRegNo = LabRegNO;
                ObjSMCProc.StatusText = StatusText;
                try
                {
                    // Uses the first address returned for the host name, or "" if the lookup
                    // fails.
                    ObjSMCProc.SystemIP = Dns.GetHostByName(Dns.GetHostName()).AddressList[0].ToString();
                }
                catch (Exception)
                {
                    ObjSMCProc.SystemIP = "";
                }
                ObjSMCProc.SystemName = Dns.GetHostName();
                ObjSMCProc.UserName = ClsGeneral.UserName;
                ObjSMCProc.WFC_Code = ClsGeneral.WFC_Code;
                ObjSMCProc.CardPrintType = CardPrintType;

                BOC_DataUpdate objDataUpdate = new BOC_DataUpdate();
                // The inner try below runs after this insert, so a failure while writing line
                // details leaves the print-command row in place.
                objDataUpdate.InsertPrintCommandDetails(ObjSMCProc);

                if (CardPrinted == 1)
                {
                    // Insert PrintingDetail 
                    try
                    {
                        WFC_PrintedLine objPrintedLine = new WFC_PrintedLine();
                        objPrintedLine.LabRegNo = LabRegNO;
                        // The heading number is recorded only when the page header has not already
                        // been printed.
                        if (ClsGeneral.PageHeaderAlreadyPrinted == 0)
                            objPrintedLine.Heading = ClsGeneral.HeadingNo;
                        objPrintedLine.Lines = ClsGeneral.LineNo;
                        objPrintedLine.ReportNo = ClsGeneral.ReportNo;
                        objPrintedLine.ReportNoDescription = ClsGeneral.ReportNoDescription;
                        if (SchemeKey.Length > 0)
                        {
                            objPrintedLine.SchemeKey = Convert.ToInt32(SchemeKey);
                            // Updates the application stored by GetSchemeData and then clears
                            // ClsGeneral.SchemeAppKey, so that a later print cannot update it
                            // again.
                            ExecuteNonQuery("update BOC_SchemeAppMst set DeclationReceivePassbook=0 where LabRegNO=@LabRegNo and SchemeAppKey=@SchemeAppKey",
                                new SqlParameter("@LabRegNo", ClsGeneral.LabRegNo ?? (object)DBNull.Value),
                                new SqlParameter("@SchemeAppKey", (object)ClsGeneral.SchemeAppKey ?? DBNull.Value));
                            ClsGeneral.SchemeAppKey = null;
                        }
                        else
                        {
                            objPrintedLine.SchemeKey = 0;
                        }
                        objPrintedLine.UserName = ClsGeneral.UserName;
                        objDataUpdate.UpdateLineNoDetail(objPrintedLine);

                        // Update  Register Card Printed Status
                        if (ClsGeneral.ReportNo == 1)
                            ClsGeneral.UpdateCardStatus(LabRegNO);
                    }
                    catch (Exception er)
                    {
                        MessageBox.Show(er.Message, "Error:, Pls Try again");
                    }
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Error:, Pls Try again");
            }
        }

        private void PrintCardForm_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void reportViewer2_Load(object sender, EventArgs e)
        {

        }
    }
}
