/*
 * Exports the rows of the main form's grid either into a copy of an Excel workbook template
 * through NetOffice automation or into an HTML page built from a template file. Both exporters
 * read each grid row cell by cell in a fixed column order, and the first column's number also
 * names the screenshot files in the work folder. The Excel path opens the template, adds an info
 * sheet, and fills the sheet named template from its named ranges. For each row it places a scaled
 * screenshot and a rectangle at the click point, then saves, retrying the whole Excel session up
 * to three times. The same file also holds the entry point that opens the main form.
 */
using BrarovexSoftwareCore;
using NetOffice.ExcelApi;
using NetOffice.ExcelApi.Enums;
using NetOffice.OfficeApi.Enums;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Application = NetOffice.ExcelApi.Application;

namespace Excelエビデンスくん
{
    /// <summary>
    /// 出力クラス
    /// </summary>
    public class Output
    {
        #region "リスト出力"

        /// <summary>
        /// Excel出力
        /// </summary>
        /// <param name="frm">メイン画面</param>
        /// <param name="templateFilePath">テンプレートファイルパス</param>
        /// <param name="saveFilePath">保存先ファイルパス</param>
        /// <returns></returns>
        public bool OutputExcel(FormMain frm, string templateFilePath, string saveFilePath)
        {
            var workPath = GetPath.GetWorkPath();
            var tool = new ExcelTool();
            var result = false;

            // The whole Excel session is retried up to three times: a failed attempt is dropped
            // silently and the next one starts after a two-second pause, and only the third
            // failure shows the error and returns false.
            for (int retryCount = 0; retryCount < 3; retryCount++)
            {
                // After a success the loop stops here rather than on its condition, so a
                // successful attempt never opens another Excel instance.
                if (result) { break; }
                if (retryCount > 0) { Thread.Sleep(2 * 1000); }
                // Each attempt gets a fresh Excel process, and the finally block quits it whether
                // the attempt succeeded or threw, so a half-filled book is discarded before the
                // next try.
                using (var app = new Application())
                {
                    try
                    {
                        #region "EXCELオブジェクト作成"

                        tool.ExcelBeginUpdate(app);
                        var book = app.Workbooks.Open(templateFilePath);

                        // The info sheet is added to the template book and records the program
                        // name, the export time and the assembly version as major.minor.build, for
                        // example 1.2.3.
                        var newSheet = (Worksheet)book.Sheets.Add();
                        newSheet.Name = "出力情報";
                        newSheet.Range("A1").Value = Const.PROGRAM_NAME;
                        newSheet.Range("A2").Value = "出力日";
                        newSheet.Range("B1").ColumnWidth = 20;
                        newSheet.Range("B2").Value = DateTime.Now.ToString(Const.DATETIME_FORMAT);
                        newSheet.Range("A3").Value = "バージョン";
                        var version = Assembly.GetExecutingAssembly().GetName().Version;
                        newSheet.Range("B3").Value = string.Format("{0}.{1}.{2}", version.Major, version.Minor, version.Build);

                        // The data goes to the sheet named template; each named range below marks
                        // the first data row for one field, and grid row cnt lands cnt rows below
                        // it.
                        var sheet = tool.GetWorksheet(book, "template");

                        var rangeNo = sheet.Range("No");
                        var rangeScreen = sheet.Range("画面");
                        var rangeMemo = sheet.Range("メモ");
                        var rangeClickPositionX = sheet.Range("クリック位置X");
                        var rangeClickPositionY = sheet.Range("クリック位置Y");
                        var rangeClickType = sheet.Range("操作区分");
                        var rangeExePath = sheet.Range("EXEパス");

                        // The template row is copied down so that every grid row has a prepared
                        // row; with No at row 5 and 3 grid rows, lastRow is 7 and the spans passed
                        // are 5:5 and 5:7.
                        int lastRow = rangeNo.Row + frm.DgvList.Rows.Count - 1;
                        tool.CopyRow(sheet, rangeNo.Row + ":" + rangeNo.Row, rangeNo.Row + ":" + lastRow);

                        #endregion

                        int cnt = 0;
                        foreach (DataGridViewRow dgvRow in frm.DgvList.Rows.Cast<DataGridViewRow>())
                        {
                            int col = 0;
                            string no = "";
                            string imagePath = "";
                            string memo = "";
                            float clickPositionX = 0;
                            float clickPositionY = 0;
                            // The Org copies keep the click point as it stood in the grid; the
                            // plain values are later scaled with the picture to place the marker,
                            // while the sheet receives the unscaled ones.
                            float clickPositionOrgX = clickPositionX;
                            float clickPositionOrgY = clickPositionY;
                            string clickType = "";
                            string exePath = "";
                            // Picture size starts at 1 so that the ratio divisions below stay
                            // finite if a row has no image column.
                            float pictureWidth = 1;
                            float pictureHeight = 1;

                            #region "データ値取得"

                            // Cells are matched by position, not by name: column 1 builds its
                            // image path from the number read in column 0, so the order must stay
                            // No, image, memo, click X, click Y, operation type, EXE path; further
                            // columns are ignored.
                            foreach (DataGridViewCell cell in dgvRow.Cells.Cast<DataGridViewCell>())
                            {
                                switch (col)
                                {
                                    case 0: no = ((DataGridViewTextBoxCell)cell).Value.ToString(); break;
                                    case 1:
                                        // The pasted image is the work folder's <no>_org.png, and
                                        // its pixel size becomes the starting picture size.
                                        imagePath = string.Format("{0}{1}_org.png", workPath, no);
                                        var bmp = SYTATIAFile.GetBitmap(imagePath);
                                        pictureWidth = bmp.Width;
                                        pictureHeight = bmp.Height;
                                        break;
                                    case 2: memo = ((DataGridViewTextBoxCell)cell).Value.ToString(); break;
                                    case 3: clickPositionX = ((DataGridViewTextBoxCell)cell).Value.ConvertNullToZero(); clickPositionOrgX = clickPositionX; break;
                                    case 4: clickPositionY = ((DataGridViewTextBoxCell)cell).Value.ConvertNullToZero(); clickPositionOrgY = clickPositionY; break;
                                    case 5: clickType = ((DataGridViewTextBoxCell)cell).Value.ConvertNullToSpace(); break;
                                    case 6: exePath = ((DataGridViewTextBoxCell)cell).Value.ToString(); break;
                                }
                                col++;
                            }

                            sheet.Range(tool.GetColumnName(rangeNo.Column - 1) + (rangeNo.Row + cnt)).Value = no;

                            #endregion

                            #region "画像貼り付け"

                            var pictureRange = sheet.Range(tool.GetColumnName(rangeScreen.Column - 1) + (rangeScreen.Row + cnt));
                            // The picture is inserted at its file size, 5 points in from the
                            // target cell's top-left corner, and is resized below.
                            var pictureShape = sheet.Shapes.AddPicture(imagePath, MsoTriState.msoFalse, MsoTriState.msoTrue
                                , float.Parse(pictureRange.Left.ToString()) + 5, float.Parse(pictureRange.Top.ToString()) + 5
                                , pictureWidth, pictureHeight);
                            pictureShape.Name = "画面キャプチャ_" + no;

                            //セルサイズ比
                            var hikakuWidth = (double)pictureRange.Width / pictureWidth;
                            var hikakuHeight = (double)pictureRange.Height / pictureHeight;
                            // Shrinking happens only when the picture is larger than the cell in
                            // some direction, and both directions use the smaller ratio so the
                            // aspect ratio is kept; for a 400x300 cell and an 800x400 picture the
                            // ratios are 0.5 and 0.75, ex is 0.5, and the picture becomes 400x200.
                            if (hikakuWidth < 1 || hikakuHeight < 1)
                            {
                                //大きすぎる場合、より小さい比率に合わせる
                                var ex = Math.Min(hikakuWidth, hikakuHeight);
                                //ただし、Xが横幅または縦幅と比率を合わせる場合に限る
                                if (hikakuWidth < 1 || Math.Abs(hikakuWidth - hikakuHeight) < 1)
                                {
                                    // A dimension is scaled when its own ratio is below 1 or when
                                    // the two ratios differ by less than 1; a 400x300 cell and a
                                    // 300x600 picture give 1.33 and 0.5, which differ by 0.83, so
                                    // the width scales to 150 along with the height to 300.
                                    pictureWidth = (float)(pictureWidth * ex);
                                    // The click offset shrinks by the same factor and then moves
                                    // 10 points toward the picture's origin; for example, a click
                                    // X of 100 with ex 0.5 becomes 40.
                                    clickPositionX = (float)(clickPositionX * ex) - 10;
                                }
                                //ただし、Yが横幅または縦幅と比率を合わせる場合に限る
                                if (hikakuHeight < 1 || Math.Abs(hikakuWidth - hikakuHeight) < 1)
                                {
                                    pictureHeight = (float)(pictureHeight * ex);
                                    clickPositionY = (float)(clickPositionY * ex) - 10;
                                }
                            }

                            // The shape ends 10 points smaller than the computed size and is
                            // centred horizontally in the cell: with a 400-point cell and a
                            // 400-point picture, the width becomes 390 and Left moves right by 5.
                            pictureShape.Width = pictureWidth - 10;
                            pictureShape.Height = pictureHeight - 10;
                            pictureShape.Left += (float)((double)pictureRange.Width - pictureShape.Width) / 2;
                            // xlMoveAndSize makes the picture follow its cells when rows or
                            // columns are resized or moved.
                            pictureShape.Placement = XlPlacement.xlMoveAndSize;

                            // The 30x10 rectangle marks the click point and is placed from the
                            // picture's final top-left corner using the scaled offsets; it has no
                            // fill, only an outline.
                            var clickShape = sheet.Shapes.AddShape(MsoAutoShapeType.msoShapeRectangle
                                , pictureShape.Left + clickPositionX, pictureShape.Top + clickPositionY
                                , 30, 10);
                            clickShape.Fill.Visible = MsoTriState.msoFalse;
                            clickShape.Line.Visible = MsoTriState.msoTrue;
                            clickShape.Line.ForeColor.RGB = 255;
                            clickShape.Line.Transparency = 0;
                            clickShape.Placement = XlPlacement.xlMoveAndSize;

                            #endregion

                            #region "情報書込み"

                            sheet.Range(tool.GetColumnName(rangeMemo.Column - 1) + (rangeMemo.Row + cnt)).Value = memo;

                            // The unscaled grid values are written here, so the sheet shows the
                            // coordinates as they stood in the grid rather than the drawing
                            // offsets.
                            sheet.Range(tool.GetColumnName(rangeClickPositionX.Column - 1) + (rangeClickPositionX.Row + cnt)).Value = clickPositionOrgX;
                            sheet.Range(tool.GetColumnName(rangeClickPositionY.Column - 1) + (rangeClickPositionY.Row + cnt)).Value = clickPositionOrgY;

                            sheet.Range(tool.GetColumnName(rangeClickType.Column - 1) + (rangeClickType.Row + cnt)).Value = clickType;
                            sheet.Range(tool.GetColumnName(rangeExePath.Column - 1) + (rangeExePath.Row + cnt)).Value = exePath;

                            cnt++;

                            #endregion
                        }

                        // A1 of the template sheet is selected before ExcelSave writes the book to
                        // saveFilePath.
                        sheet.Range("A1").Select();
                        tool.ExcelSave(app, book, saveFilePath);
                        result = true;
                    }
                    catch (Exception ex)
                    {
                        // Only the last of the three attempts reports the error; earlier
                        // exceptions fall through to the finally block and the next pass of the
                        // loop.
                        if (retryCount == 2)
                        {
                            SYTATIAMsg.Err("出力中にエラーが発生しました。\r\n他のExcelファイルが開いている場合は終了してから再度実行してください。\r\nExcelを終了後もこのメッセージが表示される場合は、パソコンを再起動して再度実行してください", ex, MessageBoxButtons.OK);
                            return false;
                        }
                    }
                    finally
                    {
                        // Errors from Quit and Dispose are swallowed so that cleaning up a broken
                        // Excel instance cannot replace the attempt's outcome or stop the retry.
                        try { app.Quit(); app.Dispose(); } catch { }
                    }
                } //using
            }
            return result;
        }

