/*
 * Checks the argument count for the command, logs the operator in through clsUserMst, fills the
 * shared ClsGeneral fields that later forms read, then runs one command: a contact update, a reset
 * of printed lines, or the card form for a report. A report number is its position in Reports plus
 * one, so Reports and DataSetNames must keep the same order and length.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using WFC_CardPrint.Entity;

namespace WFC_CardPrint
{
    static class Program
    {
        // The print commands, in the order of their report numbers (2 is not a command).
        static readonly string[] Reports = { "Registration", null, "Renewal", "Scheme", "Family", "Training" };
        /// <summary>
        /// Read at the same index as Reports; the chosen name goes to PrintCardForm along with that
        /// report's .rdlc path.
        /// </summary>
        static readonly string[] DataSetNames = { "DataSetReg", null, "RenewalDataSet", "SchemeDataSet", "FamilyDataSet", "TrainingDataSet" };

        const string Usage = "Usage: WFC_CardPrint.exe LOGIN PASSWORD COMMAND ARGS...\n" +
            "  Registration|Renewal|Family|Training LABREGNO\n" +
            "  Scheme LABREGNO SCHEMEKEY\n" +
            "  Contact LABREGNO MOBILE AADHAAR\n" +
            "  Reset REPORT LABREGNO [SCHEMEKEY]";

        /// <summary>
        /// WFC_CardPrint.exe LOGIN PASSWORD COMMAND ARGS...: logs the operator in, then prints a
        /// card or passbook page, updates contact numbers or resets printed lines.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            string Command = args.Length > 2 ? args[2] : "";
            // Contact, Reset and unknown commands all give -1 here; the check below lets only
            // Contact and Reset through.
            int ReportIndex = Array.IndexOf(Reports, Command);
            // Counts include login and password: LOGIN PASSWORD Scheme LABREGNO SCHEMEKEY is five;
            // Contact takes MOBILE and AADHAAR after LABREGNO, making six.
            int ArgsNeeded = Command == "Contact" ? 6 : Command == "Scheme" || Command == "Reset" ? 5 : 4;
            if (args.Length < ArgsNeeded || (ReportIndex < 0 && Command != "Contact" && Command != "Reset"))
            {
                MessageBox.Show(Usage, "WFC Card Print", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            clsUserMst objUser = new clsUserMst();
            DataTable dtUser = objUser.UserLoginValidate(args[0], args[1]);
            // No matching user row means the login failed, and nothing else runs.
            if (dtUser.Rows.Count == 0)
            {
                MessageBox.Show("Invalid Login ID or Password!", "Login", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ClsGeneral.UserName = Convert.ToString(dtUser.Rows[0]["LoginID"]);
            ClsGeneral.WFC_Code = Convert.ToString(dtUser.Rows[0]["WFC_Code"]);
            ClsGeneral.WFC_Address = Convert.ToString(dtUser.Rows[0]["WFC_Address"]);
            ClsGeneral.IsLogedIn = 1;
            ClsGeneral.DynamicTableName = ClsGeneral.GetTableName();

            BOC_DataUpdate objDataUpdate = new BOC_DataUpdate();
            if (Command == "Contact")
            {
                // Arguments go as MOBILE, AADHAAR, then LABREGNO; a result of zero is reported as
                // no registration matched.
                int Updated = objDataUpdate.UpdateAadharMobile(args[4], args[5], args[3]);
                MessageBox.Show(Updated > 0 ? "Mobile and Aadhaar numbers updated." : "No registration matched " + args[3] + ": nothing updated.",
                    "Contact Update", MessageBoxButtons.OK, Updated > 0 ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            }
            else if (Command == "Reset")
            {
                WFC_PrintedLine objPrintedLine = new WFC_PrintedLine();
                // Reset names the report in args[3]: Renewal, at index 2, gives ReportNo 3, and a
                // name not in Reports gives 0.
                objPrintedLine.ReportNo = Array.IndexOf(Reports, args[3]) + 1;
                objPrintedLine.LabRegNo = args[4];
                // SCHEMEKEY is optional for Reset and defaults to 0; a non-numeric value makes
                // Convert.ToInt32 throw a FormatException.
                objPrintedLine.SchemeKey = args.Length > 5 ? Convert.ToInt32(args[5]) : 0;
                objDataUpdate.ResetLineDetail(objPrintedLine);
                MessageBox.Show("Printed lines reset.", "Reset", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                ClsGeneral.LabRegNo = args[3];
                ClsGeneral.ReportNo = ReportIndex + 1;
                // Only Scheme (index 3, ReportNo 4) carries a key; every other report uses "0".
                ClsGeneral.SchemeKey = ReportIndex == 3 ? args[4] : "0";
                ClsGeneral.PageHeader = "1";
                // For example, Training resolves to Reports/Training.rdlc in the program's folder.
                string ReportPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Reports", Reports[ReportIndex] + ".rdlc");
                PrintCardForm objPrintCard = ReportIndex == 3
                    ? new PrintCardForm(ReportPath, DataSetNames[ReportIndex], args[3], args[4])
                    : new PrintCardForm(ReportPath, DataSetNames[ReportIndex], args[3]);
                // Shown modally, so the program ends when the form closes, also when it closes
                // itself while one of its dialogs is still open.
                objPrintCard.ShowDialog();
            }
        }
    }
}
