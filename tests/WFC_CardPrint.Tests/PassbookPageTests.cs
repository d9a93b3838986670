/*
 * Covers the passbook-style pages: renewal, family and training. Each test seeds rows into a fresh
 * database, runs the program with a page name and the worker's registration number, and picks rows
 * to print. It then reads the report viewer and answers the printed-card question. After a
 * confirmed print, the WFC_PrintedLine row for the page's report number holds the heading flag and
 * the running line total. Later prints on the same page add to that total and hide the header.
 */
using System.Linq;
using Xunit;

namespace WFC_CardPrint.Tests
{
    public class PassbookPageTests
    {
        /// <summary>
        /// Returns one column as strings in row order, so a whole column can be compared to an
        /// expected array in one assertion.
        /// </summary>
        static string[] Column(System.Data.DataTable table, string name)
        {
            return table.Rows.Cast<System.Data.DataRow>().Select(r => r[name].ToString()).ToArray();
        }

        [Fact]
        public void RenewalPrintsTheCheckedRowsWithTheHeaderThenHidesItAfterAConfirmedPrint()
        {
            Jobs.NewDatabase();
            // Three renewals for the same worker, so picking rows by position shows which ones
            // reach the page.
            Jobs.Sql(@"insert into BOC_LabourRenewalDetail (LabRegNo,ReceiptNo,RenewalDate,NextDueDate,UserName) values
                ('UK05000001','R-101','2020-06-01 11:00:00','2021-06-01 00:00:00','clerk'),
                ('UK05000001','R-202','2021-06-03 09:00:00','2022-06-03 00:00:00','clerk'),
                ('UK05000001','R-303','2022-06-05 09:00:00','2023-06-05 00:00:00','clerk')");
            // Picking positions 1 and 2 leaves out R-101. Dates are cut to yyyy-MM-dd, and
            // UserName shows the logged-in operator1, not the stored clerk.
            Jobs.Run(Jobs.Args("Renewal", Jobs.Worker), Jobs.Print(1, 2), Jobs.Report(viewer =>
            {
                var rows = Jobs.Rows(viewer);
                Assert.Equal(new[] { "R-202", "R-303" }, Column(rows, "ReceiptNo"));
                Assert.Equal(new[] { "2021-06-03", "2022-06-05" }, Column(rows, "RenewalDate"));
                Assert.Equal(new[] { "2022-06-03", "2023-06-05" }, Column(rows, "NextDueDate"));
                Assert.Equal(new[] { "operator1", "operator1" }, Column(rows, "UserName"));
                Assert.Contains("HeaderView: 1", viewer.Text);
                // While the viewer is open the print is only queued, so CardPrinted is still 0.
                Assert.Equal("Send For Print|0|Renewal", Jobs.Scalar("select StatusText||'|'||CardPrinted||'|'||CardPrintType from WFC_SMC_DataProcessingDetails"));
            }), Jobs.Answer("Is Card Printed", "Yes"));
            // One heading plus two lines for report 3.
            Assert.Equal("1|2", Jobs.Scalar("select Heading||'|'||Lines from WFC_PrintedLine where ReportNo=3"));

            // This time every row is printed: all three rows reach the page, the header is hidden,
            // and the line total grows from 2 to 5.
            Jobs.Run(Jobs.Args("Renewal", Jobs.Worker), Jobs.Print(), Jobs.Report(viewer =>
            {
                Assert.Equal(3, Jobs.Rows(viewer).Rows.Count);
                Assert.Contains("HeaderView: 0", viewer.Text);
            }), Jobs.Answer("Is Card Printed", "Yes"));
            Assert.Equal("1|5", Jobs.Scalar("select Heading||'|'||Lines from WFC_PrintedLine where ReportNo=3"));
        }

        [Fact]
        public void FamilyDialogClosedWithoutPrintClosesTheFormWithNothingLogged()
        {
            Jobs.NewDatabase();
            Jobs.Sql("insert into BOC_LabourFamilyDetail (LabRegNo,MemberName,MemberRelation) values ('UK05000001','Geeta','Daughter')");
            // BeginInvoke makes the close run after the form has finished showing, as if the user
            // shut the dialog without printing.
            Jobs.Run(Jobs.Args("Family", Jobs.Worker), Jobs.On<PrintableData>(form => form.BeginInvoke((System.Action)form.Close)));
            // The shared static state stays unset, so a later test does not see a leftover
            // selection or print click.
            Assert.Null(ClsGeneral.setRenewalPrintableData);
            Assert.Equal(0, ClsGeneral.IsPrintClicked_PrintableData);
            Assert.Equal("0", Jobs.Scalar("select count(*) from WFC_SMC_DataProcessingDetails"));
        }

        [Fact]
        public void TrainingPagePrintsTheApplicationsWithTheirDate()
        {
            Jobs.NewDatabase();
            Jobs.Sql(@"insert into SkillDevelopmentAppMst (LabRegNo,ApplicationDate,BeneficiaryName,TrainingType) values
                ('UK05000001','2023-08-09 14:00:00','Ram Singh','Masonry')");
            Jobs.Run(Jobs.Args("Training", Jobs.Worker), Jobs.Print(), Jobs.Report(viewer =>
            {
                // This page shows the application date as dd/MM/yyyy, unlike the other pages'
                // yyyy-MM-dd.
                Assert.Equal("09/08/2023", Jobs.Rows(viewer).Rows[0]["ApplicationDate"]);
                Assert.Contains("Masonry", viewer.Text);
                Assert.Contains("HeaderView: 1", viewer.Text);
            }), Jobs.Answer("Is Card Printed", "Yes"));
            // Report 6 records one heading and one line.
            Assert.Equal("1|1", Jobs.Scalar("select Heading||'|'||Lines from WFC_PrintedLine where ReportNo=6"));
        }
    }
}
