/*
 * Holds process-wide static state for a card-printing Windows Forms client, such as the logged-in
 * user, print and header flags, report positions and the current registration number, and provides
 * SQL Server helpers. ConStr is decrypted once, from the "SmartApp" connection string, when the
 * class is first touched. Every data method opens and disposes its own connection from it.
 * GetTableName reads UserName, and getPassbookSerialNo reads LabRegNo and UserName, so callers
 * must set those properties first. UpdateCardStatus works in two steps: it looks up a district
 * table name, then updates that table.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Configuration;

using Cryptography;

using WebCam_Capture;
using SecuBSPMx;

using System.Drawing.Imaging;
using QRCoder;
using System.Drawing.Printing;

namespace WFC_CardPrint
{
    /// <summary>
    /// All members are static, so each value lives for the whole process and is shared by every
    /// form that reads or writes it; nothing here resets them.
    /// </summary>
    public class ClsGeneral
    {
        static int BioMetric_Result;
        public static int BioMetricResult
        {
            get { return BioMetric_Result; }
            set { BioMetric_Result = value; }
        }

        /// <summary>
        /// GetTableName and getPassbookSerialNo send this value to the database as the login or
        /// user name, so it has to be set before either is called.
        /// </summary>
        static string UsrName;
        public static string UserName
        {
            get { return UsrName; }
            set { UsrName = value; }
        }

        /// <summary>
        /// Runs in the static initializer. If the config entry is missing or decryption throws,
        /// type initialization fails, and every later use of ClsGeneral throws
        /// TypeInitializationException rather than the original error.
        /// </summary>
        public static string ConStr = Cryptography.RijndaelAlgorithm.Decrypt
            (ConfigurationManager.ConnectionStrings["SmartApp"].ConnectionString,
            Cryptography.CryptoSettings.PassPhrase, Cryptography.CryptoSettings.SaltValue,
            Cryptography.CryptoSettings.HashAlgorithm, Cryptography.CryptoSettings.PasswordIterations,
            Cryptography.CryptoSettings.InitVector, Cryptography.CryptoSettings.KeySize);

        static string WFC;
        public static string WFC_Code
        {
            get { return WFC; }
            set { WFC = value; }
        }

        static string Address;
        public static string WFC_Address
        {
            get { return Address; }
            set { Address = value; }
        }

        static int Is_Printed;
        public static int IsPrinted
        {
            get { return Is_Printed; }
            set { Is_Printed = value; }
        }

        static int Is_LogedIn;
        public static int IsLogedIn
        {
            get { return Is_LogedIn; }
            set { Is_LogedIn = value; }
        }

        static string PgHeader;
        public static string PageHeader
        {
            get { return PgHeader; }
            set { PgHeader = value; }
        }

        static string InnHeading;
        public static string InnerHeading
        {
            get { return InnHeading; }
            set { InnHeading = value; }
        }

        static int HeaderOpt;
        public static int HeaderOptionUse
        {
            get { return HeaderOpt; }
            set { HeaderOpt = value; }
        }

        /// <summary>
        /// Only the reference is stored, so whoever sets it and whoever reads it share the same
        /// DataSet instance.
        /// </summary>
        static DataSet dsSetRenewalPrintableData;
        public static DataSet setRenewalPrintableData
        {
            get { return dsSetRenewalPrintableData; }
            set { dsSetRenewalPrintableData = value; }
        }

        static int IsRegRenPrt;
        public static int IsRegRenPrint
        {
            get { return IsRegRenPrt; }
            set { IsRegRenPrt = value; }
        }

        static int IsSchemePrinted;
        public static int IsSchemePrint
        {
            get { return IsSchemePrinted; }
            set { IsSchemePrinted = value; }
        }

        static string Labregno;
        public static string LabRegNo
        {
            get { return Labregno; }
            set { Labregno = value; }
        }

        static int RepNo;
        public static int ReportNo
        {
            get { return RepNo; }
            set { RepNo = value; }
        }

        static string SchemeKeyNo;
        public static string SchemeKey
        {
            get { return SchemeKeyNo; }
            set { SchemeKeyNo = value; }
        }

        static string RepNoDesc;
        public static string ReportNoDescription
        {
            get { return RepNoDesc; }
            set { RepNoDesc = value; }
        }

        static int HdgNo;
        public static int HeadingNo
        {
            get { return HdgNo; }
            set { HdgNo = value; }
        }

        static int Lineno;
        public static int LineNo
        {
            get { return Lineno; }
            set { Lineno = value; }
        }

        static int TtlLineNo;
        public static int TotalLineNo
        {
            get { return TtlLineNo; }
            set { TtlLineNo = value; }
        }

        static int IsPrintClickPrint;
        public static int IsPrintClicked_PrintableData
        {
            get { return IsPrintClickPrint; }
            set { IsPrintClickPrint = value; }
        }

        static int IsPgheader;
        public static int PageHeaderAlreadyPrinted
        {
            get { return IsPgheader; }
            set { IsPgheader = value; }
        }

        static string Bio_VerifyStatus;
        public static string BioMetricVerifyStatus
        {
            get { return Bio_VerifyStatus; }
            set { Bio_VerifyStatus = value; }
        }

        static string SchAppKey;
        public static string SchemeAppKey
        {
            get { return SchAppKey; }
            set { SchAppKey = value; }
        }

        static string DynaTableName;
        public static string DynamicTableName
        {
            get { return DynaTableName; }
            set { DynaTableName = value; }
        }

        static string AdhaarNo;
        public static string AadhaarCardNo
        {
            get { return AdhaarNo; }
            set { AdhaarNo = value; }
        }

        static int Ver;
        public static int Version
        {
            get { return Ver; }
            set { Ver = value; }
        }


        static int Isverified;
        public static int IsVerified
        {
            get { return Isverified; }
            set { Isverified = value; }
        }


        #region Function for executing Select statement and return Scalar value.
        /// <summary>
        /// Runs the query text exactly as given, with no parameters. Convert.ToString turns both
        /// null (no rows) and DBNull (a NULL first column) into "", so callers cannot tell those
        /// two cases from an empty string value.
        /// </summary>
        public static string getScalarValue(string query)
        {
            string strvalue = "";

            using (SqlConnection con = new SqlConnection(ConStr))
            {
                con.Open();
                SqlCommand cmd = new SqlCommand(query, con);
                strvalue = Convert.ToString(cmd.ExecuteScalar());
                con.Close();
            }

            return strvalue;
        }
        #endregion

        #region Function for executing Select statement and return datatable.
        /// <summary>
        /// Tables[0] is the first result set. A statement that returns no result set leaves the
        /// DataSet with no tables, and this index then throws. The table stays usable after the
        /// connection is disposed because Fill loads it into memory.
        /// </summary>
        public static DataTable getDataTableValue(string query)
        {
            DataTable dt = new DataTable();
            using (SqlConnection con = new SqlConnection(ConStr))
            {
                con.Open();
                SqlDataAdapter objadopter = new SqlDataAdapter(query, con);
                DataSet objdataset = new DataSet();
                objadopter.Fill(objdataset);
                dt = objdataset.Tables[0];
            }
            return dt;
        }
        #endregion

        #region Function for executing Insert/Update statements
        /// <summary>
        /// Returns the rows-affected count from ExecuteNonQuery. This is -1 for statements that
        /// report no row count, for example DDL or a batch run under SET NOCOUNT ON.
        /// </summary>
        public static int ExeNonQuery(string query)
        {
            int counter = 0;
            using (SqlConnection con = new SqlConnection(ConStr))
            {
                con.Open();
                SqlCommand cmd = new SqlCommand(query, con);
                counter = cmd.ExecuteNonQuery();
                con.Close();
            }

            return counter;
        }
        #endregion

        #region Function for Update CardStatus
        public static int UpdateCardStatus(string LabRegNo)
        {
            //Get Table Name to Update Card Status after Card Print
            string strTable = @"select tablename from Boc_TableDetails a,gen_districtmst d
                                where a.distkey=d.districtkey and d.code=SUBSTRING(@LabRegNo,3,2)";

            string _table = "";
            using (SqlConnection con = new SqlConnection(ConStr))
            {
                con.Open();
                SqlCommand cmd = new SqlCommand(strTable, con);
                // A null number is sent as DBNull. SUBSTRING then yields NULL, no district
                // matches, and _table stays "".
                cmd.Parameters.AddWithValue("@LabRegNo", (object)LabRegNo ?? DBNull.Value);
                _table = Convert.ToString(cmd.ExecuteScalar());
                con.Close();
            }

            // The table name is concatenated because SQL parameters cannot stand for identifiers,
            // while LabRegNo stays a parameter. The lookup must return a name: with "" the
            // statement has no table and the server rejects it with a SqlException. The status is
            // written as a Unicode (N'') literal.
            string strQuery = @"update " + _table + " set CardStatus=N'निर्गत' where LabRegNo=@LabRegNo";

            int counter = 0;
            using (SqlConnection con = new SqlConnection(ConStr))
            {
                con.Open();
                SqlCommand cmd = new SqlCommand(strQuery, con);
                cmd.Parameters.AddWithValue("@LabRegNo", (object)LabRegNo ?? DBNull.Value);
                counter = cmd.ExecuteNonQuery();
                con.Close();
            }

            return counter;
        }
        #endregion

        #region Function for Get Table for particular customer
        /// <summary>
        /// Follows the chain user → unit → district → table, using the login id, and returns the
        /// first TableName. A null UserName becomes DBNull, which matches nothing and yields "".
        /// </summary>
        public static string GetTableName()
        {
            string strTable = @"select A.TableName from BOC_TableDetails A
            inner join Gen_UnitMst B on A.DistKey=B.DistrictKey
            inner join Um_Usermst C on B.UnitKey=C.UnitKey and C.LoginId=@LoginId";

            string _table = "";
            using (SqlConnection con = new SqlConnection(ConStr))
            {
                con.Open();
                SqlCommand cmd = new SqlCommand(strTable, con);
                cmd.Parameters.AddWithValue("@LoginId", (object)UserName ?? DBNull.Value);
                _table = Convert.ToString(cmd.ExecuteScalar());
                con.Close();
            }
            return _table;
        }
        #endregion

        #region Function for converting date
        /// <summary>
        /// Reorders slash-separated parts a/b/c into c-b-a, so "dd/MM/yyyy" text becomes
        /// "yyyy-MM-dd". Only the middle part is parsed and compared with 12; the day and year are
        /// copied through as text.
        /// </summary>
        public static string GetDateYYYYMMDD(string DateDDMMYYYY)
        {
            string strVal = DateDDMMYYYY;
            try
            {
                // Null input, fewer than three parts, or a non-numeric middle part all throw here.
                // The catch turns every such case into the same error text, so callers must check
                // the result's "Error:" prefix because no exception leaves this method.
                if (System.Convert.ToInt16(strVal.Split('/')[1]) > 12)
                    strVal = "Error: Month Not Valid!";
                else
                    strVal = (strVal.Split('/')[2] + "-" + strVal.Split('/')[1] + "-" + strVal.Split('/')[0]);
            }
            catch (Exception)
            {
                strVal = "Error: Month Not Valid!";
            }
            return strVal;
        }
        #endregion

        #region Function for Get Voter and Passbook Serial Number
        public static DataTable getPassbookSerialNo(string DistKey,string QueryType,string DivKey)
        {
            DataTable dt = new DataTable();
            using (SqlConnection con = new SqlConnection(ConStr))
            {
                con.Open();
                SqlDataAdapter objadopter = new SqlDataAdapter("DMP_PassbookSerialNo", con);
                objadopter.SelectCommand.CommandType = CommandType.StoredProcedure;
                objadopter.SelectCommand.Parameters.AddWithValue("@Querytype", QueryType);
                // Reads the static LabRegNo property, not a parameter of this method.
                objadopter.SelectCommand.Parameters.AddWithValue("@LabRegNo", LabRegNo);

                // The comparison ignores case, so "i" also counts. Only for this query type are
                // DistKey, DivKey and the static UserName added; for other types the DistKey and
                // DivKey arguments are ignored. A null QueryType throws NullReferenceException
                // here, before any query runs.
                if (QueryType.ToUpper().Equals("I"))
                {
                    objadopter.SelectCommand.Parameters.AddWithValue("@DistKey", DistKey);
                    objadopter.SelectCommand.Parameters.AddWithValue("@DivKey", DivKey);
                    objadopter.SelectCommand.Parameters.AddWithValue("@UserName", UserName);
                }

                DataSet objdataset = new DataSet();
                objadopter.Fill(objdataset);
                dt = objdataset.Tables[0];
            }
            return dt;
        }
        #endregion
    }
}
