/************************************
 * Stand-in for the Excel interop types that GGAInfoBLL.Write2XLS uses.
 * No package serves Microsoft.Office.Interop.Excel here and Excel is a host program,
 * so these plain classes only let the code compile and run: they write no file.
 * ***********************************/
namespace Microsoft.Office.Interop.Excel
{
    public enum XlSaveAsAccessMode
    {
        xlExclusive = 3
    }

    public class Range
    {
        public object this[object RowIndex, object ColumnIndex]
        {
            // This stub drops every assigned cell value, whereas in Excel the value lands in the
            // sheet.
            set { }
        }
    }

    public class Worksheet
    {
        public Range Cells { get; } = new Range();
    }

    public class Workbook
    {
        public object ActiveSheet { get; } = new Worksheet();

        /// <summary>
        /// This stub writes no file, whereas Excel saves the workbook here.
        /// </summary>
        public void SaveAs(object Filename, object FileFormat, object Password, object WriteResPassword,
            object ReadOnlyRecommended, object CreateBackup, XlSaveAsAccessMode AccessMode, object ConflictResolution,
            object AddToMru, object TextCodepage, object TextVisualLayout, object Local)
        { }

        public void Close(object SaveChanges, object Filename, object RouteWorkbook)
        { }
    }

    public class Workbooks
    {
        private Workbook workbook = new Workbook();

        public Workbook this[int Index]
        {
            get { return workbook; }
        }

        public Workbook Add(object Template)
        {
            return workbook;
        }

        public Workbook Open(string Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter,
            object Editable, object Notify, object Converter, object AddToMru)
        {
            return workbook;
        }
    }

    public class ApplicationClass
    {
        public Workbooks Workbooks { get; } = new Workbooks();
        public Range Cells { get; } = new Range();
        public bool DisplayAlerts { get; set; }
        public bool AlertBeforeOverwriting { get; set; }

        public Workbook ActiveWorkbook
        {
            get { return Workbooks[1]; }
        }

        public void Quit()
        { }
    }
}
