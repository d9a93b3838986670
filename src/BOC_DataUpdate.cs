/*
 * Logs card print events and keeps running per-registration totals of printed headings and lines
 * in WFC_PrintedLine, reading the connection string, report number, scheme key and table name from
 * the shared ClsGeneral settings. For a line update, GetLineWhereClause builds a report/scheme
 * filter, GetExistingLineInfo reads the stored counts with it, and UpdateLineNoDetail either adds
 * the new counts to them or inserts a first row built by GetInsertQuery. ResetLineDetail deletes
 * those rows so counting restarts. Each method opens and disposes its own connection, so calls
 * share no database state beyond the tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using WFC_CardPrint.Entity;

namespace WFC_CardPrint
{
    class BOC_DataUpdate
    {
        /// <summary>
        /// Adds one new row per call with no check for an earlier entry, so logging the same print
        /// twice stores two rows.
        /// </summary>
        public void InsertPrintCommandDetails(WFC_SMC_DataProcessingDetails wfc)
        {
            try
            {
                // The using block disposes the connection even when the insert throws, before the
                // exception is rethrown.
                using (SqlConnection sqlcon = new SqlConnection(ClsGeneral.ConStr))
                {
                    sqlcon.Open();
                    SqlCommand sqlcmd = new SqlCommand();
                    sqlcmd.CommandType = System.Data.CommandType.Text;
                    sqlcmd.Connection = sqlcon;
                    sqlcmd.CommandText = "Insert into WFC_SMC_DataProcessingDetails (LabRegNo,StatusText,CardPrintDates,UserName,SystemIP,SystemName,WFC_Code,CardPrinted,CardPrintType) values (@LabRegNo,@StatusText,@CardPrintDates,@UserName,@SystemIP,@SystemName,@WFC_Code,@CardPrinted,@CardPrintType)";
                    sqlcmd.Parameters.Add("@LabRegNo", System.Data.SqlDbType.VarChar).Value = wfc.LabRegNo;
                    sqlcmd.Parameters.Add("@StatusText", System.Data.SqlDbType.VarChar).Value = wfc.StatusText;
                    sqlcmd.Parameters.Add("@CardPrintDates", System.Data.SqlDbType.VarChar).Value = wfc.CardPrintDates;
                    sqlcmd.Parameters.Add("@SystemIP", System.Data.SqlDbType.VarChar).Value = wfc.SystemIP;
                    sqlcmd.Parameters.Add("@SystemName", System.Data.SqlDbType.NVarChar).Value = wfc.SystemName;
                    sqlcmd.Parameters.Add("@WFC_Code", System.Data.SqlDbType.VarChar).Value = wfc.WFC_Code;
                    // CardPrinted is sent as a Bit, so the table column holds a true/false flag.
                    sqlcmd.Parameters.Add("@CardPrinted", System.Data.SqlDbType.Bit).Value = wfc.CardPrinted;
                    sqlcmd.Parameters.Add("@UserName", System.Data.SqlDbType.VarChar).Value = wfc.UserName;
                    sqlcmd.Parameters.Add("@CardPrintType", System.Data.SqlDbType.VarChar).Value = wfc.CardPrintType;
                    sqlcmd.ExecuteNonQuery();
                    sqlcon.Close();
                }
            }
            catch (Exception)
            {
                // The caller shows the error, so a print that was not logged is not taken as logged.
                throw;
            }
        }

        /// <summary>
        /// SchemeKey 0 filters by ReportNo only. A nonzero key adds ReportNo and SchemeKey only
        /// when ClsGeneral.ReportNo is 4; otherwise the clause stays empty.
        /// </summary>
        public string GetLineWhereClause(int ReportNo, int SchemeKey)
        {
            string WhereClause = "";
            // The branch tests the shared ClsGeneral.ReportNo, not the ReportNo argument. Example:
            // ReportNo 3 with SchemeKey 0 gives " and ReportNo=3 "; SchemeKey 7 while
            // ClsGeneral.ReportNo is 2 gives "", so rows then match on LabRegNo alone.
            if (SchemeKey == 0)
                WhereClause = " and ReportNo=" + ReportNo + " ";
            else
            {
                if (ClsGeneral.ReportNo == 4)
                    WhereClause = " and ReportNo=" + ReportNo + " and SchemeKey=" + SchemeKey + " ";
            }
            return WhereClause;
        }

        public void UpdateLineNoDetail(WFC_PrintedLine PrintLine)
        {
            string WhereClause = GetLineWhereClause(PrintLine.ReportNo, PrintLine.SchemeKey);
            string SelQry = "";
            int Lines, Heading;

            Lines = 0;
            Heading = 0;
            // Only the first returned row is read below, so if several rows match, the others are
            // neither summed nor updated.
            DataTable dtLineData = GetExistingLineInfo(PrintLine.LabRegNo, WhereClause);
            if (dtLineData != null)
            {
                if (dtLineData.Rows.Count > 0)
                {
                    // A stored row whose Lines is 0 is not updated; control goes to the insert
                    // branch, which adds a new row.
                    if (Convert.ToInt32(dtLineData.Rows[0]["Lines"]) > 0)
                    {
                        Lines = Convert.ToInt32(dtLineData.Rows[0]["Lines"]);
                        // A NULL Heading converts to an empty string here and is counted as 0.
                        Heading = (Convert.ToString(dtLineData.Rows[0]["Heading"]).Length > 0) ? Convert.ToInt32(dtLineData.Rows[0]["Heading"]) : 0;
                        Lines = Lines + PrintLine.Lines;
                        Heading = Heading + PrintLine.Heading;
                        // The summed counts are written into the text as integers, while LabRegNo
                        // goes through a parameter.
                        SelQry = " update WFC_PrintedLine set Heading=" + Heading + ",Lines=" + Lines + " where LabRegNo=@LabRegNo " + WhereClause;
                        // The same scheme filter as GetExistingLineInfo's select, so other schemes'
                        // rows keep their counts.
                        if (ClsGeneral.SchemeKey != "0" && ClsGeneral.ReportNo != 6 && ClsGeneral.ReportNo != 5)
                            SelQry += " and SchemeKey=@SchemeKey";
                    }
                    else
                    {
                        // No usable stored count, so the PrintLine's own Heading and Lines become
                        // the starting totals in a new row.
                        SelQry = GetInsertQuery(PrintLine);
                    }
                }
                else
                {
                    SelQry = GetInsertQuery(PrintLine);
                }

            }
            else
            {
                SelQry = GetInsertQuery(PrintLine);
            }

            // Both parameters are added whichever query was chosen; the insert text from
            // GetInsertQuery writes its values in directly and uses neither.
            using (SqlConnection sqlcon = new SqlConnection(ClsGeneral.ConStr))
            {
                sqlcon.Open();
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.CommandType = System.Data.CommandType.Text;
                sqlcmd.Connection = sqlcon;
                sqlcmd.CommandText = SelQry;
                // A null registration number is sent as an empty string, so the command always has
                // a value to bind.
                sqlcmd.Parameters.AddWithValue("@LabRegNo", PrintLine.LabRegNo ?? "");
                sqlcmd.Parameters.AddWithValue("@SchemeKey", ClsGeneral.SchemeKey ?? "");
                sqlcmd.ExecuteNonQuery();
            }

        }

        /// <summary>
        /// The table comes from ClsGeneral.DynamicTableName, which must be set before the call.
        /// Returns the number of rows changed, 0 when no row has the given LabRegNo; null inputs
        /// are stored as empty strings, not NULL.
        /// </summary>
        public int UpdateAadharMobile(string MobileNumber, string AadharNumber, string RegistrationNo)
        {
            string sqlQry = "";
            sqlQry = " update " + ClsGeneral.DynamicTableName + " set MobileNo=@MobileNo,AadhaarCardNo=@AadhaarCardNo  where LabRegNo=@LabRegNo";

            using (SqlConnection sqlcon = new SqlConnection(ClsGeneral.ConStr))
            {
                sqlcon.Open();
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.CommandType = System.Data.CommandType.Text;
                sqlcmd.Connection = sqlcon;
                sqlcmd.CommandText = sqlQry;
                sqlcmd.Parameters.AddWithValue("@MobileNo", MobileNumber ?? "");
                sqlcmd.Parameters.AddWithValue("@AadhaarCardNo", AadharNumber ?? "");
                sqlcmd.Parameters.AddWithValue("@LabRegNo", RegistrationNo ?? "");
                return sqlcmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Text fields are quoted through SqlText, and numbers are written as they are. Example:
        /// LabRegNo AB'1 becomes 'AB''1' in the values list.
        /// </summary>
        public string GetInsertQuery(WFC_PrintedLine PrintLine)
        {
            string InsertQry = "";
            InsertQry = " Insert into WFC_PrintedLine (LabRegNo,ReportNo,SchemeKey,ReportNoDescription,Heading,Lines,UserName) ";
            InsertQry = InsertQry + " values ('" + SqlText(PrintLine.LabRegNo) + "'," + PrintLine.ReportNo + "," + PrintLine.SchemeKey + ",'" + SqlText(PrintLine.ReportNoDescription) + "', ";
            InsertQry = InsertQry + " " + PrintLine.Heading + "," + PrintLine.Lines + ",'" + SqlText(PrintLine.UserName) + "')";
            return InsertQry;
        }

        private static string SqlText(string value)
        {
            // Doubling each single quote keeps the value inside its SQL string literal; null gives
            // an empty literal.
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// The scheme filter is added only when ClsGeneral.SchemeKey is not "0" and the report is
        /// neither 5 nor 6. The result is the first table filled, which has no rows when nothing
        /// matches.
        /// </summary>
        public DataTable GetExistingLineInfo(string LabRegNo, string whereClause)
        {
            DataTable dt = new DataTable();
            using (SqlConnection sqlCon = new SqlConnection(ClsGeneral.ConStr))
            {
                sqlCon.Open();
                string SelQry = "";
                if (ClsGeneral.SchemeKey != "0")
                {
                    if (ClsGeneral.ReportNo == 6 || ClsGeneral.ReportNo == 5)
                        SelQry = "select Heading, Lines from WFC_PrintedLine where LabRegNo=@LabRegNo " + whereClause + " ";
                    else
                        SelQry = "select Heading, Lines from WFC_PrintedLine where LabRegNo=@LabRegNo " + whereClause + " and SchemeKey=@SchemeKey";
                }
                else
                {
                    SelQry = "select Heading, Lines from WFC_PrintedLine where LabRegNo=@LabRegNo " + whereClause + " ";
                }
                SqlDataAdapter sqlDa = new SqlDataAdapter(SelQry, sqlCon);
                sqlDa.SelectCommand.Parameters.AddWithValue("@LabRegNo", LabRegNo ?? "");
                sqlDa.SelectCommand.Parameters.AddWithValue("@SchemeKey", ClsGeneral.SchemeKey ?? "");
                DataSet ds = new DataSet();
                sqlDa.Fill(ds);
                // Fill still creates the table when the select returns no rows, so the caller gets
                // an empty table and checks Rows.Count.
                dt = ds.Tables[0];
            }

            return dt;
        }

        /// <summary>
        /// Deletes every matching row, whatever its counts.
        /// </summary>
        public void ResetLineDetail(WFC_PrintedLine PrintLine)
        {
            using (SqlConnection sqlcon = new SqlConnection(ClsGeneral.ConStr))
            {
                // The registration's printed lines for the report (and scheme) are removed, so
                // that the next print starts the count again with the page header.
                string DelQry = "delete from WFC_PrintedLine where LabRegNo=@LabRegNo and ReportNo=@ReportNo";
                // With SchemeKey 0, every row of that report for the registration is deleted
                // across all schemes; with SchemeKey 4, only that scheme's rows are deleted.
                if (PrintLine.SchemeKey > 0)
                    DelQry += " and SchemeKey=@SchemeKey";
                sqlcon.Open();
                SqlCommand sqlcmd = new SqlCommand();
                sqlcmd.CommandType = System.Data.CommandType.Text;
                sqlcmd.Connection = sqlcon;
                sqlcmd.CommandText = DelQry;
                sqlcmd.Parameters.AddWithValue("@LabRegNo", PrintLine.LabRegNo ?? "");
                sqlcmd.Parameters.AddWithValue("@ReportNo", PrintLine.ReportNo);
                sqlcmd.Parameters.AddWithValue("@SchemeKey", PrintLine.SchemeKey);
                sqlcmd.ExecuteNonQuery();
            }
        }
    }
}
