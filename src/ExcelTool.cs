using NetOffice.ExcelApi;
using System;

namespace Excelエビデンスくん
{
    public class ExcelTool
    {
        /// <summary>
        /// Turns a zero-based column index into its letter name: 0 gives "A", 25 "Z", 26 "AA". The
        /// index must not be negative.
        /// </summary>
        public string GetColumnName(int index)
        {
            string name = "";
            var column = index;
            while (true)
            {
                // IndexからToCharで変換後、Columnへ加算
                name = Convert.ToChar(column % 26 + 65) + name;
                // Subtracting one makes this base 26 with no zero digit. For 27: 27 % 26 gives
                // "B", then 0 gives "A", so "AB".
                column = column / 26 - 1;
                if (column == -1) break;
            }
            return name;
        }

        /// <summary>
        /// 行コピー
        /// </summary>
        /// <param name="workSheet"></param>
        /// <param name="copyRowAddress"></param>
        /// <param name="pasteRowAddress"></param>
        public void CopyRow(Worksheet workSheet, string copyRowAddress, string pasteRowAddress)
        {
            // コピー対象
            workSheet.Select();
            workSheet.Rows[copyRowAddress].Copy();

            // 貼り付け先
            workSheet.Select();
            // Range.Select only works on the active sheet, so the sheet is selected first. Paste
            // then writes into this selected row.
            workSheet.Rows[pasteRowAddress].Select();
            workSheet.Paste();
        }

        /// <summary>
        /// シート名からシート取得
        /// </summary>
        /// <param name="workBook"></param>
        /// <param name="sheetName"></param>
        /// <returns></returns>
        public Worksheet GetWorksheet(Workbook workBook, string sheetName)
        {
            // Worksheets is one-based. The first exact, case-sensitive name match wins, and no
            // match throws.
            for (int i = 1; i <= workBook.Worksheets.Count; i++)
            {
                Worksheet worksheet = (Worksheet)workBook.Worksheets[i];

                //シート名が合致していたらシートを返す
                if (worksheet.Name == sheetName)
                {
                    return worksheet;
                }
            }
            throw new Exception($"Worksheet取得失敗(シート名:{sheetName})");
        }

        public void ExcelBeginUpdate(Application excelApplication)
        {
            excelApplication.ScreenUpdating = false;
            excelApplication.Visible = false;
            excelApplication.DisplayAlerts = false;
        }

        public void ExcelSave(Application excelApplication, Workbook workBook, string saveFilePath)
        {
            excelApplication.ScreenUpdating = true;
            workBook.SaveAs(saveFilePath);
        }

        public void Preview(Application excelApplication, Workbook workBook)
        {
            excelApplication.Visible = true;
            excelApplication.WindowState = NetOffice.ExcelApi.Enums.XlWindowState.xlMaximized;
        }
    }
}
