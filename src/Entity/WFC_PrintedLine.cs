namespace WFC_CardPrint.Entity
{
    /// <summary>
    /// Running printed heading and line counts of one registration, report and scheme (table
    /// WFC_PrintedLine).
    /// </summary>
    public class WFC_PrintedLine
    {
        public string LabRegNo { get; set; }
        public int ReportNo { get; set; }
        public int SchemeKey { get; set; }
        public string ReportNoDescription { get; set; }
        public int Heading { get; set; }
        public int Lines { get; set; }
        public string UserName { get; set; }
    }
}
