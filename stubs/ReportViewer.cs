// Plain stand-in for the report viewer control (Microsoft.Reporting.WinForms), which no package
// registry serves: it renders nothing. It reads the .rdlc at ReportPath, refuses a parameter that
// the report does not declare, as the real control does, and RefreshReport shows, as text, each
// report DataSet's rows and the parameter values, or an error text for a DataSet that got no data.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    public enum ProcessingMode
    {
        Local
    }

    public class ReportDataSource
    {
        public string Name { get; set; }
        public object Value { get; set; }
    }

    public class ReportParameter
    {
        public string Name { get; set; }
        public string Value { get; set; }

        public ReportParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    public class LocalReport
    {
        public string ReportPath { get; set; }
        public bool EnableExternalImages { get; set; }
        public bool EnableHyperlinks { get; set; }
        public List<ReportDataSource> DataSources { get; private set; }
        internal Dictionary<string, string> ParameterValues = new Dictionary<string, string>();

        public LocalReport()
        {
            DataSources = new List<ReportDataSource>();
        }

        internal IEnumerable<XElement> Elements(string name)
        {
            return XElement.Load(ReportPath).Descendants().Where(e => e.Name.LocalName == name);
        }

        public void SetParameters(ReportParameter parameter)
        {
            if (!Elements("ReportParameter").Any(p => (string)p.Attribute("Name") == parameter.Name))
                throw new ArgumentException("An attempt was made to set a report parameter '" + parameter.Name + "' that is not defined in this report.");
            ParameterValues[parameter.Name] = parameter.Value;
        }
    }

    public class ReportViewer : UserControl
    {
        private TextBox txtReport = new TextBox();

        public ProcessingMode ProcessingMode { get; set; }
        public LocalReport LocalReport { get; private set; }

        public ReportViewer()
        {
            LocalReport = new LocalReport();
            txtReport.Multiline = true;
            txtReport.ReadOnly = true;
            txtReport.ScrollBars = ScrollBars.Both;
            txtReport.Font = new Font(FontFamily.GenericMonospace, 9F);
            txtReport.Dock = DockStyle.Fill;
            Controls.Add(txtReport);
        }

        /// <summary>
        /// Keeps the size the form gives it, as the real control does, whatever the text's length.
        /// </summary>
        public override Size GetPreferredSize(Size proposedSize)
        {
            return Size;
        }

        /// <summary>
        /// The report as text: its parameters, then each DataSet's fields and rows.
        /// </summary>
        public void RefreshReport()
        {
            StringBuilder report = new StringBuilder();
            foreach (KeyValuePair<string, string> parameter in LocalReport.ParameterValues)
                report.AppendLine(parameter.Key + ": " + parameter.Value);
            foreach (XElement dataSet in LocalReport.Elements("DataSet"))
            {
                string name = (string)dataSet.Attribute("Name");
                ReportDataSource source = LocalReport.DataSources.FirstOrDefault(d => d.Name == name);
                DataTable table = source == null ? null : source.Value as DataTable;
                if (table == null)
                {
                    report.AppendLine("A data source instance has not been supplied for the data source '" + name + "'.");
                    continue;
                }
                string[] fields = dataSet.Descendants().Where(e => e.Name.LocalName == "Field").Select(f => (string)f.Attribute("Name")).ToArray();
                report.AppendLine(name + ": " + string.Join(" | ", fields));
                foreach (DataRow row in table.Rows)
                    report.AppendLine(string.Join(" | ", fields.Select(f => table.Columns.Contains(f) ? Convert.ToString(row[f]) : "")));
            }
            txtReport.Text = report.ToString();
            txtReport.Select(0, 0);
            Text = txtReport.Text;
        }
    }
}
