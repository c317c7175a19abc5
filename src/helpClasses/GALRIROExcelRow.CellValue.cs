using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel;

namespace GALRIRO.helpClasses
{
  partial class GALRIROExcelRow
  {
    /// <summary>getExcelCellValue</summary>
    /// <param name="pxlWorkSheet">Arbetsblad i Excel</param>
    /// <param name="iRow">Radnummer i cellen som ska läsas</param>
    /// <param name="sColumn">Kolumnbokstaven i den cell som ska läsas</param>
    /// <returns>string som representerar det som står i den sökta excelcellen</returns>
    string getExcelCellValue(Excel._Worksheet pxlWorkSheet, int iRow, string sColumn)
    {
      try
      {
        string sCell = sColumn + iRow.ToString();
        // An empty cell gives a null value, so ToString throws; the catch turns that into a
        // warning and an empty string. The cell address is built A1-style, e.g. column "C" and row
        // 12 give "C12".
        return pxlWorkSheet.get_Range(sCell).get_Value(Type.Missing).ToString().Trim();
      }
      catch (Exception ex)
      {
        // The user sees this dialog once per failing cell, and the caller still gets a usable
        // empty string.
        MessageBox.Show("Kolumn " + sColumn + " på rad " + iRow.ToString() + " är troligtvis tom eller innehåller ogiltig data (" + ex.Message + ") !", "Fel i transaktionsposter på rad " + iRow.ToString());
        return "";
      }
    }
  }
}
