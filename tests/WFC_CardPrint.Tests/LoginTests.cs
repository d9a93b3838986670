/*
 * Checks login against a fresh database. The right password returns the user's row with its centre
 * code and address, and a wrong one returns no rows. A wrong login at start-up ends the run
 * without logging any print.
 */
using System.Data;
using Xunit;

namespace WFC_CardPrint.Tests
{
    public class LoginTests
    {
        [Fact]
        public void RightPasswordGivesTheUsersRowAndWrongOneNone()
        {
            Jobs.NewDatabase();
            DataTable dtUser = new clsUserMst().UserLoginValidate("operator1", "secret");
            Assert.Equal("WFC-DDN-01", dtUser.Rows[0]["WFC_Code"]);
            Assert.Equal("Rajpur Road, Dehradun", dtUser.Rows[0]["WFC_Address"]);
            Assert.Empty(new clsUserMst().UserLoginValidate("operator1", "wrong").Rows);
        }

        [Fact]
        public void WrongPasswordEndsTheProgramWithNoForm()
        {
            Jobs.NewDatabase();
            // The argument list begins with the login ID and password. The run answers the
            // invalid-login message with OK, and the count of zero shows that no processing row
            // was written.
            Jobs.Run(new[] { "operator1", "wrong", "Registration", Jobs.Worker }, Jobs.Answer("Invalid Login ID or Password!", "OK"));
            Assert.Equal("0", Jobs.Scalar("select count(*) from WFC_SMC_DataProcessingDetails"));
        }
    }
}
