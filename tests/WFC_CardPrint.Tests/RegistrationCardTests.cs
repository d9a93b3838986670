/*
 * Covers the registration card. The page shows the worker's details, a QR code image, the centre's
 * code and address, the partner office, and a serial number. Answering Yes logs the print, records
 * one printed line for report 1, and sets the card status. The QR image exists only while the
 * viewer is open. A second print reuses the first serial instead of creating another.
 */
using System.IO;
using Xunit;

namespace WFC_CardPrint.Tests
{
    public class RegistrationCardTests
    {
        [Fact]
        public void CardShowsTheWorkerSerialAndPartnerOfficeAndYesRecordsThePrint()
        {
            Jobs.NewDatabase();
            string firstSerial = null;
            Jobs.Run(Jobs.Args("Registration", Jobs.Worker), Jobs.Report(viewer =>
            {
                var row = Jobs.Rows(viewer).Rows[0];
                Assert.Equal("Ram Singh", row["LabourNameEng"]);
                Assert.Equal("1985-04-12", row["DOB"]);
                Assert.Equal("2019-06-01", row["DateOfReg"]);
                Assert.Contains("WFC_Code: WFC-DDN-01, Rajpur Road, Dehradun", viewer.Text);
                // The QR image is written as D:\QRCode1.png and passed to the report as a file
                // URI.
                Assert.Contains("QrCodePath: file:///D:/QRCode1.png", viewer.Text);
                Assert.Contains("HWLabRegNo: " + Jobs.Partner, viewer.Text);
                Assert.Contains("HWMDist: Haldwani, Nainital", viewer.Text);
                Assert.True(File.Exists(@"D:\QRCode1.png"));
                // The serial is read from AppFormNo so it can be compared with the page and with
                // the reprint.
                firstSerial = Jobs.Scalar("select AppFormNo from BOC_LabourRegMst_Grl");
                Assert.Contains("SerialNo: " + firstSerial, viewer.Text);
            }), Jobs.Answer("Is Card Printed", "Yes"));

            Assert.True(firstSerial.Length > 10);
            // Once the viewer is done, the QR file is gone.
            Assert.False(File.Exists(@"D:\QRCode1.png"));
            Assert.Equal("Card Printed|1|Registration|operator1|WFC-DDN-01",
                Jobs.Scalar("select StatusText||'|'||CardPrinted||'|'||CardPrintType||'|'||UserName||'|'||WFC_Code from WFC_SMC_DataProcessingDetails"));
            Assert.Equal("1", Jobs.Scalar("select count(*) from WFC_PrintedLine where LabRegNo='UK05000001' and ReportNo=1"));
            // The registration row's CardStatus is set when the print is confirmed.
            Assert.Equal("निर्गत", Jobs.Scalar("select CardStatus from BOC_LabourRegMst_Grl"));

            // A second print of the card shows the same serial.
            Jobs.Run(Jobs.Args("Registration", Jobs.Worker),
                Jobs.Report(viewer => Assert.Contains("SerialNo: " + firstSerial, viewer.Text)), Jobs.Answer("Is Card Printed", "Cancel"));
            // Still one serial row after the reprint, so the serial is looked up, not issued
            // again.
            Assert.Equal("1", Jobs.Scalar("select count(*) from BOC_PassbookSerialNo"));
        }

        [Fact]
        public void NumberWhoseDistrictHasNoTableShowsTheErrorAndCloses()
        {
            Jobs.NewDatabase();
            // District code 99 has no table of its own. The error is shown with OK and the program
            // closes without logging.
            Jobs.Run(Jobs.Args("Registration", "UK99000001"), Jobs.Answer("Error: ", "OK"));
            Assert.Equal("0", Jobs.Scalar("select count(*) from WFC_SMC_DataProcessingDetails"));
        }
    }
}
