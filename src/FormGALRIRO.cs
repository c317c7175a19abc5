using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Configuration;
using System.Reflection;
using GALRIRO.helpClasses;
using Excel = Microsoft.Office.Interop.Excel;

namespace GALRIRO
{
    public partial class FormGALRIRO : Form
    {
        /// <summary>
        /// Sets the header suffix from the AppUsedIn setting, so a value of BRA shows "till BRA".
        /// If the key is missing, the concatenation with null yields just "till ". The version text
        /// comes from the version of the running assembly.
        /// </summary>
        public FormGALRIRO()
        { 
            InitializeComponent();
            var appSetting = ConfigurationManager.AppSettings["AppUsedIn"];
            lbHeaderApp.Text = "till " + appSetting;
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            tbVersion.Text = String.Format("GALRIRO Version {0}", version);
        }

        /// <summary>
        /// Opens a new Excel instance that holds an empty template and makes it visible. The
        /// template has a GALRIRO sheet with a header row, cell comments, text formatting and a
        /// frozen top row, plus a Leveransbesked sheet when AppUsedIn is BRA. Nothing is saved, and
        /// Excel is left running for the user.
        /// </summary>
        private void BtnNewExcel_Click(object sender, EventArgs e)
        {
            // An Application created through COM starts hidden. It becomes visible only after both
            // sheets are set up, so the user never sees a half-built workbook.
            var xlApp = new Microsoft.Office.Interop.Excel.Application();
            var xlWorkBooks = xlApp.Workbooks;
            var xlWorkBook = xlWorkBooks.Add(Missing.Value);
            // Application.Worksheets refers to the active workbook, which is the one just added,
            // so the new sheet goes into that workbook.
            var xlSheets = xlApp.Worksheets;
            // Add with every argument missing inserts the sheet before the active one. The sheet
            // is renamed GALRIRO because CreateExcelLevBeskedBRA and the import look it up by that
            // exact name.
            Microsoft.Office.Interop.Excel.Worksheet xlSheet = xlSheets.Add(Missing.Value, Type.Missing, Type.Missing, Type.Missing);
            xlSheet.Name = "GALRIRO";

            try
            {
                // Add header line.
                CreateExcelWithHeader(xlSheet);

                // Create a new Worksheet, a 'dummy' to be edited and printed, containing the above Delivery Notification
                var appUsedIn = ConfigurationManager.AppSettings.Get("AppUsedIn");
                // Only the exact value BRA adds the Leveransbesked sheet. Any other value, or a
                // missing key, leaves the new workbook with GALRIRO plus the sheets it was created
                // with.
                if (appUsedIn == "BRA")
                {
                    CreateExcelLevBeskedBRA(xlSheets);
                }
                // GALRIRO is activated again because adding the Leveransbesked sheet can leave that
                // sheet active.
                xlSheet.Activate();

                //Make Excel Visible
                xlApp.Visible = true;
                // UserControl = true hands the instance over to the user, so Excel keeps running
                // after the references below are released instead of shutting down with the
                // automation.
                xlApp.UserControl = true;
            }
            catch (Exception theException)
            {
                // Errors inside CreateExcelWithHeader are shown there and never reach this
                // handler. Failures while adding or naming the Leveransbesked sheet, or in the
                // calls after it, are shown here.
                MessageBox.Show("Fel: " + theException.Message + " Rad: " + theException.Source, "Fel!");
            }
            finally
            {
                // Releases the COM wrappers from the sheet outward to the application. Quit is
                // never called. The visible window stays with the user, and an instance that was
                // never made visible keeps running until BtnQuit_Click ends windowless Excel
                // processes.
                if (xlApp != null && Marshal.IsComObject(xlApp))
                {
                    if (xlSheet != null) Marshal.ReleaseComObject(xlSheet);
                    if (xlSheets != null) Marshal.ReleaseComObject(xlSheets);
                    if (xlWorkBook != null) Marshal.ReleaseComObject(xlWorkBook);
                    if (xlWorkBooks != null) Marshal.ReleaseComObject(xlWorkBooks);
                    Marshal.ReleaseComObject(xlApp);
                }
            }
        }

        /// <summary>
        /// Ends every EXCEL process that has no main window title and has not exited, then exits
        /// the application. The title test matches any windowless Excel process on the machine,
        /// including the hidden instances started by these handlers, not only those.
        /// </summary>
        private void BtnQuit_Click(object sender, EventArgs e)
        {
            try
            {
              var proc_array = Process.GetProcessesByName("EXCEL");
              foreach (Process proc in proc_array)
              {
                // A visible Excel window, such as one handed to the user by the export buttons,
                // has a non-empty title and is left running.
                if (proc.MainWindowTitle.Length == 0 && proc.HasExited == false)
                {
                  proc.Kill();                  
                }
              }
              // Application.Exit runs only after the loop. If killing a process throws, the exit
              // is skipped and only the error message appears.
              Application.Exit();
            }
            catch (Exception theException)
            {
                MessageBox.Show("Fel: " + theException.Message + " Rad: " + theException.Source, "Fel!");
            }
        }

