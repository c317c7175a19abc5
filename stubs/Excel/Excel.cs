// Stand-in for Excel: the members of Microsoft.Office.Interop.Excel that GALRIRO calls, and no more.
// Excel is a host program that is not served here, so the workbooks are kept and written by
// ClosedXML. Making the application visible saves each workbook that has no file yet as the first
// free BookN.xlsx in the working directory and prints its full path, which is how a workbook is
// shown to the user.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ClosedXML.Excel;

namespace Microsoft.Office.Interop.Excel
{
    public enum XlSearchOrder { xlByRows = 1, xlByColumns = 2 }

    public enum XlSearchDirection { xlNext = 1, xlPrevious = 2 }

    public enum XlVAlign { xlVAlignBottom = -4107 }

    public enum XlHAlign { xlHAlignLeft = -4131 }

    public class Application
    {
        internal readonly List<Workbook> books = new List<Workbook>();
        internal Workbook activeBook;
        private bool visible;

        public Application()
        {
            Workbooks = new Workbooks(this);
        }

        public Workbooks Workbooks { get; }

        public Sheets Worksheets => activeBook.Sheets;

        public Window ActiveWindow => new Window(activeBook);

        public bool UserControl { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (!value) return;
                foreach (Workbook book in books.Where(b => b.path == null))
                {
                    int n = 1;
                    while (File.Exists(Path.GetFullPath("Book" + n + ".xlsx"))) n++;
                    book.path = Path.GetFullPath("Book" + n + ".xlsx");
                    book.Save();
                    Console.WriteLine(book.path);
                }
            }
        }