        #endregion

        #region "Html出力"

        /// <summary>
        /// Html出力
        /// </summary>
        /// <param name="frm"></param>
        /// <param name="templateFilePath"></param>
        /// <param name="saveFilePath"></param>
        /// <param name="saveImgPath"></param>
        /// <returns></returns>
        public bool OutputHtml(FormMain frm, string templateFilePath, string saveFilePath, string saveImgPath)
        {
            var htmlStr = "";

            #region "テンプレートHTML読込"

            // The template is opened with FileShare.ReadWrite, so it can be read even while
            // another process holds it open for writing, and it is decoded as UTF-8.
            using (var fs = new FileStream(templateFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var sr = new StreamReader(fs, Encoding.UTF8))
            {
                htmlStr = sr.ReadToEnd();
            }

            #endregion

            #region "リストHTML作成"

            var sb = new StringBuilder(10000);
            var workPath = GetPath.GetWorkPath();

            // Each grid row becomes one tr element whose td cells follow the same positional
            // column order as the Excel export, each tagged with a class for its field.
            foreach (DataGridViewRow dgvRow in frm.DgvList.Rows.Cast<DataGridViewRow>())
            {
                int col = 0;
                string no = "";
                sb.Append("<tr>");
                foreach (DataGridViewCell cell in dgvRow.Cells.Cast<DataGridViewCell>())
                {
                    switch (col)
                    {
                        case 0:
                            no = ((DataGridViewTextBoxCell)cell).Value.ToString();
                            sb.Append("<td class=\"no\">").Append(no).Append("</td>");
                            break;
                        case 1:
                            // Both <no>.png and <no>_org.png are copied from the work folder into
                            // saveImgPath; File.Copy without overwrite throws if a file of that
                            // name already exists, and the exception leaves this method.
                            var imageName = string.Format("{0}.png", no);
                            var imageOrgName = string.Format("{0}_org.png", no);
                            var imagePath = string.Format("{0}{1}", workPath, imageName);
                            var imageOrgPath = string.Format("{0}{1}", workPath, imageOrgName);
                            File.Copy(imagePath, Path.Combine(saveImgPath, Path.GetFileName(imagePath)));
                            File.Copy(imageOrgPath, Path.Combine(saveImgPath, Path.GetFileName(imageOrgPath)));
                            // The img sources are relative Image/<name> paths, so the page finds
                            // the copies only when saveImgPath is the Image folder beside
                            // saveFilePath.
                            sb.Append("<td class=\"image\">"
                                 + string.Format("<img src=\"Image/{0}\">", imageName)
                                 + string.Format("<img class=\"imageOrg\" src=\"Image/{0}\">", imageOrgName)
                                 + "</td>");
                            break;
                        case 2:
                            var memo = ((DataGridViewTextBoxCell)cell).Value.ToString();
                            sb.Append("<td class=\"memo\">").Append(memo).Append("</td>");
                            break;
                        case 3:
                            var clickPositionX = ((DataGridViewTextBoxCell)cell).Value.ConvertNullToSpace();
                            sb.Append("<td class=\"clickX\">").Append(clickPositionX).Append("</td>");
                            break;
                        case 4:
                            var clickPositionY = ((DataGridViewTextBoxCell)cell).Value.ConvertNullToSpace();
                            sb.Append("<td class=\"clickY\">").Append(clickPositionY).Append("</td>");
                            break;
                        case 5:
                            var clickType = ((DataGridViewTextBoxCell)cell).Value.ConvertNullToSpace();
                            sb.Append("<td class=\"clickType\">").Append(clickType).Append("</td>");
                            break;
                        case 6:
                            var exePath = ((DataGridViewTextBoxCell)cell).Value.ToString();
                            sb.Append("<td class=\"exePath\">").Append(exePath).Append("</td>");
                            break;
                    }
                    col++;
                }
                sb.Append("</tr>");
            }

            #endregion

            #region "テンプレートHTMLとリストHTMLの結合と保存"

            // Every occurrence of the marker comment in the template is replaced by the row
            // markup; a template without the marker is saved unchanged apart from the line break
            // that WriteLine adds.
            htmlStr = htmlStr.Replace(@"<!--【HTML書換目印】-->", sb.ToString());

            // The output file is overwritten rather than appended to and is written as UTF-8 with
            // a byte order mark.
            using (var sw = new StreamWriter(saveFilePath, false, Encoding.UTF8))
            {
                sw.WriteLine(htmlStr);
            }

            #endregion

            // This method has no retry and no catch, so it only ever returns true, and any failure
            // reaches the caller as an exception.
            return true;
        }

        #endregion
    }

    static class Program
    {
        /// <summary>
        /// アプリケーションのメイン エントリ ポイントです。
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Visual styles and the text rendering default must be set before the first form is
            // created; Run then blocks until FormMain closes.
            System.Windows.Forms.Application.EnableVisualStyles();
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            System.Windows.Forms.Application.Run(new FormMain());
        }
    }
}
