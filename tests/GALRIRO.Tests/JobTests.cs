/*
 * Runs each job of the main window as a user would. A test picks the app with TestHelpers.UseApp,
 * usually gets a new work directory, and clicks a named button through TestHelpers.Click with the
 * file paths the job asks for. It then checks what Click returns, whose last item is the job's
 * closing message. Results are opened with ClosedXML or read as transfer-file lines and compared
 * cell by cell or line by line. New workbooks are looked for as Book1.xlsx, the name the Excel
 * Application gives an unsaved workbook when it is made visible.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;

namespace GALRIRO.Tests
{
    /// <summary>One test a job, each through the main window's button as a user clicks it.</summary>
    public class JobTests
    {
        [Fact]
        public void StartShowsHeaderAppAndVersion()
        {
            // Choosing BORIS puts its name in the second header label, so lbHeaderApp follows the
            // app chosen here.
            TestHelpers.UseApp("BORIS");
            using (var form = new FormGALRIRO())
            {
                Assert.Equal(new[] { "GALRIRO Leveranser", "till BORIS", "GALRIRO Version 1.0.0.0" },
                    new[] { "lbHeader", "lbHeaderApp", "tbVersion" }.Select(name => form.Controls[name].Text));
                Assert.NotNull(form.BackgroundImage);
                Assert.NotNull(form.Icon);
            }
        }

        /// <summary>
        /// BRA hides columns 14, 15 and 20 (Affärssekretess, Företagsinternt, Förrådsbet.) and adds
        /// a Leveransbesked sheet. BORIS hides only column 6, Ritn.typ. Sheet1, the sheet a new
        /// workbook starts with, stays last.
        /// </summary>
        [Theory]
        [InlineData("BRA", new[] { 14, 15, 20 }, "GALRIRO,Leveransbesked,Sheet1")]
        [InlineData("BORIS", new[] { 6 }, "GALRIRO,Sheet1")]
        public void NewTemplate(string app, int[] hiddenColumns, string sheets)
        {
            TestHelpers.UseApp(app);
            string directory = TestHelpers.NewWorkDirectory();
            // Click returns nothing for this job. The workbook is found only because making the
            // Excel application visible saves it as the first free BookN.xlsx.
            Assert.Empty(TestHelpers.Click("btnNewExcel"));
            using (var book = new XLWorkbook(Path.Combine(directory, "Book1.xlsx")))
            {
                IXLWorksheet sheet = book.Worksheet("GALRIRO");
                Assert.Equal(sheets, string.Join(",", book.Worksheets.Select(s => s.Name)));
                Assert.True(sheet.TabActive);
                // The 22 header cells are joined with commas. Column 22 has no header in the
                // template, so the list ends in a comma; that column later gets the Feltext
                // heading when a check fails.
                Assert.Equal("Urval,Inaktivering,Återlämna,FB-kod,Ritningsnummer,Ritn.typ,Bladnr,Dok.typkod,Version,Bladbenämning,Formatkod,Ver.datum," +
                    "Försvarssekretess,Affärssekretess,Företagsinternt,Tillhörighet (FBet),Bildfilnamn,Överliggande ritningar,Ersätter: FB-kod+Ritningsnummer,Förrådsbet.,Egen kommentar,",
                    string.Join(",", Enumerable.Range(1, 22).Select(c => sheet.Cell(1, c).GetString())));
                Assert.Equal(hiddenColumns, Enumerable.Range(1, 22).Where(c => sheet.Column(c).IsHidden));
                Assert.StartsWith("Firmabokstavskod enligt FMV", sheet.Cell(1, 4).GetComment().Text);
                // Column 13, Försvarssekretess, has its header turned 90 degrees and column 21,
                // Egen kommentar, is bold. Below the header, cells of column 5, Ritningsnummer,
                // are already text-formatted with "@".
                Assert.Equal(90, sheet.Cell(1, 13).Style.Alignment.TextRotation);
                Assert.True(sheet.Cell(1, 21).Style.Font.Bold);
                Assert.Equal("@", sheet.Cell(5, 5).Style.NumberFormat.Format);
                // SplitRow 1 keeps the single header row frozen when the sheet scrolls.
                Assert.Equal(1, sheet.SheetView.SplitRow);
            }
        }

        [Fact]
        public void ExcelFromTrans()
        {
            TestHelpers.UseApp("BRA");
            string directory = TestHelpers.NewWorkDirectory();
            string mrn = Path.Combine(directory, "delivery.mrn");
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "delivery.mrn"), mrn);
            File.AppendAllText(mrn, "\r\n");  // a trailing blank line
            // The blank line must not make a row: row 8, the first after the six records, is
            // checked to be empty.
            Assert.Empty(TestHelpers.Click("btnExcelFromTrans", mrn));
            // The job keeps the folder of the chosen transfer file in TransfilDirectory.
            Assert.Equal(directory, Properties.Settings.Default.TransfilDirectory);
            using (var book = new XLWorkbook(Path.Combine(directory, "Book1.xlsx")))
            {
                IXLWorksheet sheet = book.Worksheet("GALRIRO");
                // Rows 2 to 8, each as its 22 cells joined by '|'. Rows 2 to 5 are sheet versions,
                // with Ver.datum as yyMMdd and several Fbet or image names comma-joined in one
                // cell. Row 6 is a return (KL, 1 in column 3, Återlämna) and row 7 an inactivation
                // (IJ, 1 in column 2, Inaktivering).
                Assert.Equal(new[]
                {
                    "|||AB|100-200|1|00001|RIT|A|Plan 1|1|230115|1| | |F1234-567890,M2345-678901|plan1a.tif,plan 1 long name.pdf||CD,OLD-1|F9999888777||",
                    "|||AB|100-200|1|00001|RIT|B|Plan 1|1|230301| |1| |F1234-567890|plan1b.tif||CD,OLD-1|F9999888777||",
                    "|||AB|100-200|1|00002|RIT|A|Plan 2|2|230115| | |1|F1234-567890|plan2.tif|GH,900-1,EF,300-400|CD,OLD-1|F9999888777||",
                    "|||EF|300-400|2|00001|RIT|1|Sektion Öst|3|221201| | | |M2345-678901|sekt.pdf|||||",
                    "||1|KL|700-800||00003|RIT|D|||||||||||||",
                    "|1||IJ|500-600||00001|RIT|C|||||||||||||",
                    "|||||||||||||||||||||",
                }, Enumerable.Range(2, 7).Select(r => string.Join("|", Enumerable.Range(1, 22).Select(c => sheet.Cell(r, c).GetString()))));
            }
        }

        [Fact]
        public void TransFromExcel()
        {
            TestHelpers.UseApp("BRA");
            string directory = TestHelpers.NewWorkDirectory();
            // Cells are written lower-case and padded (" ab ", "rit", "a", Bladnr "1"), so the
            // expected lines below show the cleaning done on the way to the transfer file.
            string workbook = TestHelpers.WriteWorkbook(directory,
                "||| ab |100-200|1|1|rit|a|Plan 1|1|230115|x|||F1234-567890,M2345-678901|a.tif,b.tif|GH,900-1|CD,OLD-1|F9999-888777",
                "|1||IJ|500-600||1|RIT|C|||||||F1234-567890",
                "||1|KL|700-800||3|RIT|D");
            string mrn = Path.Combine(directory, "out.mrn");
            // Click gets the workbook to read and the path to save the transfer file at. The last
            // returned text is the success message.
            Assert.Equal("Klart!: Transfilen är klar och sparad.", TestHelpers.Click("btnTransFromExcel", workbook, mrn).Last());
            Assert.Equal(new[]
            {
                "RAB   100-200                    00001F99998887771                                CD   OLD-1",
                "B00001                                RIT  Plan 1",
                "AA     2301151 1100",
                "TF1234567890",
                "TM2345678901",
                "F                                                               a.tif",
                "F                                                               b.tif",
                "OAB   100-200                    GH   900-1",
                "IIJ   500-600                    00001C     RIT  F1234567890",
                "LKL   700-800                    00003D     RIT  " + DateTime.Now.ToString("yyMMdd"),
            }, File.ReadAllLines(mrn, Encoding.GetEncoding(28591)).Select(line => line.TrimEnd()));
            // The folder of the workbook that was read is kept in ExcelDirectory.
            Assert.Equal(directory, Properties.Settings.Default.ExcelDirectory);
        }

        [Fact]
        public void QuitClosesTheWindow()
        {
            FormGALRIRO form = null;
            // Windows Forms needs an STA thread and Application.Run blocks until the form closes,
            // so the form runs on its own thread and clicks btnQuit once shown. A background
            // thread cannot keep the test process alive if it hangs, and Join gives up after 30
            // seconds.
            var thread = new Thread(() =>
            {
                form = new FormGALRIRO();
                form.Shown += (sender, e) => ((Button)form.Controls["btnQuit"]).PerformClick();
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Assert.True(thread.Join(30000));
            // Closing the main form of Application.Run disposes it, so IsDisposed shows the window
            // was closed.
            Assert.True(form.IsDisposed);
        }
    }

    /// <summary>The branches of "Skapa transfil från Excel": error texts, the Urval selection and a workbook without the sheet.</summary>
    public class TransFromExcelBranchTests
    {
        /// <summary>
        /// A row with no errors for BRA, with the optional columns after the image file left out.
        /// The tests below change its FB-kod or version, or put an Urval mark in front.
        /// </summary>
        const string Drawing = "|||AB|100-200|1|1|RIT|A|Plan 1|1|230115||||F1234-567890|a.tif";

        [Fact]
        public void ErrorsGoToFeltextAndTheWorkbookIsSaved()
        {
            TestHelpers.UseApp("BRA");
            string directory = TestHelpers.NewWorkDirectory();
            // Only the second row is wrong. Its version ABCDEFG has seven characters, one more
            // than allowed, so row 3 gets the version text in column 22 while row 2 stays empty.
            string workbook = TestHelpers.WriteWorkbook(directory, Drawing + "||||||old error", Drawing.Replace("|A|", "|ABCDEFG|"));
            // No transfer-file path is passed. The job ends with the error message, and reopening
            // the file below shows that the Feltext column was saved into it.
            Assert.Equal("Fel!: Excelfilen innehåller fel. Rätta dessa och läs in på nytt. Se feltext i Excelfilen.", TestHelpers.Click("btnTransFromExcel", workbook).Last());
            using (var book = new XLWorkbook(workbook))
            {
                IXLWorksheet sheet = book.Worksheet("GALRIRO");
                Assert.Equal(new[] { "Feltext", "", "Version ska anges som det är skrivet i ritningsdokumentet, upp till sex tecken." },
                    Enumerable.Range(1, 3).Select(r => sheet.Cell(r, 22).GetString()));
                Assert.True(sheet.Cell(1, 22).Style.Font.Bold);
            }
        }

        [Fact]
        public void OnlyMarkedRowsAreTakenWhenAnyIsMarked()
        {
            TestHelpers.UseApp("BRA");
            string directory = TestHelpers.NewWorkDirectory();
            // Row 1 is marked with x, row 2 is unmarked with a version that fails the length
            // check, and row 3 is marked with 1. Once any row is marked, only marked rows are
            // taken, so the faulty row 2 stops nothing and the file holds AB and EF.
            string workbook = TestHelpers.WriteWorkbook(directory, "x" + Drawing, Drawing.Replace("|AB|", "|CD|").Replace("|A|", "|ABCDEFG|"), "1" + Drawing.Replace("|AB|", "|EF|"));
            string mrn = Path.Combine(directory, "out.mrn");
            Assert.Equal("Klart!: Transfilen är klar och sparad.", TestHelpers.Click("btnTransFromExcel", workbook, mrn).Last());
            // Characters 1 to 5 of an R line are the FB-kod field.
            Assert.Equal(new[] { "AB", "EF" }, File.ReadAllLines(mrn).Where(line => line[0] == 'R').Select(line => line.Substring(1, 5).Trim()));
        }

        [Fact]
        public void WorkbookWithoutTheSheet()
        {
            // No app is chosen here. The workbook has only a sheet called Other, with AB where a
            // GALRIRO sheet keeps its first FB-kod (row 2, column 4).
            string directory = TestHelpers.NewWorkDirectory();
            string workbook = Path.Combine(directory, "other.xlsx");
            using (var book = new XLWorkbook())
            {
                book.AddWorksheet("Other").Cell(2, 4).Value = "AB";
                book.SaveAs(workbook);
            }
            Assert.Equal("Fel!: Excelfilen har ingen flik som heter GALRIRO. Kontrollera att rätt fil har valts ut.", TestHelpers.Click("btnTransFromExcel", workbook).Last());
        }
    }
}