        private void BtnExcelFromTrans_Click(object sender, EventArgs e)
        {
            try
            {
                TransfilElements tf = new TransfilElements();
                // These hold the ids returned for the most recent R, B and A record. Each child
                // line is attached to the parent with that id, so the file must list every parent
                // before its children.
                int lastR_PostId = 0;
                int lastB_PostId = 0;
                int lastA_PostId = 0;
                using (var openFileDialog1 = new OpenFileDialog())
                {
                    // The folder last used for a transfer file. It is saved on each successful
                    // choice here and in the save dialog of BtnTransFromExcel_Click, so both
                    // dialogs share it.
                    string initDirectory = Properties.Settings.Default.TransfilDirectory;

                    openFileDialog1.InitialDirectory = initDirectory;
                    openFileDialog1.Filter = "GALRIRO transfiles (*.mrn)|*.mrn|All Files (*.*)|*.*";
                    openFileDialog1.RestoreDirectory = true;

                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        // The folder is saved before the file is read, so it is remembered even
                        // when reading fails.
                        Properties.Settings.Default.TransfilDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
                        Properties.Settings.Default.Save();

                        using (WaitCursor wait = new WaitCursor())
                        {
                            // OpenFileDialog.OpenFile opens the chosen file read-only. The
                            // StreamReader below disposes the stream when its using block ends.
                            var fileStream = openFileDialog1.OpenFile();
                            // Code page 28591 is ISO-8859-1, one byte per character. It is the
                            // same encoding BtnTransFromExcel_Click writes with, so characters
                            // such as å, ä and ö come back unchanged.
                            using (StreamReader sr = new StreamReader(fileStream, Encoding.GetEncoding(28591)))
                            {
                                while (!sr.EndOfStream)
                                {
                                    string post = sr.ReadLine();
                                    // Padding to at least 500 characters guarantees that post[0]
                                    // exists even for an empty line, which then reads as a space
                                    // and matches no case. It also hands the record constructors a
                                    // line of at least that length.
                                    post = post.PadRight(500);
                                    char postType = post[0];
                                    // In this first pass only R, B, A, F and T lines build the
                                    // tree. Every other type falls through the switch and is
                                    // handled in the second pass.
                                    switch (postType)
                                    {
                                        case 'A':
                                            {
                                                // An A line goes under the latest B of the latest R.
                                                // If no parent with the stored id exists, for
                                                // example an A before any R or B, or if more than
                                                // one matches, Single throws. The outer catch then
                                                // shows the error and the handler ends before Excel
                                                // is started.
                                                lastA_PostId = tf.Child_R_Posts.Single(r_p => r_p.Id == lastR_PostId).Child_B_Posts.Single(b_p => b_p.Id == lastB_PostId).addA_Post(post);
                                                break;
                                            }
                                        case 'B':
                                            {
                                                // addB_Post returns the id of the new B record, and
                                                // later A lines use it to find their parent.
                                                lastB_PostId = tf.Child_R_Posts.Single(r_p => r_p.Id == lastR_PostId).addB_Post(post);
                                                break;
                                            }
                                        case 'F':
                                            {
                                                // F and T lines both attach to the latest A, so they
                                                // must follow it in the file. This matches what
                                                // BtnTransFromExcel_Click writes: each A, then its T
                                                // lines, then its F lines.
                                                tf.Child_R_Posts.Single(r_p => r_p.Id == lastR_PostId).Child_B_Posts.Single(b_p => b_p.Id == lastB_PostId).Child_A_Posts.Single(a_p => a_p.Id == lastA_PostId).addF_Post(post);
                                                break;
                                            }
                                        case 'T':
                                            {
                                                tf.Child_R_Posts.Single(r_p => r_p.Id == lastR_PostId).Child_B_Posts.Single(b_p => b_p.Id == lastB_PostId).Child_A_Posts.Single(a_p => a_p.Id == lastA_PostId).addT_Post(post);
                                                break;
                                            }
                                        case 'R':
                                            {
                                                // An R line starts a new top-level group, and its
                                                // returned id becomes the parent for the B lines
                                                // that follow. lastB_PostId and lastA_PostId keep
                                                // their old values until a new B or A arrives.
                                                lastR_PostId = tf.addR_Post(post);
                                                break;
                                            }
                                    }
                                }

                                // Read postposter
                                fileStream.Position = 0;
                                // The second pass runs after every R record exists, so an O or U
                                // line can match R records that appear before or after it in the
                                // file.
                                while (!sr.EndOfStream)
                                {
                                    string post = sr.ReadLine();
                                    post = post.PadRight(500);
                                    char postType = post[0];
                                    switch (postType)
                                    {
                                        // Types handled in the first pass, and P, Q and S, are
                                        // skipped. Letters not listed at all are ignored by the
                                        // switch as well.
                                        case 'A':
                                        case 'B':
                                        case 'F':
                                        case 'P':
                                        case 'Q':
                                        case 'R':
                                        case 'S':
                                        case 'T':
                                            break;
                                        case 'O':
                                            // An O line names a selected drawing (Utvald FB-kod
                                            // and document number) and one drawing above it. It is
                                            // attached to each R with that selected pair, unless
                                            // the R already holds an O for the same upper drawing.
                                            // For example, two identical O lines for R AB/123 add
                                            // only one entry. When several R records match, they
                                            // share the same O_Post object.
                                            try
                                            {
                                                O_Post o_post = new O_Post(post, Constants.constO_post);
                                                foreach (R_Post r_post in tf.Child_R_Posts.Where(r_p => r_p.sFBkod == o_post.sUtvaldFBkod && r_p.sDokumentnummer == o_post.sUtvaldDokumentnummer))
                                                {
                                                    if (r_post.Child_O_Posts.Count(o_p => o_p.sOverliggandeFBkod == o_post.sOverliggandeFBkod && o_p.sOverliggandeDokumentnummer == o_post.sOverliggandeDokumentnummer) == 0)
                                                    { 
                                                        r_post.addO_Post(o_post);
                                                    }
                                                }
                                                break;
                                            }
                                            catch
                                            {
                                                // A line that fails to parse or match is skipped
                                                // silently, so one bad O line does not stop the
                                                // import.
                                                break;
                                            }
                                        case 'U':
                                            try
                                            {
                                                // U lines are read into the same O_Post type using
                                                // the U layout constant. They are then matched and
                                                // de-duplicated exactly like O lines, so an O and a
                                                // U line naming the same upper drawing for the same
                                                // R give one entry.
                                                O_Post o_post = new O_Post(post, Constants.constU_post);
                                                foreach (R_Post r_post in tf.Child_R_Posts.Where(r_p => r_p.sFBkod == o_post.sUtvaldFBkod && r_p.sDokumentnummer == o_post.sUtvaldDokumentnummer))
                                                {
                                                    if (r_post.Child_O_Posts.Count(o_p => o_p.sOverliggandeFBkod == o_post.sOverliggandeFBkod && o_p.sOverliggandeDokumentnummer == o_post.sOverliggandeDokumentnummer) == 0)
                                                    { 
                                                        r_post.addO_Post(o_post); 
                                                    }
                                                }
                                                break;
                                            }
                                            catch
                                            {
                                                break;
                                            }
                                        case 'I':
                                            tf.addI_Post(post);
                                            break;
                                        case 'L':
                                            tf.addL_Post(post);
                                            break;
                                    }
                                }
                            }
                        }
                        using (WaitCursor wait = new WaitCursor())
                        {
                            // Create a new workbook 
                            var xlApp = new Microsoft.Office.Interop.Excel.Application();

                            // The workbook is built the same way as in BtnNewExcel_Click. An
                            // exported file therefore gets the same header, comments, hidden
                            // columns and optional Leveransbesked sheet as a new template.
                            var xlWorkBooks = xlApp.Workbooks;

                            var xlWorkBook = xlWorkBooks.Add(Missing.Value);

                            var xlSheets = xlApp.Worksheets;

                            Microsoft.Office.Interop.Excel.Worksheet xlSheet = xlSheets.Add(Missing.Value, Type.Missing, Type.Missing, Type.Missing);
                            xlSheet.Name = "GALRIRO";

                            try
                            {
                                // Add header line.
                                CreateExcelWithHeader(xlSheet);

                                // Create a new Worksheet, a 'dummy' to be edited and printed, containing the above Delivery Notification
                                var appUsedIn = ConfigurationManager.AppSettings.Get("AppUsedIn");
                                if (appUsedIn == "BRA")
                                {
                                    CreateExcelLevBeskedBRA(xlSheets);
                                }

                                
                                // This ensures the user sees the GALRIRO sheet when Excel becomes
                                // visible. The rows below are written through xlSheet whichever
                                // sheet is active.
                                xlSheet.Activate();

                                int rNr = 0;
                                int bNr = 0;
                                int lNr = 0;
                                int iNr = 0;
                                int iPostNr = 0;

                                if (tf.Child_R_Posts.Count > 0)
                                {
                                    int aNr = 0;
                                    int fNr = 0;
                                    int oNr = 0;
                                    int tNr = 0;

                                    // One row is written per A record. An R without B records, or
                                    // a B without A records, still gets one row of its own.
                                    // Example: R with B1 (A1, A2) and B2 (A3) gives iNr 0, 1, 2 as
                                    // R+B1+A1, R+B1+A2 and R+B2+A3, with the R and B columns
                                    // repeated on each row.
                                    for (rNr = 0; rNr < tf.Child_R_Posts.Count; rNr++)
                                    {
                                        // Beskrivande text på Excelrad för Ritning
                                        if (rNr > 0)
                                        {
                                            // Each R after the first starts a new row. The first R
                                            // uses sheet row 2 (iNr 0).
                                            iNr++;
                                        }

                                        R_Post rPostObj = tf.Child_R_Posts[rNr];
                                        xlSheet.Cells[iNr + 2, Constants.colFBkod] = rPostObj.sFBkod;
                                        xlSheet.Cells[iNr + 2, Constants.colRitningsnummer] = rPostObj.sDokumentnummer;
                                        xlSheet.Cells[iNr + 2, Constants.colRitningstyp] = rPostObj.sRitningstyp;
                                        if (!string.IsNullOrEmpty(rPostObj.sReplacesFBkod))
                                        {
                                            // The replaced drawing goes into one cell as
                                            // FB-kod,Ritningsnummer, the comma form described in
                                            // that column's header comment. It is written only
                                            // when a replaced FB-kod exists.
                                            string replacesEntryText = rPostObj.sReplacesFBkod + ',' + rPostObj.sReplacesDokumentnummer;
                                            xlSheet.Cells[iNr + 2, Constants.colErsätterFBkodRitningsnummer] = replacesEntryText;
                                        }
                                        xlSheet.Cells[iNr + 2, Constants.colFörrådsbeteckning] = rPostObj.sFbet;

                                        // Beskrivande text på Excelrad för Blad på Ritning
                                        for (bNr = 0; bNr < rPostObj.Child_B_Posts.Count; bNr++)
                                        {
                                            if (bNr > 0)
                                            {
                                                // Each further B moves down a row and repeats the R
                                                // columns. Every row therefore stands alone when the
                                                // import later reads the sheet row by row.
                                                iNr++;
                                                xlSheet.Cells[iNr + 2, Constants.colFBkod] = rPostObj.sFBkod;
                                                xlSheet.Cells[iNr + 2, Constants.colRitningsnummer] = rPostObj.sDokumentnummer;
                                                xlSheet.Cells[iNr + 2, Constants.colRitningstyp] = rPostObj.sRitningstyp;
                                                if (!string.IsNullOrEmpty(rPostObj.sReplacesFBkod))
                                                {
                                                    string replacesEntryText = rPostObj.sReplacesFBkod + ',' + rPostObj.sReplacesDokumentnummer;
                                                    xlSheet.Cells[iNr + 2, Constants.colErsätterFBkodRitningsnummer] = replacesEntryText;
                                                }
                                                xlSheet.Cells[iNr + 2, Constants.colFörrådsbeteckning] = rPostObj.sFbet;
                                            }

                                            B_Post bPostObj = rPostObj.Child_B_Posts[bNr];
                                            xlSheet.Cells[iNr + 2, Constants.colBladnr] = bPostObj.sBladnummer;
                                            xlSheet.Cells[iNr + 2, Constants.colDokumenttypkod] = bPostObj.sDokumenttypkod;
                                            xlSheet.Cells[iNr + 2, Constants.colBladbenämning] = bPostObj.sBladbenamning;
                                            // Beskrivande text på Excelrad för Versionen av Blad
                                            for (aNr = 0; aNr < bPostObj.Child_A_Posts.Count; aNr++)
                                            {
                                                if (aNr > 0)
                                                {
                                                    // Each further A moves down a row and repeats both
                                                    // the R and the B columns.
                                                    iNr++;
                                                    xlSheet.Cells[iNr + 2, Constants.colFBkod] = rPostObj.sFBkod;
                                                    xlSheet.Cells[iNr + 2, Constants.colRitningsnummer] = rPostObj.sDokumentnummer;
                                                    xlSheet.Cells[iNr + 2, Constants.colRitningstyp] = rPostObj.sRitningstyp;
                                                    if (!string.IsNullOrEmpty(rPostObj.sReplacesFBkod))
                                                    {
                                                        string replacesEntryText = rPostObj.sReplacesFBkod + ',' + rPostObj.sReplacesDokumentnummer;
                                                        xlSheet.Cells[iNr + 2, Constants.colErsätterFBkodRitningsnummer] = replacesEntryText;
                                                    }
                                                    xlSheet.Cells[iNr + 2, Constants.colFörrådsbeteckning] = rPostObj.sFbet;
                                                    xlSheet.Cells[iNr + 2, Constants.colBladnr] = bPostObj.sBladnummer;
                                                    xlSheet.Cells[iNr + 2, Constants.colDokumenttypkod] = bPostObj.sDokumenttypkod;
                                                    xlSheet.Cells[iNr + 2, Constants.colBladbenämning] = bPostObj.sBladbenamning;
                                                }

                                                A_Post aPostObj = bPostObj.Child_A_Posts[aNr];
                                                xlSheet.Cells[iNr + 2, Constants.colVersion] = aPostObj.sVersion;
                                                xlSheet.Cells[iNr + 2, Constants.colFormatkod] = aPostObj.sFormatkod;
                                                xlSheet.Cells[iNr + 2, Constants.colVersionsdatum] = aPostObj.sVersionsdatum;
                                                // A secrecy code of "0" is shown as a single space,
                                                // so the cell looks blank. Any other code, such as
                                                // "1", is shown as it is.
                                                xlSheet.Cells[iNr + 2, Constants.colFörsvarssekretess] = (aPostObj.sForsvarsSekretessKod == "0") ? " " : aPostObj.sForsvarsSekretessKod;
                                                xlSheet.Cells[iNr + 2, Constants.colAffärssekretess] = (aPostObj.sAffarsSekretessKod == "0") ? " " : aPostObj.sAffarsSekretessKod;
                                                xlSheet.Cells[iNr + 2, Constants.colFöretagsinternt] = (aPostObj.sForetagsinterntSekretessKod == "0") ? " " : aPostObj.sForetagsinterntSekretessKod;
                                                string tPostString = string.Empty;
                                                // The Objekttillhörighet values of the T records are
                                                // joined with commas, for example F1,F2,F3. The cell
                                                // is rewritten on each step and ends up holding the
                                                // full list. With no T records the cell is not
                                                // touched.
                                                for (tNr = 0; tNr < aPostObj.Child_T_Posts.Count; tNr++)
                                                {
                                                    T_Post tPostObj = aPostObj.Child_T_Posts[tNr];
                                                    if (tPostString == string.Empty)
                                                    {
                                                        tPostString = tPostObj.sObjekttillhorighet;
                                                    }
                                                    else
                                                    {
                                                        tPostString = tPostString + ',' + tPostObj.sObjekttillhorighet;
                                                    }
                                                    xlSheet.Cells[iNr + 2, Constants.colTillhörighetFBet] = tPostString;
                                                }

                                                string fPostString = string.Empty;
                                                // Image file names are joined the same way, for
                                                // example a.tif,b.tif. The cell is left untouched
                                                // when there are no F records.
                                                for (fNr = 0; fNr < aPostObj.Child_F_Posts.Count; fNr++)
                                                {
                                                    F_Post fPostObj = aPostObj.Child_F_Posts[fNr];
                                                    if (fPostString == string.Empty)
                                                    {
                                                        fPostString = fPostObj.sBildfilnamn;
                                                    }
                                                    else
                                                    {
                                                        fPostString = fPostString + ',' + fPostObj.sBildfilnamn;
                                                    }
                                                    xlSheet.Cells[iNr + 2, Constants.colBildfilnamn] = fPostString;
                                                }
                                            }
                                        }

                                        // Upper drawings are written as a flat list of pairs, for
                                        // example AB,123,CD,456 for two O records, which is the
                                        // form the import splits back into pairs. The cell goes on
                                        // the last row of the R group, the row iNr points to after
                                        // the B and A loops, and is written even when empty.
                                        string oPostString = string.Empty;
                                        for (oNr = 0; oNr < rPostObj.Child_O_Posts.Count; oNr++)
                                        {
                                            O_Post oPostObj = rPostObj.Child_O_Posts[oNr];
                                            if (oPostString != string.Empty)
                                            {
                                                oPostString = oPostString + ',';
                                            }
                                            oPostString = oPostString + oPostObj.sOverliggandeFBkod + ',' + oPostObj.sOverliggandeDokumentnummer;
                                        }
                                        xlSheet.Cells[iNr + 2, Constants.colÖverliggandeRitningar] = oPostString;
                                    }                                
                                }

                                // L records (Återlämna) follow the drawing rows. After the R loop,
                                // rNr equals the number of R records, so rNr > 0 means rows are in
                                // use and the first L moves down a row. With no R records the
                                // first L takes row 2. Example: 0 R and 2 L records give sheet
                                // rows 2 and 3.
                                if (tf.Child_L_Posts.Count > 0)
                                {
                                    for (lNr = 0; lNr < tf.Child_L_Posts.Count; lNr++)
                                    {
                                        // Beskrivande text på Excelrad för Återlämning
                                        if (rNr > 0 || (rNr == 0 && lNr > 0))
                                        {
                                            iNr++;
                                        }

                                        L_Post lPostObj = tf.Child_L_Posts[lNr];
                                        xlSheet.Cells[iNr + 2, Constants.colÅterlämna] = "1";
                                        xlSheet.Cells[iNr + 2, Constants.colFBkod] = lPostObj.sFBkod;
                                        xlSheet.Cells[iNr + 2, Constants.colRitningsnummer] = lPostObj.sDokumentnummer;
                                        xlSheet.Cells[iNr + 2, Constants.colBladnr] = lPostObj.sBladnummer;
                                        xlSheet.Cells[iNr + 2, Constants.colVersion] = lPostObj.sVersion;
                                        xlSheet.Cells[iNr + 2, Constants.colDokumenttypkod] = lPostObj.sDokumenttypkod;
                                    }
                                }

                                if (tf.Child_I_Posts.Count > 0)
                                {
                                    for (iPostNr = 0; iPostNr < tf.Child_I_Posts.Count; iPostNr++)
                                    {
                                        // Beskrivande text på Excelrad för Inaktivering
                                        if (rNr > 0 || lNr > 0 || (rNr == 0 && lNr == 0 && iPostNr > 0))
                                        {
                                            iNr++;
                                        }

                                        I_Post iPostObj = tf.Child_I_Posts[iPostNr];
                                        xlSheet.Cells[iNr + 2, Constants.colInaktivering] = "1";
                                        xlSheet.Cells[iNr + 2, Constants.colFBkod] = iPostObj.sFBkod;
                                        xlSheet.Cells[iNr + 2, Constants.colRitningsnummer] = iPostObj.sDokumentnummer;
                                        xlSheet.Cells[iNr + 2, Constants.colBladnr] = iPostObj.sBladnummer;
                                        xlSheet.Cells[iNr + 2, Constants.colVersion] = iPostObj.sVersion;
                                        xlSheet.Cells[iNr + 2, Constants.colDokumenttypkod] = iPostObj.sDokumenttypkod;
                                    }
                                }

                                // Columns are fitted again now that the data is present.
                                // HideColumns then runs after AutoFit, as it does inside
                                // CreateExcelWithHeader.
                                xlSheet.UsedRange.Columns.AutoFit();

                                HideColumns(xlSheet);                             

                                //Make Excel Visible
                                xlApp.Visible = true;
                                xlApp.UserControl = true;
                            }
                            catch (Exception theException)
                            {
                                MessageBox.Show("Fel: " + theException.Message + " Rad: " + theException.Source, "Fel!");
                            }
                            finally
                            {
                                // As in BtnNewExcel_Click, the references are released but Excel
                                // is not quit, so the workbook stays open for the user.
                                if (xlApp != null && Marshal.IsComObject(xlApp))
                                {
                                    if (xlSheet != null) Marshal.ReleaseComObject(xlSheet);
                                    if (xlSheets != null) Marshal.ReleaseComObject(xlSheets);
                                    if (xlWorkBook != null) Marshal.ReleaseComObject(xlWorkBook);
                                    if (xlWorkBooks != null) Marshal.ReleaseComObject(xlWorkBooks);
                                    Marshal.ReleaseComObject(xlApp);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception theException)
            {
                // This catches failures while reading the file, such as a child line with no
                // parent. Such a failure ends the handler before any Excel instance is started.
                MessageBox.Show("Fel: " + theException.Message + " Rad: " + theException.Source, "Fel!");
            }
        }

        /// <summary>
        /// Validates rows of the GALRIRO sheet in a chosen workbook. If no row has errors, it
        /// converts them to a transfer file saved where the user chooses. Rows with errors get
        /// their error text in the Feltext column, and the workbook is saved so the user can
        /// correct it. Excel stays hidden throughout and is quit in the finally block.
        /// </summary>
        private void BtnTransFromExcel_Click(object sender, EventArgs e)
        {
            // Excel starts before the dialog, so cancelling the dialog still starts an instance
            // and then quits it. This handler never sets Visible, so the instance stays hidden.
            var xlApp = new Microsoft.Office.Interop.Excel.Application();

            Microsoft.Office.Interop.Excel.Workbooks xlWorkBooks = null;

            Microsoft.Office.Interop.Excel.Workbook xlWorkBook = null;

            Microsoft.Office.Interop.Excel.Sheets xlWorkSheets = null;
            
            Microsoft.Office.Interop.Excel.Worksheet xlSheet = null;
            
            Microsoft.Office.Interop.Excel.Range xlRange = null;

            // fileName stays empty unless a file is chosen. The finally block closes the workbook
            // only when fileName is set.
            string fileName = String.Empty;

            try
            {
                // The warning matters because error texts are saved back into the chosen file, and
                // that save fails while the file is open elsewhere.
                MessageBox.Show(this, "Börja med att peka ut Excelfilen. " +
                "\nOm GALRIRO upptäcker fel i filen kommer dessa att skrivas ut i en kolumn längst till höger. " +
                "\nSe till att den utpekade filen är stängd, annars kan dessa feltexter ej sparas. ", "Info!", MessageBoxButtons.OK);

                using (var openFileDialog1 = new OpenFileDialog())
                {
                    string initDirectory = Properties.Settings.Default.ExcelDirectory;

                    openFileDialog1.InitialDirectory = initDirectory;
                    openFileDialog1.Filter = "Excel Files (*.xl*,*.xlsx,*.xlsm,*.xlsb,*.xlam,*.xltx,*.xls,*.xla,*.xlt,*.xlm,*.xlw)|*.xl*;*.xlsx;*.xlsm;*.xlsb;*.xlam;*.xltx;*.xls;*.xla;*.xlt;*.xlm;*.xlw|All Files (*.*)|*.*";
                    openFileDialog1.RestoreDirectory = true;

                    if (openFileDialog1.ShowDialog() == DialogResult.OK)
                    {
                        fileName = openFileDialog1.FileName;

                        bool bOK = true;
                        try 
                        {
                            // Opening with FileShare.None fails while any other process has the
                            // file open. This is how an already open workbook is detected before
                            // Excel is asked to open it. The handle is closed at once, and nothing
                            // is read.
                            File.Open(fileName, FileMode.Open, FileAccess.Read, FileShare.None).Close();
                            bOK = true;
                        }
                        catch (Exception) 
                        {
                            MessageBox.Show(this, "Excelfilen är redan öppen. Stäng filen och börja om.", "Fel!", MessageBoxButtons.OK);
                            bOK = false;
                        }
                                
                        if (bOK) 
                        { 
                            bool anyRowSelected = false;
                            bool errorTextHasBeenWritten = false;
                            int rowCount = 0;
                            // A row counts as selected when its Urval text contains 1, X or x
                            // anywhere, for example "X" or " 1".
                            char [] selectionMarks = new char[] {'1', 'X', 'x'};

                            TransfilElements tf = new TransfilElements();

                            Properties.Settings.Default.ExcelDirectory = Path.GetDirectoryName(openFileDialog1.FileName);
                            Properties.Settings.Default.Save();

                            xlWorkBooks = xlApp.Workbooks;
                            // Every optional argument is missing, so Excel's defaults apply. The
                            // workbook is not opened read-only, and the error texts can be saved
                            // back into it.
                            xlWorkBook = xlWorkBooks.Open(fileName, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, 
                                        Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value, Missing.Value);
                            xlWorkSheets = xlWorkBook.Sheets;

                            bool sheetExists = false;
                            try
                            {
                                // The indexer throws when no sheet has that name. The catch turns
                                // that into a message, sheetExists stays false, and nothing else
                                // happens.
                                xlSheet = xlWorkSheets["GALRIRO"];
                                sheetExists = true;
                            } 
                            catch
                            {
                                MessageBox.Show(this, "Excelfilen har ingen flik som heter GALRIRO. Kontrollera att rätt fil har valts ut.", "Fel!", MessageBoxButtons.OK);
                            }
                            if (sheetExists)
                            {
                                int iNr = 0;
                                xlRange = xlSheet.UsedRange;
                                using (WaitCursor wait = new WaitCursor())
                                {
                                    // Find("*") searching backwards by rows returns the last row
                                    // that holds any value, so rows that are only formatted are
                                    // not scanned. On a sheet with no values at all, Find returns
                                    // null and reading Row throws, which the outer catch reports.
                                    rowCount = xlSheet.Cells.Find("*", Missing.Value, Missing.Value, Missing.Value, Excel.XlSearchOrder.xlByRows, Excel.XlSearchDirection.xlPrevious, false, Missing.Value, Missing.Value).Row;
                                    int colCount = xlSheet.Cells.Find("*", Missing.Value, Missing.Value, Missing.Value, Excel.XlSearchOrder.xlByColumns, Excel.XlSearchDirection.xlPrevious, false, Missing.Value, Missing.Value).Column;

                                    // Kolla om rader med Urval = 1, om inte inkludera alla rader
                                    for (iNr = 2; iNr <= rowCount; iNr++)
                                    {
                                        // This first pass only decides whether any row is
                                        // selected. Rows start at 2 because row 1 holds the
                                        // headers.
                                        GALRIROExcelRow galriroRow = new GALRIROExcelRow(xlSheet, iNr);
                                        if (galriroRow.sUrval.IndexOfAny(selectionMarks) != -1)
                                        {
                                            anyRowSelected = true;
                                        }
                                    }

                                    for (iNr = 2; iNr <= rowCount; iNr++)
                                    {
                                        GALRIROExcelRow galriroRow = new GALRIROExcelRow(xlSheet, iNr);

                                        int index = galriroRow.sUrval.IndexOfAny(selectionMarks);
                                        // With no selected rows, every data row is checked;
                                        // otherwise only the selected ones are. The conversion
                                        // loop below uses the same test, so exactly the rows
                                        // validated here are converted.
                                        if (!anyRowSelected || (anyRowSelected && index != -1))
                                        { 
                                            // When AnyErrors reports a problem, the row's sFeltext
                                            // goes into the Feltext column of that same row.
                                            if (galriroRow.AnyErrors())
                                            {
                                                xlSheet.Cells[iNr, Constants.colFeltext] = galriroRow.sFeltext;
                                                // The Feltext header and its bold font are written
                                                // only for the first row with errors in this run.
                                                if (!errorTextHasBeenWritten)
                                                {
                                                    xlSheet.Cells[1, Constants.colFeltext] = "Feltext";
                                                    xlSheet.Cells[1, Constants.colFeltext].Font.Bold = true;
                                                }
                                                xlSheet.Cells[1, Constants.colFeltext].ColumnWidth = 150;
                                                errorTextHasBeenWritten = true;
                                            }
                                            else
                                            {
                                                // Clearing the cell removes error text left from an
                                                // earlier run once the row has been fixed. Rows
                                                // outside the selection keep whatever text they had.
                                                xlSheet.Cells[iNr, Constants.colFeltext] = "";
                                            }
                                        }
                                    }
                                }                                

                                // With errors, no transfer file is produced. The save here is the
                                // only write to the workbook, and the finally block closes it
                                // without saving again.
                                if (errorTextHasBeenWritten)
                                {
                                    xlWorkBook.Save();
                                    MessageBox.Show(this, "Excelfilen innehåller fel. Rätta dessa och läs in på nytt. Se feltext i Excelfilen.", "Fel!", MessageBoxButtons.OK);
                                }
                                else
                                {
                                    using (WaitCursor wait = new WaitCursor())
                                    {
                                        // In the conversion pass each row is read again from the
                                        // sheet; nothing from the validation pass is reused.
                                        for (iNr = 2; iNr <= rowCount; iNr++)
                                        {
                                            GALRIROExcelRow galriroRow = new GALRIROExcelRow(xlSheet, iNr);

                                            int index = galriroRow.sUrval.IndexOfAny(selectionMarks);
                                            if (!anyRowSelected || (anyRowSelected && index != -1)) 
                                            { 
                                                B_Post bPost;
                                                A_Post aPost;
                                                F_Post fPost;
                                                // A row becomes a new drawing only when Inaktivering
                                                // and Återlämna are both empty and it has an image
                                                // file name. A row with all three empty produces no
                                                // record. Each qualifying row gets its own R with
                                                // one B and one A, even when several rows name the
                                                // same drawing.
                                                if (string.IsNullOrEmpty(galriroRow.sInaktivering) && string.IsNullOrEmpty(galriroRow.sÅterlämna) && !string.IsNullOrEmpty(galriroRow.sBildfilnamn))
                                                {
                                                    R_Post rPost = new R_Post(galriroRow.sFBKod, galriroRow.sDokumentnummer, null, galriroRow.sFbet, galriroRow.sRitningstyp, null, galriroRow.sErsätter, null, null, null);
                                                    tf.addR_Post(rPost);                                       
                                                    bPost = new B_Post(galriroRow.sBladnummer, "", galriroRow.sDokumenttypkod, galriroRow.sBladbenämning);
                                                    rPost.addB_Post(bPost);
                                                    aPost = new A_Post(galriroRow.sVersion, galriroRow.sVersionsdatum, galriroRow.sFormatkod, galriroRow.sFörsvarssekretess, galriroRow.sAffärssekretess, galriroRow.sFöretagsinternt);
                                                    bPost.addA_Post(aPost);
                                                    
                                                    char[] separator = new char[] {','};
                                                    // Each comma-separated FBet becomes one T record.
                                                    // Empty pieces, such as the gap in "F1,,F2", are
                                                    // dropped.
                                                    foreach (string fbet in galriroRow.sObjektillhörighetFbet.Split(separator, StringSplitOptions.RemoveEmptyEntries))
                                                    {
                                                        T_Post tPost = new T_Post(fbet, "Dummy");
                                                        aPost.addT_Post(tPost);
                                                    }

                                                    char[] BF_separator = new char[] {','};
                                                    // Each comma-separated image file name becomes one F
                                                    // record, with the name passed as both arguments.
                                                    foreach (string bf in galriroRow.sBildfilnamn.Split(BF_separator, StringSplitOptions.RemoveEmptyEntries))
                                                    {
                                                        fPost = new F_Post(bf, bf);
                                                        aPost.addF_Post(fPost);
                                                    }

                                                    string overliggandeFBkod = String.Empty;
                                                    string overliggandeDokumentnr = String.Empty;
                                                    int overliggandeCount = 0;

                                                    char [] overligPost_separator = new char[] {','};
                                                    foreach (string overliggande in galriroRow.sÖverliggande.Split(overligPost_separator, StringSplitOptions.RemoveEmptyEntries) )
                                                    {
                                                        // Överliggande is read as alternating FB-kod and
                                                        // document number. Each odd position completes a
                                                        // pair and adds one O record for this row's drawing.
                                                        // Example: "AB,123,CD,456" gives O records AB/123
                                                        // and CD/456. A trailing FB-kod with no number after
                                                        // it adds nothing.
                                                        if (overliggandeCount % 2 == 0)
                                                        {
                                                            overliggandeFBkod = overliggande;
                                                        }
                                                        else 
                                                        {
                                                            overliggandeDokumentnr = overliggande;
                                                            O_Post oPost = new O_Post(galriroRow.sFBKod, galriroRow.sDokumentnummer, overliggandeFBkod, overliggandeDokumentnr);
                                                            rPost.addO_Post(oPost);
                                                        }
                                                        overliggandeCount++;
                                                    }
                                                }
                                                // I-post
                                                if (!String.IsNullOrEmpty(galriroRow.sInaktivering))
                                                {
                                                    if (!String.IsNullOrEmpty(galriroRow.sObjektillhörighetFbet))
                                                    { 
                                                        char[] separator = new char[] {','};
                                                        foreach (string fbet in galriroRow.sObjektillhörighetFbet.Split(separator, StringSplitOptions.RemoveEmptyEntries))
                                                        {
                                                            I_Post iPost = new I_Post(galriroRow.sFBKod, galriroRow.sDokumentnummer, galriroRow.sBladnummer, galriroRow.sVersion, galriroRow.sDokumenttypkod, fbet);
                                                            tf.addI_Post(iPost);
                                                        }
                                                    }
                                                    else 
                                                    {
                                                        I_Post iPost = new I_Post(galriroRow.sFBKod, galriroRow.sDokumentnummer, galriroRow.sBladnummer, galriroRow.sVersion, galriroRow.sDokumenttypkod, "");
                                                        tf.addI_Post(iPost);
                                                    }
                                                }
                                                // L-post
                                                if (!String.IsNullOrEmpty(galriroRow.sÅterlämna))
                                                {
                                                    // Återlämna gives exactly one L record for the row,
                                                    // with its last two fields empty.
                                                    L_Post lPost = new L_Post(galriroRow.sFBKod, galriroRow.sDokumentnummer, galriroRow.sBladnummer, galriroRow.sVersion, galriroRow.sDokumenttypkod, "", "");
                                                    tf.addL_Post(lPost);
                                                }
                                            }
                                        }
                                    }

                                    // The transfer file is offered for saving only after
                                    // validation found no errors. Cancelling this dialog discards
                                    // the records built above.
                                    using (SaveFileDialog saveTransfilFileDialog = new SaveFileDialog())
                                    {
                                        string transfilDirectory = Properties.Settings.Default.TransfilDirectory;

                                        saveTransfilFileDialog.InitialDirectory = transfilDirectory;
                                        saveTransfilFileDialog.Filter = "GALRIRO transfiles (*.mrn)|*.mrn|All Files (*.*)|*.*";
                                        saveTransfilFileDialog.RestoreDirectory = true;

                                        if (saveTransfilFileDialog.ShowDialog() == DialogResult.OK)
                                        {
                                            string fileOut = saveTransfilFileDialog.FileName;

                                            // The same settings key as the export's open dialog,
                                            // so both dialogs start in the last transfer-file
                                            // folder.
                                            Properties.Settings.Default.TransfilDirectory = Path.GetDirectoryName(saveTransfilFileDialog.FileName);
                                            Properties.Settings.Default.Save();

                                            var fileStream = saveTransfilFileDialog.OpenFile();
                                            try
                                            {
                                                using (WaitCursor wait = new WaitCursor())
                                                { 
                                                    // Written in ISO-8859-1, the code page
                                                    // BtnExcelFromTrans_Click reads with, so the file
                                                    // can be read back unchanged.
                                                    using (StreamWriter fileStreamWriter = new StreamWriter(fileStream, Encoding.GetEncoding(28591)))
                                                    {
                                                        foreach (R_Post rPost in tf.Child_R_Posts)
                                                        {                   
                                                            fileStreamWriter.WriteLine(rPost.getR_Post_Row(rPost));
                                                            foreach (B_Post bPost in rPost.Child_B_Posts)
                                                            {
                                                                fileStreamWriter.WriteLine(bPost.getB_Post_Row(bPost));
                                                                foreach (A_Post aPost in bPost.Child_A_Posts)
                                                                {
                                                                    fileStreamWriter.WriteLine(aPost.getA_Post_Row(aPost));
                                                                    foreach (T_Post tPost in aPost.Child_T_Posts)
                                                                    {
                                                                        fileStreamWriter.WriteLine(tPost.getT_Post_Row(tPost));
                                                                    }
                                                                    foreach (F_Post fPost in aPost.Child_F_Posts)
                                                                    {
                                                                        fileStreamWriter.WriteLine(fPost.getF_Post_Row(fPost));
                                                                    }
                                                                }
                                                            }                                    
                                                            foreach (O_Post oPost in rPost.Child_O_Posts)
                                                            { 
                                                                fileStreamWriter.WriteLine(oPost.getO_Post_Row(oPost));
                                                            }
                                                        }
                                                        foreach (I_Post iPost in tf.Child_I_Posts)
                                                        {
                                                            fileStreamWriter.WriteLine(iPost.getI_Post_Row(iPost));
                                                        }
                                                        foreach (L_Post lPost in tf.Child_L_Posts)
                                                        {
                                                            fileStreamWriter.WriteLine(lPost.getL_Post_Row(lPost));
                                                        }
                                                        fileStreamWriter.Close();
                                                    }
                                                }
                                                // The success message appears only after the writer
                                                // has been closed.
                                                MessageBox.Show(this, "Transfilen är klar och sparad.", "Klart!", MessageBoxButtons.OK);
                                            }
                                            catch (Exception theException)
                                            {
                                                MessageBox.Show("Fel: " + theException.Message + " Rad: " + theException.Source, "Rad");
                                            }
                                            finally
                                            {
                                                // The stream is closed here as well, so it is
                                                // released even when writing throws before the
                                                // writer is disposed.
                                                fileStream.Close();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception theException)
            {
                MessageBox.Show("Fel: " + theException.Message + " Rad: " + theException.Source, "Fel!");
            }
            finally
            {
                // This handler owns a hidden instance and shuts it down completely. It closes the
                // workbook without saving (false, because error texts were already saved), closes
                // the Workbooks collection, quits Excel and then releases the wrappers.
                if (xlApp != null && Marshal.IsComObject(xlApp))
                {
                    if (xlRange != null) Marshal.ReleaseComObject(xlRange);
                    if (xlSheet != null) Marshal.ReleaseComObject(xlSheet);
                    if (xlWorkSheets != null) Marshal.ReleaseComObject(xlWorkSheets);
                    if (xlWorkBook != null) 
                    { 
                        if (!String.IsNullOrEmpty(fileName))
                        { 
                            xlWorkBook.Close(false, fileName, Type.Missing); 
                        }
                        Marshal.ReleaseComObject(xlWorkBook);
                    }
                    if (xlWorkBooks != null) 
                    { 
                        xlWorkBooks.Close(); 
                        Marshal.ReleaseComObject(xlWorkBooks);
                    }
                    xlApp.Quit();
                    Marshal.ReleaseComObject(xlApp);
                }
            }
        }

        /// <summary>
        /// Writes the row 1 header texts and cell comments at the column positions from Constants,
        /// formats the sheet and freezes the header row. It must run on an empty sheet before any
        /// data goes in, because the bold and alignment calls use UsedRange, which then covers only
        /// the header row. Errors are shown here and not passed on, so callers carry on with a
        /// partly formatted sheet.
        /// </summary>
        private void CreateExcelWithHeader(Microsoft.Office.Interop.Excel.Worksheet xlSheet)
        {
            try
            {
                // Add header texts for each column
                xlSheet.Cells[1, Constants.colUrval] = "Urval"; 
                xlSheet.Cells[1, Constants.colInaktivering] = "Inaktivering";
                xlSheet.Cells[1, Constants.colÅterlämna] = "Återlämna";
                xlSheet.Cells[1, Constants.colFBkod] = "FB-kod";
                xlSheet.Cells[1, Constants.colRitningsnummer] = "Ritningsnummer";
                xlSheet.Cells[1, Constants.colRitningstyp] = "Ritn.typ";
                xlSheet.Cells[1, Constants.colBladnr] = "Bladnr";
                xlSheet.Cells[1, Constants.colDokumenttypkod] = "Dok.typkod";
                xlSheet.Cells[1, Constants.colVersion] = "Version";
                xlSheet.Cells[1, Constants.colBladbenämning] = "Bladbenämning";
                xlSheet.Cells[1, Constants.colFormatkod] = "Formatkod";
                xlSheet.Cells[1, Constants.colVersionsdatum] = "Ver.datum";
                xlSheet.Cells[1, Constants.colFörsvarssekretess] = "Försvarssekretess";
                xlSheet.Cells[1, Constants.colAffärssekretess] = "Affärssekretess";
                xlSheet.Cells[1, Constants.colFöretagsinternt] = "Företagsinternt";
                xlSheet.Cells[1, Constants.colTillhörighetFBet] = "Tillhörighet (FBet)";
                xlSheet.Cells[1, Constants.colBildfilnamn] = "Bildfilnamn";
                xlSheet.Cells[1, Constants.colÖverliggandeRitningar] = "Överliggande ritningar";
                xlSheet.Cells[1, Constants.colErsätterFBkodRitningsnummer] = "Ersätter: FB-kod+Ritningsnummer";
                xlSheet.Cells[1, Constants.colFörrådsbeteckning] = "Förrådsbet.";
                xlSheet.Cells[1, Constants.colEgenKommentar] = "Egen kommentar";

                // Add comment for each field.
                xlSheet.Cells[1, Constants.colUrval].AddComment("Om Urval är markerad (1), " +
                "\nså hanteras endast de markerade raderna, " +
                "\nannars är det alla rader.").
                Shape.TextFrame.AutoSize = true;
                // Each comment box is sized to fit its text. The texts give users the field rules,
                // such as the comma-separated pair format of Överliggande that the import splits
                // on.
                xlSheet.Cells[1, Constants.colInaktivering].AddComment("Om Inaktivering är markerad (1), " +
                "\nså inaktiveras ritningen på raden. " +
                "\nFB-kod, ritn.nr, bladnr, version och dokumenttypkod måste anges." +
                "\nTillhörighet (FBet) kan anges.").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colÅterlämna].AddComment("Om Återlämna är markerad (1), " +
                "\nså återlämnas ritningen på raden. " +
                "\nFB-kod, ritn.nr, bladnr, version och dokumenttypkod måste anges.").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colFBkod].AddComment("Firmabokstavskod enligt FMV, 2-5 alfanumeriska tecken." +
                "\nObligatorisk").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colRitningsnummer].AddComment("Ritningsnummer så som det står på dokument eller ritning, 3-27 tecken." +
                "\nObligatorisk").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colRitningstyp].AddComment("Ritningstyp:" +
                "\n0: Materielritning" +
                "\n1: Anläggningsritning" +
                "\n2: Dokumentförteckning" +
                "\n3: Innehållslista" +
                "\n4: Kapitel" +
                "\n5: Flik" +
                "\n6: Rubrik." +
                "\nTyp 0 används till BORIS, övriga till BRA" +
                "\nObligatorisk").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colBladnr].AddComment("Bladnr, högst fem siffror." +
                "\nObligatorisk").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colDokumenttypkod].AddComment("Dokumenttypkod högst fem tecken." +
                "\nFör giltiga koder, se Leveransbeskrivning bilaga 2" +
                "\nObligatorisk").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colVersion].AddComment("Version anges som det är skrivet i " +
                "\nritningsdokumentet, upp till sex tecken.").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colBladbenämning].AddComment("Bladbenämning, upp till 254 tecken." +
                "\nObligatorisk").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colFormatkod].AddComment("Formatkod:" +
                "\n0: A0" +
                "\n1: A1" +
                "\n2: A2" +
                "\n3: A3" +
                "\n4: A4" +
                "\nS: Större än A0" +
                "\nX: Övriga format" +
                "\n" +
                "\nObligatorisk").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colVersionsdatum].AddComment("Versionsdatum, sex tecken" +
                "\n på formatet ÅÅMMDD").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colFörsvarssekretess].AddComment("Försvarssekretess ('1' eller blank)" +
                "\nSe Leveransbeskrivning för beskrivning.").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colAffärssekretess].AddComment("Affärssekretess ('1' eller blank)" +
                "\nSe Leveransbeskrivning för beskrivning.").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colFöretagsinternt].AddComment("Företagsinternt ('1' eller blank)" +
                "\nSe Leveransbeskrivning för beskrivning.").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colTillhörighetFBet].AddComment("Objekttillhörighet (FBet) på formatet Fnnnn-nnnnnn, Fnnnnnnnnnn, " +
                "\nMnnnn-nnnnnn eller Mnnnnnnnnnn, där n är en siffra." +
                "\nFlera kan anges, separera dessa med ','-tecken." +
                "\nObligatorisk för ny ritning. Valfri för inaktivering.").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colBildfilnamn].AddComment("Bildfilnamn upp till 64 alfanumeriska tecken, '_', '-' och blanktecken," +
                "\nvarav filextension är högst 4 tecken." +
                "\nFlera kan anges, separera dessa med ','-tecken." +
                "\nOBS! Om denna lämnas blank behandlas den endast " +
                "\nom det är ett lån eller en inaktivering. " +
                "\nNya eller ändrade ritningar som ska behandlas " +
                "\nmåste ha minst ett bildfilsnamn.").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colÖverliggandeRitningar].AddComment("Överliggande ritningar: FB-kod,Ritningsnummer, " +
                "\nFirmabokstavskod enligt FMV, 2-5 tecken." +
                "\nRitningsnummer så som det står på dokument eller ritning, 3-27 tecken. " +
                "\nBåda måste anges separerade med ','-tecken." +
                "\nFlera kan anges, separera dessa med ','-tecken.").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colErsätterFBkodRitningsnummer].AddComment("Ersätter: FB-kod,Ritningsnummer, " +
                "\nFirmabokstavskod enligt FMV, 2-5 tecken." +
                "\nRitningsnummer så som det står på dokument eller ritning, 3-27 tecken. " +
                "\nBåda måste anges separerade med ','-tecken eller lämnas tomma.").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colFörrådsbeteckning].AddComment("Förrådsbeteckning på formatet Fnnnn-nnnnnn, Fnnnnnnnnnn, " +
                "\nMnnnn-nnnnnn eller Mnnnn-nnnnnn, där n är en siffra.").
                Shape.TextFrame.AutoSize = true;
                xlSheet.Cells[1, Constants.colEgenKommentar].AddComment("Egen kommentar").
                Shape.TextFrame.AutoSize = true;


                // Angle of text
                xlSheet.Cells[1, Constants.colUrval].Orientation = 90;
                // Turned 90 degrees, these headers take row height instead of column width, so
                // these short code and flag columns stay narrow after AutoFit.
                xlSheet.Cells[1, Constants.colInaktivering].Orientation = 90;
                xlSheet.Cells[1, Constants.colÅterlämna].Orientation = 90;
                xlSheet.Cells[1, Constants.colFormatkod].Orientation = 90;
                xlSheet.Cells[1, Constants.colFörsvarssekretess].Orientation = 90;
                xlSheet.Cells[1, Constants.colAffärssekretess].Orientation = 90;
                xlSheet.Cells[1, Constants.colFöretagsinternt].Orientation = 90;

                // Bold first row i.e. the headers.
                xlSheet.UsedRange.Font.Bold = true;
                xlSheet.UsedRange.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignBottom;
                xlSheet.UsedRange.Rows.WrapText = false;

                // Format cells as String
                xlSheet.Cells.NumberFormat = "@";
                // The text number format (@) set just above applies to every cell, so entries such
                // as 00123 or 010203 are kept as typed and not turned into numbers or dates. It
                // only affects values entered afterwards, which is why it is set before any data
                // row.
                xlSheet.Cells.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;

                // ActiveWindow acts on the active sheet, so the sheet is activated first. SplitRow
                // 1 together with FreezePanes keeps the header row in view while scrolling.
                xlSheet.Activate();
                xlSheet.Application.ActiveWindow.SplitRow = 1;
                xlSheet.Application.ActiveWindow.FreezePanes = true;

                // Fit the columns
                xlSheet.UsedRange.Columns.AutoFit();

                // Hide columns not used by the target system
                HideColumns(xlSheet);
            }
            catch (Exception e)
            {
                MessageBox.Show("Fel: " + e.Message + " Rad: " + e.Source, "Fel!");
            }
        }

        /// <summary>
        /// Hides the columns that the configured target system does not use. BORIS hides
        /// Ritningstyp; BRA hides Förrådsbeteckning, Affärssekretess and Företagsinternt; any other
        /// value hides nothing. Hiding does not clear the cells, so values in hidden columns stay
        /// in the sheet.
        /// </summary>
        private void HideColumns(Microsoft.Office.Interop.Excel.Worksheet xlSheet)
        { 
            try
            {
                var appUsedIn = ConfigurationManager.AppSettings.Get("AppUsedIn");
                // Hide Ritn.typ
                if (appUsedIn == "BORIS")
                { 
                    xlSheet.Cells[1, Constants.colRitningstyp].EntireColumn.Hidden = true;
                }
                if (appUsedIn == "BRA")
                {
                    xlSheet.Cells[1, Constants.colFörrådsbeteckning].EntireColumn.Hidden = true;
                    xlSheet.Cells[1, Constants.colAffärssekretess].EntireColumn.Hidden = true;
                    xlSheet.Cells[1, Constants.colFöretagsinternt].EntireColumn.Hidden = true;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("Fel: " + e.Message + " Rad: " + e.Source, "Fel!");
            }
        }

        /// <summary>
        /// Closing the window by any means goes through the quit handler. Windowless Excel
        /// processes are ended there and Application.Exit runs.
        /// </summary>
        private void FormGALRIRO_FormClosed(object sender, FormClosedEventArgs e)
        {
            BtnQuit_Click(sender, e);
        }

        private void lbHeaderApp_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Adds a second sheet named Leveransbesked right after the GALRIRO sheet, as a form to fill
        /// in and print. The GALRIRO sheet must already exist with that name, or the lookup fails.
        /// </summary>
        private void CreateExcelLevBeskedBRA(Microsoft.Office.Interop.Excel.Sheets xlSheets)
        {
            Microsoft.Office.Interop.Excel.Worksheet xlSheet = xlSheets.Add(Missing.Value, xlSheets["GALRIRO"]);
            xlSheet.Name = "Leveransbesked";

            try
            {
                // Row and column positions come from Constants. Each label goes in the
                // colLevLedtext column on its own row, and only the heading is bold.
                xlSheet.Cells[Constants.rowLevRubrik, Constants.colLevRubrik] = "RITNINGAR GODKÄNNS HÄRMED FÖR ÖVERLÄMNING TILL FMV OCH INMATNING I B.R.A.";
                xlSheet.Cells[Constants.rowLevRubrik, Constants.colLevRubrik].Font.Bold = true;
                xlSheet.Cells[Constants.rowLevInnehållslista, Constants.colLevLedtext] = "Innehållslista:";
                xlSheet.Cells[Constants.rowLevUppdragsgivare, Constants.colLevLedtext] = "Uppdragsgivare:";
                xlSheet.Cells[Constants.rowLevUpprättadAv, Constants.colLevLedtext] = "Upprättad av:";
                xlSheet.Cells[Constants.rowLevDatum, Constants.colLevLedtext] = "Datum:";
                xlSheet.Cells[Constants.rowLevLeverantör, Constants.colLevLedtext] = "Leverantör:";
                xlSheet.Cells[Constants.rowLevUnderskrift, Constants.colLevLedtext] = "Underskrift:";
                // Unlike the GALRIRO sheet, this sheet gets no text number format, so values typed
                // into it follow Excel's normal conversion.
                xlSheet.UsedRange.VerticalAlignment = Microsoft.Office.Interop.Excel.XlVAlign.xlVAlignBottom;
                xlSheet.UsedRange.Rows.WrapText = false;
                xlSheet.Cells.HorizontalAlignment = Microsoft.Office.Interop.Excel.XlHAlign.xlHAlignLeft;
                xlSheet.UsedRange.Columns.AutoFit();
            }
            catch (Exception e)
            {
                // Only errors while filling the sheet are caught here. Adding and naming the sheet
                // happen before the try, so those failures reach the caller's catch.
                MessageBox.Show("Fel: " + e.Message + " Rad: " + e.Source, "Fel!");
            }
        }

    }
}
