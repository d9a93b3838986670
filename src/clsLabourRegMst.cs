using System;
using System.Data;
using System.Data.SqlClient;

namespace WFC_CardPrint
{
    /// <summary>
    /// Reads a registered worker's details for the card and the passbook pages.
    /// </summary>
    class clsLabourRegMst
    {
        /// <summary>
        /// The worker's registration row for the card. LabType ("G" or "K") narrows the search to
        /// that division's registrations.
        /// </summary>
        public DataSet getRegistrationDetail(string LabRegNo, string LabType)
        {
            string Query = @"select A.LabRegNo,A.LabourNameEng,A.FatherName,A.Gender,A.DOB,A.DateOfReg,A.AadhaarCardNo,A.MobileNo,
                A.TempAddress,A.TempBlock,B.DistrictName from vw_AllLabourRegData A
                inner join Gen_DistrictMst B on A.TempDistKey=B.DistrictKey
                where A.LabRegNo=@LabRegNo and A.LabType=@LabType";
            DataSet ds = new DataSet();
            using (SqlConnection sqlcon = new SqlConnection(ClsGeneral.ConStr))
            {
                SqlDataAdapter sda = new SqlDataAdapter(Query, sqlcon);
                sda.SelectCommand.Parameters.AddWithValue("@LabRegNo", LabRegNo ?? "");
                sda.SelectCommand.Parameters.AddWithValue("@LabType", LabType ?? "");
                sda.Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// The worker's renewals, oldest first.
        /// </summary>
        public DataSet getRenewalDetail(string LabRegNo)
        {
            string Query = @"select ROW_NUMBER() over (order by RenewalDate)SrNo,LabRegNo,ReceiptNo,RenewalDate,NextDueDate,Amount,UserName
                from BOC_LabourRenewalDetail where LabRegNo=@LabRegNo";
            DataSet ds = new DataSet();
            using (SqlConnection sqlcon = new SqlConnection(ClsGeneral.ConStr))
            {
                SqlDataAdapter sda = new SqlDataAdapter(Query, sqlcon);
                sda.SelectCommand.Parameters.AddWithValue("@LabRegNo", LabRegNo ?? "");
                sda.Fill(ds);
            }
            return ds;
        }
    }
}
