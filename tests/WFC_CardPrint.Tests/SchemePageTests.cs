/*
 * Covers the scheme page, which needs a fingerprint check first. NewApplication seeds an approved
 * application and its detail row, and Scan stores the worker's template and writes the scanned one
 * to a file. PrintVerified scripts the whole accepted path in the order the program asks: confirm
 * verification, scan, accept the match, capture the photo, print, read the viewer, confirm. Each
 * scheme key fills the MBC, MBS and other columns from different application fields. The tests
 * check those columns, the given-scheme flags, the photo file and the line totals kept per scheme.
 */
using System;
using System.IO;
using System.Linq;
using Microsoft.Reporting.WinForms;
using WFC_CardPrint.EntryForms;
using Xunit;

namespace WFC_CardPrint.Tests
{
    public class SchemePageTests
    {
        /// <summary>An approved application for the scheme, key 40 + schemeKey, with values for the columns given.</summary>
        static void NewApplication(int schemeKey, string columns, params object[] values)
        {
            // One placeholder is added per extra value after the three fixed ones. For example,
            // scheme 9 with four values binds 49, 9, "APP-9" and then the four values.
            Jobs.Sql("insert into BOC_SchemeAppMst (SchemeAppKey,SchemeKey,LabRegNo,AppNo,AppDate,StatusText,DeclationReceivePassbook" + columns +
                ") values (?,?,'UK05000001',?,'2024-03-01 10:00:00','Approved',1" + string.Concat(Enumerable.Repeat(",?", values.Length)) + ")",
                new object[] { 40 + schemeKey, schemeKey, "APP-" + schemeKey }.Concat(values).ToArray());
            // Every application also gets a detail row with a DLC date.
            Jobs.Sql("insert into BOC_SchemeAppDetail (SchemeAppKey,DateByDLC) values (?,'2024-03-20 00:00:00')", 40 + schemeKey);
        }

        static void Scan(string template)
        {
            // The stored template is FINGER-RAM. The scan matches only when the text written to
            // BioMetricScan.txt is the same.
            Jobs.Sql("insert into BOC_LabourBioMetric values ('UK05000001','FINGER-RAM')");
            File.WriteAllText("BioMetricScan.txt", template);
        }

        /// <summary>The scheme print with a matching finger: verify, photo, printable data, page.</summary>
        static void PrintVerified(string schemeKey, Action<ReportViewer> read)
        {
            Scan("FINGER-RAM");
            Jobs.Run(Jobs.Args("Scheme", Jobs.Worker, schemeKey),
                Jobs.Answer("Verify Labour Bio-Metric First", "Yes"),
                Jobs.On<frmBioMetric>(form => Jobs.Click(form, "Scan Finger")),
                Jobs.Answer("Bio-Metric Data Matched", "OK"),
                Jobs.On<CaptureLabPhoto>(form => Jobs.Click(form, "Capture")),
                Jobs.Print(),
                Jobs.Report(read),
                Jobs.Answer("Is Card Printed", "Yes"));
        }

        [Fact]
        public void MatchedFingerGivesTheSchemeTakesThePhotoAndPrintsThePage()
        {
            Jobs.NewDatabase();
            // The photo is saved as the application key, 40 + 9 = 49, so deleting it first shows
            // that the capture created it.
            File.Delete(@"D:\49.jpg");
            NewApplication(9, ",NamiDautherStudent,MarriageDate,MarriageRegNo,MarriageRegDate", "Geeta", "2024-02-10 00:00:00", "MR-77", "2024-02-15 00:00:00");
            PrintVerified("9", viewer =>
            {
                var row = Jobs.Rows(viewer).Rows[0];
                Assert.Equal("Marriage Assistance", row["SchemeName"]);
                Assert.Equal("2024-02-10", row["MBC"]);
                // MBS joins the registration number and its date.
                Assert.Equal("MR-77 2024-02-15", row["MBS"]);
                Assert.Contains("HeaderView: 1", viewer.Text);
                // The scheme is marked as given and biometrically checked before the print is
                // confirmed.
                Assert.Equal("1|1", Jobs.Scalar("select SchemeGiven||'|'||BiometricStatus from BOC_SchemeAppMst"));
                Assert.StartsWith(DateTime.Now.ToString("yyyy-MM-dd"), Jobs.Scalar("select SchGivDate from BOC_SchemeAppMst"));
                Assert.True(File.Exists(@"D:\49.jpg"));
            });
            // After the print, the passbook declaration flag is cleared to 0.
            Assert.Equal("1", Jobs.Scalar("select count(*) from BOC_SchemeAppMst where DeclationReceivePassbook=0"));
            // The line record keeps scheme key 9 under report 4.
            Assert.Equal("9|1", Jobs.Scalar("select SchemeKey||'|'||Lines from WFC_PrintedLine where ReportNo=4"));
            // The print type names the scheme by key, here "Scheme 9".
            Assert.Equal("Card Printed", Jobs.Scalar("select StatusText from WFC_SMC_DataProcessingDetails where CardPrintType='Scheme 9' and CardPrinted=1"));
        }

