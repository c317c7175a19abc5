using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GALRIRO.Tests
{
    /// <summary>Drives the program the way a user does, and switches AppUsedIn the way the program reads it.</summary>
    static class TestHelpers
    {
        /// <summary>Writes AppUsedIn into the test assembly's config and has the program read it anew.</summary>
        public static void UseApp(string appUsedIn)
        {
            Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings["AppUsedIn"].Value = appUsedIn;
            config.Save();
            ConfigurationManager.RefreshSection("appSettings");
            // Mono's RefreshSection does nothing, so there the cached configuration is dropped and the file is read anew.
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            system?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(system, null);
        }

        /// <summary>A new empty working directory, where the Excel stand-in saves the workbooks it shows.</summary>
        public static string NewWorkDirectory()
        {
            string directory = Path.Combine(Path.GetTempPath(), "galriro-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            Environment.CurrentDirectory = directory;
            return directory;
        }

        /// <summary>Saves a workbook whose GALRIRO sheet has these rows from row 2 on, each with its cells from column 1 parted by '|'.</summary>
        public static string WriteWorkbook(string directory, params string[] rows)
        {
            string path = Path.Combine(directory, "delivery.xlsx");
            using (var book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.AddWorksheet("GALRIRO");
                for (int row = 0; row < rows.Length; row++)
                {
                    string[] cells = rows[row].Split('|');
                    for (int column = 0; column < cells.Length; column++)
                        if (cells[column].Length > 0) sheet.Cell(row + 2, column + 1).Value = cells[column];
                }
                book.SaveAs(path);
            }
            return path;
        }

        /// <summary>
        /// Shows a new main window and clicks one of its buttons. While the click runs, each modal
        /// dialog is answered as a user would: a file dialog gets the next of <paramref name="fileNames"/>
        /// typed into File name, a message box is closed with its OK button. Returns each message box
        /// as "caption: text".
        /// </summary>
        public static List<string> Click(string button, params string[] fileNames)
        {
            var messages = new List<string>();
            var files = new Queue<string>(fileNames);
            using (var form = new FormGALRIRO())
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (dialog == null) return;
                    List<ComboBox> fileNameBoxes = dialog.Controls.OfType<ComboBox>().Where(c => c.GetType() == typeof(ComboBox)).ToList();
                    if (fileNameBoxes.Count == 2 && files.Count == 0)
                    {
                        ((Button)dialog.CancelButton).PerformClick();
                        return;
                    }
                    if (fileNameBoxes.Count == 2)
                        fileNameBoxes[1].Text = files.Dequeue();
                    else
                        messages.Add(dialog.Text + ": " + dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog));
                    ((Button)dialog.AcceptButton).PerformClick();
                };
                form.Show();
                timer.Start();
                ((Button)typeof(FormGALRIRO).GetField(button, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick();
            }
            return messages;
        }
    }
}