        public void Quit()
        {
            Workbooks.Close();
        }
    }

    public class Workbooks
    {
        private readonly Application app;

        internal Workbooks(Application app)
        {
            this.app = app;
        }

        public Workbook Add(object Template)
        {
            var book = new XLWorkbook();
            book.Worksheets.Add("Sheet1");
            return new Workbook(app, book, null);
        }

        /// <summary>
        /// Only Filename is used here. ReadOnly, Password and every other argument are ignored,
        /// whereas Excel honours them.
        /// </summary>
        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password, object WriteResPassword,
            object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable, object Notify, object Converter,
            object AddToMru, object Local, object CorruptLoad)
        {
            return new Workbook(app, new XLWorkbook(Filename), Filename);
        }

        public void Close()
        {
            foreach (Workbook book in app.books.ToList()) book.Close(false, null, null);
        }
    }

    public class Workbook
    {
        internal readonly Application app;
        internal readonly XLWorkbook book;
        internal string path;
        internal IXLWorksheet activeSheet;

        internal Workbook(Application app, XLWorkbook book, string path)
        {
            this.app = app;
            this.book = book;
            this.path = path;
            activeSheet = book.Worksheets.First();
            app.books.Add(this);
            app.activeBook = this;
        }

        public Sheets Sheets => new Sheets(this);

        public void Save()
        {
            book.SaveAs(path);
        }

        /// <summary>Closes the workbook; what was not saved is dropped.</summary>
        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        {
            // SaveChanges and Filename are ignored, so nothing is saved here. Excel saves first
            // when SaveChanges is true.
            app.books.Remove(this);
            if (app.activeBook == this) app.activeBook = app.books.LastOrDefault();
            book.Dispose();
        }
    }

    public class Sheets
    {
        private readonly Workbook book;

        internal Sheets(Workbook book)
        {
            this.book = book;
        }

        /// <summary>The sheet of that name; throws when there is none.</summary>
        public dynamic this[object Index] => new Worksheet(book, book.book.Worksheet((string)Index));

        /// <summary>Adds a sheet before the active one, or after <paramref name="After"/>, and makes it active.</summary>
        public dynamic Add(object Before = null, object After = null, object Count = null, object Type = null)
        {
            // Before, Count and Type are ignored here. Excel places the sheet before Before and
            // adds Count sheets.
            var after = After as Worksheet;
            int position = after != null ? after.sheet.Position + 1 : book.activeSheet.Position;
            int n = 1;
            while (book.book.Worksheets.Contains("Sheet" + n)) n++;
            var sheet = new Worksheet(book, book.book.Worksheets.Add("Sheet" + n, position));
            sheet.Activate();
            return sheet;
        }
    }

    public interface _Worksheet
    {
        Range Cells { get; }

        Range get_Range(object Cell1);
    }

    public class Worksheet : _Worksheet
    {
        private readonly Workbook book;
        internal readonly IXLWorksheet sheet;

        internal Worksheet(Workbook book, IXLWorksheet sheet)
        {
            this.book = book;
            this.sheet = sheet;
        }

        public string Name
        {
            get { return sheet.Name; }
            set { sheet.Name = value; }
        }

        public Application Application => book.app;

        public Range Cells => new Range(sheet, null);

        public Range UsedRange => new Range(sheet, sheet.RangeUsed());

        public Range get_Range(object Cell1) => new Range(sheet, sheet.Range((string)Cell1));

        public void Activate()
        {
            book.activeSheet = sheet;
            book.app.activeBook = book;
            sheet.SetTabActive();
        }
    }

    public class Window
    {
        private readonly Workbook book;

        internal Window(Workbook book)
        {
            this.book = book;
        }

        public int SplitRow
        {
            get { return book.activeSheet.SheetView.SplitRow; }
            set { book.activeSheet.SheetView.SplitRow = value; }
        }

        public bool FreezePanes
        {
            set
            {
                // Setting false does nothing here, whereas Excel unfreezes the panes.
                if (value) book.activeSheet.SheetView.FreezeRows(SplitRow);
            }
        }
    }

    /// <summary>A range of one sheet; with no ClosedXML range it stands for all the sheet's cells.</summary>
    public class Range
    {
        private readonly IXLWorksheet sheet;
        private readonly IXLRange range;

        internal Range(IXLWorksheet sheet, IXLRange range)
        {
            this.sheet = sheet;
            this.range = range;
        }

        private IXLStyle Style => range == null ? sheet.Style : range.Style;

        public dynamic this[object RowIndex, object ColumnIndex]
        {
            get { return Cell(RowIndex, ColumnIndex); }
            set { Cell(RowIndex, ColumnIndex).Value = value; }
        }

        private Range Cell(object row, object column)
        {
            return new Range(sheet, sheet.Cell(Convert.ToInt32(row), Convert.ToInt32(column)).AsRange());
        }

        /// <summary>Null for an empty cell, else its string, number (double), bool or date.</summary>
        public dynamic Value
        {
            get
            {
                // Only the first cell is read. For a range of several cells, Excel gives a
                // two-dimensional array.
                XLCellValue value = range.FirstCell().Value;
                if (value.IsText) return value.GetText();
                if (value.IsNumber) return value.GetNumber();
                if (value.IsBoolean) return value.GetBoolean();
                if (value.IsDateTime) return value.GetDateTime();
                return null;
            }
            set
            {
                object content = value;
                range.FirstCell().Value = content == null || "".Equals(content) ? Blank.Value : XLCellValue.FromObject(content);
            }
        }

        public object get_Value(object RangeValueDataType) => Value;

        public int Row => range.RangeAddress.FirstAddress.RowNumber;

        public int Column => range.RangeAddress.FirstAddress.ColumnNumber;

        public Font Font => new Font(Style.Font);

        public Range Rows => this;

        public Range Columns => this;

        /// <summary>
        /// Returns the range itself rather than its whole columns, as Excel does.
        /// </summary>
        public Range EntireColumn => this;

        public int Orientation
        {
            set { Style.Alignment.TextRotation = value; }
        }

        public XlVAlign VerticalAlignment
        {
            // The given value is ignored and bottom alignment is always set, whereas Excel applies
            // the value passed.
            set { Style.Alignment.Vertical = XLAlignmentVerticalValues.Bottom; }
        }

        public XlHAlign HorizontalAlignment
        {
            // The given value is ignored and left alignment is always set, whereas Excel applies
            // the value passed.
            set { Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Left; }
        }

        public bool WrapText
        {
            set { Style.Alignment.WrapText = value; }
        }

        public string NumberFormat
        {
            set { Style.NumberFormat.Format = value; }
        }

        /// <summary>Hides or shows the whole columns of the range.</summary>
        public bool Hidden
        {
            set
            {
                foreach (IXLRangeColumn column in range.Columns())
                {
                    if (value) column.WorksheetColumn().Hide();
                    else column.WorksheetColumn().Unhide();
                }
            }
        }

        public double ColumnWidth
        {
            set
            {
                foreach (IXLRangeColumn column in range.Columns()) column.WorksheetColumn().Width = value;
            }
        }

        public void AutoFit()
        {
            foreach (IXLRangeColumn column in range.Columns()) column.WorksheetColumn().AdjustToContents();
        }

        public Comment AddComment(string Text)
        {
            IXLComment comment = range.FirstCell().CreateComment();
            comment.AddText(Text);
            return new Comment(comment);
        }

        /// <summary>
        /// Finds "*" searching backwards: the last cell holding a value, by rows or by columns, or
        /// null on a sheet with none.
        /// </summary>
        public Range Find(object What, object After, object LookIn, object LookAt, XlSearchOrder SearchOrder,
            XlSearchDirection SearchDirection, object MatchCase, object MatchByte, object SearchFormat)
        {
            // What, After, SearchDirection and the match options are ignored, so the last used
            // cell comes back whatever is sought. Excel searches for What.
            IEnumerable<IXLCell> cells = sheet.CellsUsed(XLCellsUsedOptions.Contents);
            IXLCell last = SearchOrder == XlSearchOrder.xlByRows
                ? cells.OrderBy(c => c.Address.RowNumber).ThenBy(c => c.Address.ColumnNumber).LastOrDefault()
                : cells.OrderBy(c => c.Address.ColumnNumber).ThenBy(c => c.Address.RowNumber).LastOrDefault();
            return last == null ? null : new Range(sheet, last.AsRange());
        }
    }

    public class Font
    {
        private readonly IXLFont font;

        internal Font(IXLFont font)
        {
            this.font = font;
        }

        public bool Bold
        {
            set { font.Bold = value; }
        }
    }

    public class Comment
    {
        private readonly IXLComment comment;

        internal Comment(IXLComment comment)
        {
            this.comment = comment;
        }

        public Shape Shape => new Shape(comment);
    }

    public class Shape
    {
        private readonly IXLComment comment;

        internal Shape(IXLComment comment)
        {
            this.comment = comment;
        }

        public TextFrame TextFrame => new TextFrame(comment);
    }

    public class TextFrame
    {
        private readonly IXLComment comment;

        internal TextFrame(IXLComment comment)
        {
            this.comment = comment;
        }

        public bool AutoSize
        {
            set { comment.Style.Alignment.AutomaticSize = value; }
        }
    }
}
