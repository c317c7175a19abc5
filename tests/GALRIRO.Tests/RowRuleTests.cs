/*
 * Checks how GALRIROExcelRow cleans and checks a sheet row. Read writes cell texts into row 2 of a
 * new workbook made through the Excel interop classes and builds the row from that sheet. Errors
 * starts from ValidRow, replaces one 1-based column, runs AnyErrors and returns sFeltext. The
 * cases pin the error text for each column, the rules that differ between BRA and BORIS, the
 * inactivation and return rows, and what CheckBildfilnamn accepts.
 */
using System.Reflection;
using GALRIRO.helpClasses;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace GALRIRO.Tests
{
    /// <summary>The checks of a sheet row, over rows read from a stand-in sheet by the GALRIROExcelRow constructor.</summary>
    public class RowRuleTests
    {
        /// <summary>
        /// Twenty-one cells that pass for both apps, in template order: FB-kod AB in column 4,
        /// version A in 9, Fbet in 16, image file in 17, Överliggande in 18 and Ersätter in 19.
        /// Columns 20 and 21 are empty.
        /// </summary>
        const string ValidRow = "|||AB|100-200|1|1|RIT|A|Plan 1|1|230115|1|||F1234-567890|a.tif|GH,900-1|CD,OLD-1||";

        /// <summary>Writes the '|'-parted cells into row 2 of a stand-in sheet and reads the row back.</summary>
        static GALRIROExcelRow Read(string cells)
        {
            // Each read gets a fresh application and workbook, and nothing is saved because the
            // application is never made visible.
            var app = new Excel.Application();
            app.Workbooks.Add(Missing.Value);
            Excel.Worksheet sheet = app.Worksheets["Sheet1"];
            string[] values = cells.Split('|');
            for (int column = 0; column < values.Length; column++)
                if (values[column].Length > 0) sheet.Cells[2, column + 1] = values[column];
            return new GALRIROExcelRow(sheet, 2);
        }

        /// <summary>The error text of the valid row with one cell changed, empty when AnyErrors finds none.</summary>
        static string Errors(string app, int column, string value)
        {
            TestHelpers.UseApp(app);
            string[] cells = ValidRow.Split('|');
            cells[column - 1] = value;
            GALRIROExcelRow row = Read(string.Join("|", cells));
            // C# evaluates arguments left to right, so sFeltext is read after AnyErrors has run.
            // The assertion ties a true result to a non-empty text.
            Assert.Equal(row.AnyErrors(), row.sFeltext.Length > 0);
            return row.sFeltext;
        }

        [Fact]
        public void ConstructorCleansTheCells()
        {
            TestHelpers.UseApp("BRA");
            // Cleaning differs by column. Urval, Ritningstyp and the titles are trimmed, and runs
            // of spaces inside become one ("  Plan   1 " gives "Plan 1"). FB-kod loses every space
            // ("  ab c " gives ABC), while Bladnr "00 1" gives 001. Fbet lists lose all spaces and
            // are upper-cased. Dokumenttypkod rIt and the file name keep their case.
            GALRIROExcelRow row = Read(" x |||  ab c |  ab   12  |2 |00 1|rIt|a b |  Plan   1 |||||| f1234 - 567890 , m2345678901 |  My File.tif | gh , 9  1 |cd , old   1|f1234-567890");
            Assert.Equal(new[] { "x", "", "", "ABC", "AB 12", "2", "001", "rIt", "A B", "Plan 1", "", "F1234-567890,M2345678901", "My File.tif", "GH , 9 1", "CD , OLD 1", "F1234-567890" },
                new[] { row.sUrval, row.sInaktivering, row.sÅterlämna, row.sFBKod, row.sDokumentnummer, row.sRitningstyp, row.sBladnummer, row.sDokumenttypkod,
                    row.sVersion, row.sBladbenämning, row.sFormatkod, row.sObjektillhörighetFbet, row.sBildfilnamn, row.sÖverliggande, row.sErsätter, row.sFbet });
        }

        /// <summary>
        /// Column 4 allows 2 to 5 characters, column 5 allows 3 to 27, and Bladnr at most five
        /// digits. Dokumenttypkod allows at most five characters and version at most six, and an
        /// empty version gives no error.
        /// </summary>
        [Theory]
        [InlineData(1, "2", "Urval ska anges med '1', 'x', 'X'  eller blankt.")]
        [InlineData(2, "2", "Inaktivering ska anges med '1', 'x', 'X'  eller blankt.")]
        [InlineData(3, "2", "Återlämna ska anges med '1', 'x', 'X'  eller blankt.")]
        [InlineData(4, "", "FBKod saknas.")]
        [InlineData(4, "ABCDEF", "FBKod ska vara 2-5 alfanumeriska tecken.")]
        [InlineData(5, "", "Ritningsnr/Dokumentnr saknas.")]
        [InlineData(5, "12", "Ritningsnr/Dokumentnr ska vara 3-27 alfanumeriska tecken.")]
        [InlineData(7, "", "Bladnummer saknas.")]
        [InlineData(7, "123456", "Bladnummer ska vara högst fem siffror.")]
        [InlineData(8, "", "Dokumenttypkod saknas.")]
        [InlineData(8, "ABCDEF", "Dokumenttypkod har fel längd, ska vara högst fem tecken.")]
        [InlineData(9, "ABCDEFG", "Version ska anges som det är skrivet i ritningsdokumentet, upp till sex tecken.")]
        [InlineData(9, "", "")]
        public void IdentityAndFlagColumns(int column, string value, string expected)
        {
            Assert.Equal(expected, Errors("BRA", column, value));
        }

        [Fact]
        public void InactivationAndReturnRowsSkipTheDrawingChecks()
        {
            TestHelpers.UseApp("BORIS");
            // An inactivation row, with 1 in column 2, passes under BORIS without title, format,
            // date or Fbet, and text in column 21, Egen kommentar, adds no error.
            GALRIROExcelRow inactivation = Read("|1||AB|100-200||1|RIT|C||||||||||||X1");
            Assert.False(inactivation.AnyErrors());
            // A return row, with x in column 3, still needs FB-kod and a valid number. Its two
            // errors are joined with a newline, while the drawing columns go unchecked.
            GALRIROExcelRow ret = Read("||x||12||1|RIT|C");
            Assert.True(ret.AnyErrors());
            Assert.Equal("FBKod saknas.\nRitningsnr/Dokumentnr ska vara 3-27 alfanumeriska tecken.", ret.sFeltext);
        }

        [Theory]
        [InlineData("BRA", 6, "7", "Tillåtna ritningstyper är 1-6.")]
        [InlineData("BORIS", 6, "7", "")]
        [InlineData("BORIS", 20, "F1234-56789", "Fbet ska ha formatet X9999999999 eller X9999-999999 där X är M eller F.")]
        [InlineData("BRA", 20, "F1234-56789", "")]
        [InlineData("BORIS", 14, "2", "Affärssekretess ska anges med '1', 'x', 'X', '0'  eller blankt.")]
        [InlineData("BORIS", 15, "2", "Företagsinternt ska anges med '1', 'x', 'X', '0'  eller blankt.")]
        [InlineData("BRA", 14, "2", "")]
        [InlineData("BRA", 13, "2", "Försvarssekretess ska anges med '1', 'x', 'X', '0'  eller blankt.")]
        public void RulesPerAppUsedIn(string app, int column, string value, string expected)
        {
            Assert.Equal(expected, Errors(app, column, value));
        }

        [Theory]
        [InlineData(19, "CD", "Ersätter ska ha formatet 'FBKod,Ritningsnr', där FBKod har 2-5 tecken och Ritningsnr har 3-27 tecken. Ex 'VMTRA,1234567'")]
        [InlineData(10, "", "Bladbenämning saknas.")]
        [InlineData(12, "230230", "Versionsdatum ska vara på formatet ÅÅMMDD.")]
        [InlineData(11, "", "Formatkod saknas.")]
        [InlineData(11, "A", "Formatkod ska vara 0,1,2,3,4,5,S eller X")]
        public void DrawingColumns(int column, string value, string expected)
        {
            Assert.Equal(expected, Errors("BRA", column, value));
        }

        [Theory]
        [InlineData(16, "", "Objektillhörighet Fbet saknas.")]
        [InlineData(16, "F1234-567890,M2345678901,", "")]
        [InlineData(16, "F1234-567890,,M2345678901", "Objekttillhörighet (fbet) ska ha formatet X9999999999 eller X9999-999999 där X är M eller F. Varje fbet separeras med ','-tecken.")]
        [InlineData(16, "F1234-567890,X1", "Objekttillhörighet (fbet) ska ha formatet X9999999999 eller X9999-999999 där X är M eller F. Varje fbet separeras med ','-tecken.")]
        [InlineData(17, "a.tif,b.tiff,", "")]
        [InlineData(17, "a.tif,dir/b.tif", "Bildfilnamn är felaktigt: Filnamn enligt Windows standard, utan bibliotek, är tillåtna. Maxlängd: 64 tecken varav filextension med högst 4 tecken. Flera separeras med ','.")]
        [InlineData(17, "a123456789b123456789c123456789d123456789e123456789f1234567890.tif,b.tif", "Bildfilnamn är för långt, högst 64 tecken är tillåtet.")]
        [InlineData(17, "plan", "Bildfilnamn är felaktigt: Filnamn enligt Windows standard, utan bibliotek, är tillåtna. Maxlängd: 64 tecken varav filextension med högst 4 tecken. Flera separeras med ','.")]
        [InlineData(18, "VMTRA,1234567,VMTRA,3456789", "")]
        [InlineData(18, "VMTRA,1234567,VMTRA", "Överliggande ska vara ett eller flera 'FBKod,Ritningsnr'-par där FBKod har 2-5 tecken och Ritningsnr har 3-27 tecken. Flera överliggande separeras med ','. Ex 'VMTRA,1234567,VMTRA,3456789'")]
        [InlineData(18, "V,1", "Överliggande ska ha formatet 'FBKod,Ritningsnr', där FBKod har 2-5 tecken och Ritningsnr har 3-27 tecken. Flera överliggande separeras med ','. Ex 'VMTRA,1234567,VMTRA,3456789'")]
        public void ListColumns(int column, string value, string expected)
        {
            Assert.Equal(expected, Errors("BRA", column, value));
        }

        [Theory]
        [InlineData("plan.tif", true)]
        [InlineData("plan.ab", true)]
        [InlineData("plan.a", false)]
        [InlineData("plan.abcde", false)]
        [InlineData("c:plan.tif", false)]
        public void CheckBildfilnamn(string name, bool expected)
        {
            Assert.Equal(expected, Read(ValidRow).CheckBildfilnamn(name));
        }
    }
}