        [Fact]
        public void UnmatchedFingerShowsTheMessageAndClosesWithNothingGiven()
        {
            Jobs.NewDatabase();
            // An application with no extra columns is enough to reach the scan.
            NewApplication(9, "");
            Scan("FINGER-SOMEONE-ELSE");
            Jobs.Run(Jobs.Args("Scheme", Jobs.Worker, "9"),
                Jobs.Answer("Verify Labour Bio-Metric First", "Yes"),
                Jobs.On<frmBioMetric>(form => Jobs.Click(form, "Scan Finger")),
                Jobs.Answer("Bio-Metric Data NOT Matched", "OK"),
                Jobs.On<PrintableData>(form => form.BeginInvoke((Action)form.Close)));
            // The failed match leaves SchemeGiven at 0 and logs no print.
            Assert.Equal("1", Jobs.Scalar("select count(*) from BOC_SchemeAppMst where SchemeGiven=0"));
            Assert.Equal("0", Jobs.Scalar("select count(*) from WFC_SMC_DataProcessingDetails"));
        }

        [Fact]
        public void DeathAssistanceShowsOtherNomineeAsYesOrNo()
        {
            Jobs.NewDatabase();
            NewApplication(4, ",IsOtherNominee,BankName,IFSCCode", "True", "State Bank", "SBIN0001");
            // A second approved application, key 50, with IsOtherNominee 'False', gives a row that
            // shows No.
            Jobs.Sql("insert into BOC_SchemeAppMst (SchemeAppKey,SchemeKey,LabRegNo,StatusText,IsOtherNominee) values (50,4,'UK05000001','Approved','False')");
            Jobs.Sql("insert into BOC_SchemeAppDetail (SchemeAppKey) values (50)");
            PrintVerified("4", viewer =>
            {
                var rows = Jobs.Rows(viewer);
                Assert.Equal("Yes", rows.Rows[0]["IsOtherNominee"]);
                // The bank name and IFSC code are joined with " / ".
                Assert.Equal("State Bank / SBIN0001", rows.Rows[0]["BankName"]);
                Assert.Equal("No", rows.Rows[1]["IsOtherNominee"]);
            });
        }

        [Fact]
        public void MaternityAssistanceShowsTheBirthDateAlone()
        {
            Jobs.NewDatabase();
            // The birth time is dropped, leaving only the date in MBC.
            NewApplication(10, ",BirthDate,BirthRegNo,BirthRegDate", "2024-01-05 08:30:00", "BR-5", "2024-01-09 00:00:00");
            PrintVerified("10", viewer =>
            {
                Assert.Equal("2024-01-05", Jobs.Rows(viewer).Rows[0]["MBC"]);
                Assert.Equal("BR-5 2024-01-09", Jobs.Rows(viewer).Rows[0]["MBS"]);
            });
        }

        [Theory]
        [InlineData("7", "MBS", "2023-24")]
        [InlineData("1", "NextPayDate", "2024-04-20")]
        [InlineData("8", "SchemeName", "Tool Kit Assistance")]
        public void EveryKindOfSchemeRunsOnTheSchema(string schemeKey, string column, string expected)
        {
            Jobs.NewDatabase();
            // Class and FinYear are supplied for every key. Scheme 7 shows FinYear in MBS.
            NewApplication(int.Parse(schemeKey), ",Class,FinYear", "8", "2023-24");
            PrintVerified(schemeKey, viewer =>
            {
                var row = Jobs.Rows(viewer).Rows[0];
                Assert.Equal("2024-03-01", row["AppDate"]);
                // CompleteYear is checked as the current year minus 2019 for every key but 7.
                if (schemeKey != "7")
                    Assert.Equal((DateTime.Now.Year - 2019).ToString(), row["CompleteYear"].ToString());
                Assert.Equal(expected, row[column]);
            });
        }
    }
}
