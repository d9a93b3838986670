/*
 * Checks a login through the DMP_WFC_Users stored procedure with query type "L", passing the login
 * ID, the password and the running ClsGeneral.Version. It returns the procedure's first result
 * table for the caller to inspect.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace WFC_CardPrint
{
    class clsUserMst
    {
        public DataTable UserLoginValidate(string loginID, string Password)
        {
            using (SqlConnection conn = new SqlConnection(ClsGeneral.ConStr))
            {
                conn.Open();
                SqlDataAdapter sda = new SqlDataAdapter("DMP_WFC_Users", conn);
                sda.SelectCommand.CommandType = CommandType.StoredProcedure;
                sda.SelectCommand.Parameters.AddWithValue("@QueryType", "L");
                sda.SelectCommand.Parameters.AddWithValue("@LoginID", loginID);
                sda.SelectCommand.Parameters.AddWithValue("@Password", Password);
                sda.SelectCommand.Parameters.AddWithValue("@Version", ClsGeneral.Version);
                DataSet ds = new DataSet();
                sda.Fill(ds);
                // If the procedure returns no result set, this index throws instead of returning
                // an empty table.
                return ds.Tables[0];
            }
        }
    }
}
