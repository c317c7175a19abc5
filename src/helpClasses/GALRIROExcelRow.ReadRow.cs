using System;
using System.Configuration;
using Excel = Microsoft.Office.Interop.Excel;

namespace GALRIRO.helpClasses
{
    partial class GALRIROExcelRow
    {
        /// <summary>
        /// Reads every field of one worksheet row into trimmed strings; no field is ever left null,
        /// an empty or missing cell gives string.Empty. Each field is read from its column in
        /// Constants, so the spreadsheet layout must match those numbers (the Ersätter and
        /// Förrådsbet. columns are read between earlier columns in the code).
        /// </summary>
        public GALRIROExcelRow(Excel._Worksheet xlWorksheet, int rowNr)
        {
            // Id is the default object hash, so it tells instances apart only loosely within one
            // run; it is not derived from the row content and is not stable between runs.
            Id = GetHashCode();

            // Convert.ToString returns null for a null cell value, which is how an empty cell is
            // detected; the cell is read twice, once for the test and once for the value.
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colUrval].Value) != null)
            {
                sUrval = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colUrval].Value);
                //Fabricera bort alla whitespace som ev. finns i filen som inte syns i Excel.
                sUrval = System.Text.RegularExpressions.Regex.Replace(sUrval, @"\s+", "");
            }
            else
            {
                sUrval = string.Empty;
            }

            //Inaktivering
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colInaktivering].Value) != null)
            {
                sInaktivering = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colInaktivering].Value);
                //Fabricera bort alla whitespace som ev. finns i filen som inte syns i Excel.
                sInaktivering = System.Text.RegularExpressions.Regex.Replace(sInaktivering, @"\s+", "");
            }
            else
            {
                sInaktivering = string.Empty;
            }

            //Återlämna
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colÅterlämna].Value) != null)
            {
                sÅterlämna = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colÅterlämna].Value);
                //Fabricera bort alla whitespace som ev. finns i filen som inte syns i Excel.
                sÅterlämna = System.Text.RegularExpressions.Regex.Replace(sÅterlämna, @"\s+", "");
            }
            else
            {
                sÅterlämna = string.Empty;
            }

            //Funktionsområdets kod/beskrivning
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colFBkod].Value) != null)
            {
                sFBKod = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colFBkod].Value);
                sFBKod = sFBKod.Trim();
                sFBKod = sFBKod.ToUpper();
                // Uppercase is applied before removing whitespace, so "ab 12 " becomes "AB12"; the
                // Trim above is redundant with the full removal but harmless.
                sFBKod = System.Text.RegularExpressions.Regex.Replace(sFBKod, @"\s+", "");
            }
            else
            {
                sFBKod = string.Empty;
            }

            //Dokumentnummer
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colRitningsnummer].Value) != null)
            {

                sDokumentnummer = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colRitningsnummer].Value);
                sDokumentnummer = sDokumentnummer.Trim();
                sDokumentnummer = sDokumentnummer.ToUpper();
                // Here inner whitespace is collapsed to one space rather than removed, because
                // document numbers may contain meaningful spaces, e.g. " ab   12 " becomes "AB
                // 12".
                sDokumentnummer = System.Text.RegularExpressions.Regex.Replace(sDokumentnummer, @"\s+", " ");
            }
            else
            {
                sDokumentnummer = string.Empty;
            }

            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colFörrådsbeteckning].Value) != null)
            {
                sFbet = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colFörrådsbeteckning].Value);
                sFbet = sFbet.ToUpper();
                //Fabricera bort alla whitespace som ev. finns i filen som inte syns i Excel.
                sFbet = System.Text.RegularExpressions.Regex.Replace(sFbet, @"\s+", "");
            }
            else
            {
                sFbet = string.Empty;
            }

            //Ritningstyp - uppladdning direkt från BORIS-formulär
            if (System.Configuration.ConfigurationManager.AppSettings.Get("AppUsedIn") == "BORIS")
            {
                sRitningstyp = "0";
            }
            else
            {
                if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colRitningstyp].Value) != null)
                {
                    sRitningstyp = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colRitningstyp].Value);
                    //Fabricera bort alla whitespace som ev. finns i filen som inte syns i Excel.
                    sRitningstyp = System.Text.RegularExpressions.Regex.Replace(sRitningstyp, @"\s+", "");
                }
                else
                {
                    sRitningstyp = string.Empty;
                }
            }

            // Replaces column is cleaned the same way as the document number so the two can be
            // compared as equal strings.
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colErsätterFBkodRitningsnummer].Value) != null)
            {
                sErsätter = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colErsätterFBkodRitningsnummer].Value);
                sErsätter = sErsätter.Trim();
                sErsätter = sErsätter.ToUpper();
                sErsätter = System.Text.RegularExpressions.Regex.Replace(sErsätter, @"\s+", " ");
            }
            else
            {
                sErsätter = string.Empty;
            }

            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colBladnr].Value) != null)
            {
                sBladnummer = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colBladnr].Value);
                //Fabricera bort alla whitespace som ev. finns i filen som inte syns i Excel.
                sBladnummer = System.Text.RegularExpressions.Regex.Replace(sBladnummer, @"\s+", "");
            }
            else
            {
                sBladnummer = string.Empty;
            }

            //Dokumenttypkod
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colDokumenttypkod].Value) != null)
            {
                sDokumenttypkod = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colDokumenttypkod].Value);
                // Unlike most code fields this one is not uppercased, so letter case from the
                // sheet is kept.
                sDokumenttypkod = System.Text.RegularExpressions.Regex.Replace(sDokumenttypkod, @"\s+", "");
            }
            else
            {
                sDokumenttypkod = string.Empty;
            }

            //Bladbenämning
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colBladbenämning].Value) != null)
            {
                sBladbenämning = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colBladbenämning].Value);
                sBladbenämning = sBladbenämning.Trim();
                // Trim first, then collapse, so a title keeps single spaces between words but none
                // at the ends.
                sBladbenämning = System.Text.RegularExpressions.Regex.Replace(sBladbenämning, @"\s+", " ");
            }
            else
            {
                sBladbenämning = string.Empty;
            }

            //Version
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colVersion].Value) != null)
            {
                sVersion = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colVersion].Value);
                sVersion = sVersion.Trim();
                // Version is only trimmed and uppercased; inner whitespace is kept as typed.
                sVersion = sVersion.ToUpper();
            }
            else
            {
                sVersion = string.Empty;
            }

            //Versionsdatum
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colVersionsdatum].Value) != null)
            {
                // The date is taken as the cell's string form, so its format follows
                // Convert.ToString on the cell value under the current culture, not the display
                // format shown in Excel.
                sVersionsdatum = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colVersionsdatum].Value);
                //Fabricera bort alla whitespace som ev. finns i filen som inte syns i Excel.
                sVersionsdatum = System.Text.RegularExpressions.Regex.Replace(sVersionsdatum, @"\s+", "");
            }
            else
            {
                sVersionsdatum = string.Empty;
            }

            //Formatkod
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colFormatkod].Value) != null)
            {
                sFormatkod = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colFormatkod].Value);
                //Fabricera bort alla whitespace som ev. finns i filen som inte syns i Excel.
                sFormatkod = System.Text.RegularExpressions.Regex.Replace(sFormatkod, @"\s+", "");
            }
            else
            {
                sFormatkod = string.Empty;
            }

            //Försvarssekretess
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colFörsvarssekretess].Value) != null)
            {
                sFörsvarssekretess = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colFörsvarssekretess].Value);
                //Fabricera bort alla whitespace som ev. finns i filen som inte syns i Excel.
                sFörsvarssekretess = System.Text.RegularExpressions.Regex.Replace(sFörsvarssekretess, @"\s+", "");
            }
            else
            {
                sFörsvarssekretess = string.Empty;
            }

            //Affärssekretess
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colAffärssekretess].Value) != null)
            {
                sAffärssekretess = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colAffärssekretess].Value);
                //Fabricera bort alla whitespace som ev. finns i filen som inte syns i Excel.
                sAffärssekretess = System.Text.RegularExpressions.Regex.Replace(sAffärssekretess, @"\s+", "");
            }
            else
            {
                sAffärssekretess = string.Empty;
            }

            //Företagsintern
            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colFöretagsinternt].Value) != null)
            {
                sFöretagsinternt = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colFöretagsinternt].Value);
                //Fabricera bort alla whitespace som ev. finns i filen som inte syns i Excel.
                sFöretagsinternt = System.Text.RegularExpressions.Regex.Replace(sFöretagsinternt, @"\s+", "");
            }
            else
            {
                sFöretagsinternt = string.Empty;
            }

            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colTillhörighetFBet].Value) != null)
            {
                sObjektillhörighetFbet = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colTillhörighetFBet].Value);
                sObjektillhörighetFbet = sObjektillhörighetFbet.ToUpper();
                //Fabricera bort alla whitespace som ev. finns i filen som inte syns i Excel.
                sObjektillhörighetFbet = System.Text.RegularExpressions.Regex.Replace(sObjektillhörighetFbet, @"\s+", "");
            }
            else
            {
                sObjektillhörighetFbet = string.Empty;
            }

            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colBildfilnamn].Value) != null)
            {
                sBildfilnamn = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colBildfilnamn].Value);
                // The image file name is only trimmed; case and inner spaces are kept, since
                // changing them could change which file is referred to.
                sBildfilnamn = sBildfilnamn.Trim();
            }
            else
            {
                sBildfilnamn = string.Empty;
            }

            if (Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colÖverliggandeRitningar].Value) != null)
            {
                sÖverliggande = Convert.ToString(xlWorksheet.Cells[rowNr, Constants.colÖverliggandeRitningar].Value);
                sÖverliggande = sÖverliggande.Trim();
                sÖverliggande = sÖverliggande.ToUpper();
                // Parent reference gets the same normalisation as the document number so it can be
                // matched against other rows' numbers.
                sÖverliggande = System.Text.RegularExpressions.Regex.Replace(sÖverliggande, @"\s+", " ");
            }
            else
            {
                sÖverliggande = string.Empty;
            }

            // Starts empty; later validation is expected to fill this with error text for the row.
            sFeltext = string.Empty;
        } // END GALRIROExcelRow
    } // END CLASS GALRIROExcelRow
} // END NAMESPACE GALRIRO.helpClasses
