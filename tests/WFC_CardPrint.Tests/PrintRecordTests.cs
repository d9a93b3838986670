/*
 * Follows what gets recorded after a print. Answering No keeps the form open and Cancel closes it
 * without logging anything. It also covers the contact-number update, resetting printed lines, and
 * the per-scheme line totals that BOC_DataUpdate.UpdateLineNoDetail keeps. The print tests depend
 * on Jobs.Run taking its scripted answers in the order the program asks for them.
 */
using WFC_CardPrint.Entity;
using Xunit;

namespace WFC_CardPrint.Tests
{
    public class PrintRecordTests
    {
        /// <summary>
        /// Two family members give two printable rows.
        /// </summary>
        static void NewFamily()
        {
            Jobs.NewDatabase();
            Jobs.Sql("insert into BOC_LabourFamilyDetail (LabRegNo,MemberName,MemberRelation) values ('UK05000001','Geeta','Daughter'),('UK05000001','Mohan','Son')");
        }

        [Fact]
        public void NoKeepsTheFormOpenAndCancelClosesItWithNothingLogged()
        {
            NewFamily();
            // After No the report opens again, which is why a second Report step comes before the
            // Cancel answer.
            Jobs.Run(Jobs.Args("Family", Jobs.Worker), Jobs.Print(), Jobs.Report(viewer => { }),
                Jobs.Answer("Is Card Printed", "No"), Jobs.Report(viewer => { }), Jobs.Answer("Is Card Printed", "Cancel"));
            // Neither answer marks a card as printed or stores line totals.
            Assert.Equal("0", Jobs.Scalar("select count(*) from WFC_SMC_DataProcessingDetails where CardPrinted=1"));
            Assert.Equal("0", Jobs.Scalar("select count(*) from WFC_PrintedLine"));
        }

        [Fact]
        public void ContactUpdateChangesTheNumbersOrSaysNoRegistrationMatched()
        {
            Jobs.NewDatabase();
            // The extra arguments are the registration number, the new mobile number and the new
            // Aadhaar number.
            Jobs.Run(new[] { "operator1", "secret", "Contact", Jobs.Worker, "9000000001", "999988887777" }, Jobs.Answer("numbers updated", "OK"));
            Assert.Equal("9000000001|999988887777", Jobs.Scalar("select MobileNo||'|'||AadhaarCardNo from BOC_LabourRegMst_Grl"));
            // An unknown registration number gets a message saying nothing matched, and nothing is
            // updated.
            Jobs.Run(new[] { "operator1", "secret", "Contact", "UK05999999", "9000000002", "111122223333" }, Jobs.Answer("No registration matched", "OK"));
        }

        [Fact]
        public void ResetStartsThePrintedLinesAgainWithTheHeader()
        {
            NewFamily();
            // Printing position 0 leaves one line recorded, so the reset that follows has
            // something to clear.
            Jobs.Run(Jobs.Args("Family", Jobs.Worker), Jobs.Print(0), Jobs.Report(viewer => { }), Jobs.Answer("Is Card Printed", "Yes"));
            Jobs.Run(new[] { "operator1", "secret", "Reset", "Family", Jobs.Worker }, Jobs.Answer("Printed lines reset", "OK"));
            Assert.Equal("0", Jobs.Scalar("select count(*) from WFC_PrintedLine"));

            Jobs.Run(Jobs.Args("Family", Jobs.Worker), Jobs.Print(), Jobs.Report(viewer => Assert.Contains("HeaderView: 1", viewer.Text)),
                Jobs.Answer("Is Card Printed", "Yes"));
            // With no record left, the next full print shows the header again and stores heading 1
            // with 2 lines.
            Assert.Equal("1|2", Jobs.Scalar("select Heading||'|'||Lines from WFC_PrintedLine"));
            // Printing one more row hides the header and raises the total from 2 to 3.
            Jobs.Run(Jobs.Args("Family", Jobs.Worker), Jobs.Print(1), Jobs.Report(viewer => Assert.Contains("HeaderView: 0", viewer.Text)),
                Jobs.Answer("Is Card Printed", "Yes"));
            Assert.Equal("1|3", Jobs.Scalar("select Heading||'|'||Lines from WFC_PrintedLine"));
        }

        [Fact]
        public void LineTotalsAreInsertedThenAddedToAndKeptApartPerSchemeOnTheSchemePage()
        {
            Jobs.NewDatabase();
            BOC_DataUpdate objDataUpdate = new BOC_DataUpdate();
            // ClsGeneral's report number and scheme key are set to match each record before it is
            // saved.
            ClsGeneral.ReportNo = 4;
            ClsGeneral.SchemeKey = "9";
            objDataUpdate.UpdateLineNoDetail(new WFC_PrintedLine { LabRegNo = Jobs.Worker, ReportNo = 4, SchemeKey = 9, Heading = 1, Lines = 2 });
            // With no heading given, scheme 9 keeps heading 1 and its lines go from 2 to 5.
            objDataUpdate.UpdateLineNoDetail(new WFC_PrintedLine { LabRegNo = Jobs.Worker, ReportNo = 4, SchemeKey = 9, Lines = 3 });
            ClsGeneral.SchemeKey = "10";
            // A new scheme key gets its own row, so scheme 10's single line is not added to scheme
            // 9.
            objDataUpdate.UpdateLineNoDetail(new WFC_PrintedLine { LabRegNo = Jobs.Worker, ReportNo = 4, SchemeKey = 10, Heading = 1, Lines = 1 });
            Assert.Equal("9:1|5,10:1|1", Jobs.Scalar("select group_concat(SchemeKey||':'||Heading||'|'||Lines) from WFC_PrintedLine"));
        }
    }
}
