using System.Data;
using System.Windows.Forms;
using DBUtility;
using MiniExcelLibs;

namespace Utility
{
    public static class DataHelper
    {
        /// <summary>Saves the changes of all tables in one transaction (SqlServerHelper.UpdateDataSet), then accepts them; throws on failure.</summary>
        public static void UpdateDataTable(params DataTable[] dataTables)
        {
            using (DataSet dsCopy = new DataSet())
            {
                foreach (DataTable item in dataTables)
                {
                    if (item != null && item.GetChanges() != null) dsCopy.Tables.Add(item.GetChanges());
                }
                if (dsCopy.Tables.Count == 0) return;
                SqlServerHelper.UpdateDataSet(dsCopy);
            }
            AcceptDataChanges(null, dataTables);
        }

        public static void AcceptDataChanges(DataSet ds, params DataTable[] dataTables)
        {
            if (ds != null) ds.AcceptChanges();
            foreach (DataTable item in dataTables) if (item != null) item.AcceptChanges();
        }

        public static void RejectDataChanges(DataSet ds, params DataTable[] dataTables)
        {
            if (ds != null) ds.RejectChanges();
            foreach (DataTable item in dataTables) if (item != null) item.RejectChanges();
        }

        /// <summary>Copies the values of the columns both rows have.</summary>
        public static void CopyDataRowValue(DataRow target, DataRow source)
        {
            foreach (DataColumn column in target.Table.Columns)
            {
                if (!column.ReadOnly && source.Table.Columns.Contains(column.ColumnName))
                    target[column] = source[column.ColumnName];
            }
        }

        /// <summary>Asks for an .xlsx file and reads its first sheet, header row as column names; null when cancelled.</summary>
        public static DataTable GetExcel()
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = "Excel 文件(*.xlsx)|*.xlsx" })
            {
                if (dialog.ShowDialog() != DialogResult.OK) return null;
                return MiniExcel.QueryAsDataTable(dialog.FileName, true);
            }
        }
    }
}
