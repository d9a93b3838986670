using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Reporting.WinForms;
using Mono.Data.Sqlite;
using WFC_CardPrint;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WFC_CardPrint.Tests
{
    /// <summary>
    /// Runs the program as its command line does, on a fresh database made from WFC.sql, and answers
    /// each dialog in turn from a timer.
    /// </summary>
    static class Jobs
    {
        public const string Worker = "UK05000001";
        public const string Partner = "UK07000009";

        public static void NewDatabase()
        {
            string path = Path.GetFullPath("test-" + Guid.NewGuid().ToString("N") + ".db");
            ClsGeneral.ConStr = "Data Source=" + path;
            ClsGeneral.TotalLineNo = 0;
            ClsGeneral.PageHeaderAlreadyPrinted = 0;
            ClsGeneral.LineNo = 0;
            ClsGeneral.HeadingNo = 0;
            File.Delete("BioMetricScan.txt");
            Sql(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Database", "WFC.sql")));
            Sql(@"insert into Um_Usermst values ('operator1','secret',5,'WFC-DDN-01','Rajpur Road, Dehradun');
                insert into BOC_LabourRegMst_Grl (LabRegNo,LabourNameEng,FatherName,DOB,DateOfReg,AadhaarCardNo,MobileNo,TempBlock,TempDistKey,HusbandWifeRegNo)
                values ('UK05000001','Ram Singh','Hari Singh','1985-04-12 00:00:00','2019-06-01 10:30:00','123412341234','9876543210','Raipur',5,'UK07000009');
                insert into BOC_LabourRegMst_Kmu (LabRegNo,LabourNameEng,DOB,DateOfReg,TempBlock,TempDistKey)
                values ('UK07000009','Sita Devi','1988-01-02 00:00:00','2020-02-03 00:00:00','Haldwani',7);");
        }

        /// <summary>Runs sql, with values given in order to its ? parameters.</summary>
        public static void Sql(string sql, params object[] values)
        {
            using (SqliteConnection con = new SqliteConnection(ClsGeneral.ConStr))
            {
                con.Open();
                SqliteCommand cmd = new SqliteCommand(sql, con);
                foreach (object value in values)
                    cmd.Parameters.Add(new SqliteParameter { Value = value });
                cmd.ExecuteNonQuery();
            }
        }

        public static string Scalar(string sql)
        {
            using (SqliteConnection con = new SqliteConnection(ClsGeneral.ConStr))
            {
                con.Open();
                return Convert.ToString(new SqliteCommand(sql, con).ExecuteScalar());
            }
        }

        /// <summary>
        /// Starts WFC_CardPrint.exe with args; each step handles the first open form it accepts
        /// (returns true for), in order. Fails when a step is left over, or when the forms are still
        /// open at the deadline (they are closed then, so the run ends).
        /// </summary>
        public static void Run(string[] args, params Func<Form, bool>[] steps)
        {
            Queue<Func<Form, bool>> pending = new Queue<Func<Form, bool>>(steps);
            DateTime deadline = DateTime.Now.AddSeconds(30);
            bool timedOut = false;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                if (DateTime.Now > deadline)
                {
                    timedOut = true;
                    foreach (Form form in Application.OpenForms.Cast<Form>().Reverse().ToList())
                        form.Close();
                    return;
                }
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (pending.Count > 0 && top != null && top.Visible && pending.Peek()(top))
                    pending.Dequeue();
            };
            timer.Start();
            try
            {
                typeof(PrintCardForm).Assembly.EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                timer.Stop();
            }
            Assert.True(pending.Count == 0, pending.Count + " step(s) not reached");
            Assert.False(timedOut, "forms still open at the deadline");
        }

        public static void Click(Control parent, string text)
        {
            // Posted, so that a dialog the click opens doesn't hold up the timer's tick.
            Button button = Controls(parent).OfType<Button>().First(b => b.Text == text);
            button.BeginInvoke((Action)button.PerformClick);
        }

        public static IEnumerable<Control> Controls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                yield return control;
                foreach (Control child in Controls(control))
                    yield return child;
            }
        }

        /// <summary>A message box whose text holds message: clicks button.</summary>
        public static Func<Form, bool> Answer(string message, string button)
        {
            return form =>
            {
                // Mono's message box draws its text, kept in a field of its own.
                bool shows = form.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Any(f => f.FieldType == typeof(string) && Convert.ToString(f.GetValue(form)).Contains(message));
                if (!shows)
                    return false;
                Click(form, button);
                return true;
            };
        }

        /// <summary>A form of type T: acts on it.</summary>
        public static Func<Form, bool> On<T>(Action<T> act) where T : Form
        {
            return form =>
            {
                if (!(form is T))
                    return false;
                act((T)form);
                return true;
            };
        }

        /// <summary>The printable-data dialog: ticks the rows given (none: all rows print) and prints.</summary>
        public static Func<Form, bool> Print(params int[] rows)
        {
            return On<PrintableData>(form =>
            {
                DataGridView grid = Controls(form).OfType<DataGridView>().First();
                foreach (int row in rows)
                    grid.Rows[row].Cells["Print"].Value = true;
                Click(form, "Print");
            });
        }

        /// <summary>The shown report: hands over the viewer, then presses EXIT.</summary>
        public static Func<Form, bool> Report(Action<ReportViewer> read)
        {
            return form =>
            {
                ReportViewer viewer = Controls(form).OfType<ReportViewer>().FirstOrDefault();
                if (!(form is PrintCardForm) || string.IsNullOrEmpty(viewer.Text))
                    return false;
                read(viewer);
                Click(form, "EXIT");
                return true;
            };
        }

        public static System.Data.DataTable Rows(ReportViewer viewer)
        {
            return (System.Data.DataTable)viewer.LocalReport.DataSources[0].Value;
        }

        public static string[] Args(string report, string labRegNo, params string[] more)
        {
            return new[] { "operator1", "secret", report, labRegNo }.Concat(more).ToArray();
        }
    }
}
