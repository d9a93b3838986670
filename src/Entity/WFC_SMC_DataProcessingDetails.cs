/*
 * Holds the values of one print-command log row as plain settable properties: registration number,
 * status text, print dates, operator, system IP and name, WFC_Code, CardPrinted count and print
 * type.
 */
namespace WFC_CardPrint.Entity
{
    /// <summary>
    /// One row of the print command log (table WFC_SMC_DataProcessingDetails).
    /// </summary>
    public class WFC_SMC_DataProcessingDetails
    {
        public string LabRegNo { get; set; }
        public string StatusText { get; set; }
        public string CardPrintDates { get; set; }
        public string UserName { get; set; }
        public string SystemIP { get; set; }
        public string SystemName { get; set; }
        public string WFC_Code { get; set; }
        public int CardPrinted { get; set; }
        public string CardPrintType { get; set; }
    }
}
