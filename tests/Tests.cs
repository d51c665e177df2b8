using BrarovexSoftwareCore;
using OfficeOpenXml;
using OfficeOpenXml.Drawing;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Excelエビデンスくん.Tests
{
    public class Tests
    {
        private static readonly string baseDir = AppDomain.CurrentDomain.BaseDirectory;

        #region "出力"

        /// <summary>
        /// 2行の一覧と、その画面キャプチャ(400x300)を作業フォルダーに用意したメイン画面
        /// </summary>
        private static FormMain CreateForm()
        {
            var frm = new FormMain();
            for (int no = 1; no <= 2; no++)
            {
                using (var bmp = new Bitmap(400, 300))
                {
                    bmp.Save(GetPath.GetWorkPath() + no + "_org.png");
                    bmp.Save(GetPath.GetWorkPath() + no + ".png");
                }
                frm.DgvList.Rows.Add(no, null, "メモ" + no, 10 * no, 20 * no, "VK_LBUTTON(1)", "/usr/bin/app" + no);
            }
            return frm;
        }

        private static string CreateOutputFolder()
        {
            var path = Path.Combine(baseDir, Const.output, Guid.NewGuid().ToString());
            Directory.CreateDirectory(Path.Combine(path, "Image"));
            return path;
        }

        [Fact]
        public void Excel出力_テンプレートの名前の行から各行の値と画像と枠を書く()
        {
            var saveFilePath = Path.Combine(CreateOutputFolder(), "out.xlsx");
            using (var frm = CreateForm())
            {
                Assert.True(new Output().OutputExcel(frm, Path.Combine(baseDir, Const.template, "template.xlsx"), saveFilePath));
            }

            using (var package = new ExcelPackage(new FileInfo(saveFilePath)))
            {
                Assert.Equal("出力情報", package.Workbook.Worksheets[1].Name);
                var sheet = package.Workbook.Worksheets["template"];
                var names = package.Workbook.Names;
                string Text(string name, int i) => sheet.Cells[names[name].Start.Row + i, names[name].Start.Column].Text;
                var pictures = sheet.Drawings.OfType<ExcelPicture>().ToList();
                var shapes = sheet.Drawings.OfType<ExcelShape>().ToList();
                Assert.Equal(2, pictures.Count);
                Assert.Equal(2, shapes.Count);
                for (int i = 0; i < 2; i++)
                {
                    var no = i + 1;
                    Assert.Equal(new[] { $"{no}", $"メモ{no}", $"{10 * no}", $"{20 * no}", "VK_LBUTTON(1)", $"/usr/bin/app{no}" },
                        new[] { "No", "メモ", "クリック位置X", "クリック位置Y", "操作区分", "EXEパス" }.Select(name => Text(name, i)));

                    // 画像はその行の画面セルに収まり、枠は画像の上
                    var row = names["画面"].Start.Row - 1 + i;
                    Assert.Equal($"画面キャプチャ_{no}", pictures[i].Name);
                    Assert.Equal(new[] { row, row, names["画面"].Start.Column - 1 },
                        new[] { pictures[i].From.Row, pictures[i].To.Row, pictures[i].From.Column });
                    Assert.Equal(row, shapes[i].From.Row);
                    var line = shapes[i].Border.Fill.Color;
                    Assert.Equal((255, 0, 0), (line.R, line.G, line.B));
                }
            }
        }

        [Fact]
        public void HTML出力_各行と画像をImageフォルダーに書く()
        {
            var path = CreateOutputFolder();
            using (var frm = CreateForm())
            {
                // 2行目はクリック位置Xと操作区分が空
                frm.DgvList.Rows[1].Cells[3].Value = null;
                frm.DgvList.Rows[1].Cells[5].Value = null;
                Assert.True(new Output().OutputHtml(frm, Path.Combine(baseDir, Const.template, "template.html"),
                    Path.Combine(path, "index.html"), Path.Combine(path, "Image")));
            }

            var html = File.ReadAllText(Path.Combine(path, "index.html"));
            Assert.Contains("<td class=\"memo\">メモ1</td>", html);
            Assert.Contains("<td class=\"exePath\">/usr/bin/app2</td>", html);
            Assert.Contains("<td class=\"clickX\"></td><td class=\"clickY\">40</td><td class=\"clickType\"></td>", html);
            Assert.Contains("<img src=\"Image/2.png\">", html);
            Assert.Equal(new[] { "1.png", "1_org.png", "2.png", "2_org.png" },
                Directory.GetFiles(Path.Combine(path, "Image")).Select(Path.GetFileName).OrderBy(name => name, StringComparer.Ordinal));
        }

        [Fact]
        public void 列名_0始まりの番号をExcelの列名にする()
        {
            Assert.Equal(new[] { "A", "Z", "AA", "ZZ", "AAA" }, new[] { 0, 25, 26, 701, 702 }.Select(new ExcelTool().GetColumnName));
        }

        #endregion

        #region "記録"

        private static void Xdotool(string arguments)
        {
            using (var process = Process.Start("xdotool", arguments)) { process.WaitForExit(10000); }
        }

        /// <summary>
        /// ボタンを押している間と離した後、画面のメッセージを処理する(記録のタイマーが動く)
        /// </summary>
        private static void Click(int x, int y)
        {
            Xdotool($"mousemove {x} {y} mousedown 1");
            for (int i = 0; i < 50; i++) { System.Windows.Forms.Application.DoEvents(); Thread.Sleep(10); }
            Xdotool("mouseup 1");
            for (int i = 0; i < 20; i++) { System.Windows.Forms.Application.DoEvents(); Thread.Sleep(10); }
        }

        [Fact]
        public void 記録_他のプログラムのクリックだけを画面キャプチャと共に一覧に追加する()
        {
            var workPath = GetPath.GetWorkPath();
            File.Delete(workPath + "1.png");
            File.Delete(workPath + "1_org.png");
            using (var other = Process.Start("xlogo", "-geometry 200x200+0+0"))
            using (var frm = new FormMain { StartPosition = FormStartPosition.Manual, Location = new Point(400, 400) })
            {
                try
                {
                    Xdotool("search --sync --onlyvisible --class xlogo");
                    frm.Show();
                    ((Button)frm.Controls.Find("btnRecord", true)[0]).PerformClick();
                    Click(100, 50);
                    Click(frm.Left + frm.Width / 2, frm.Top + frm.Height / 2);
                }
                finally
                {
                    other.Kill();
                }

                var cells = frm.DgvList.Rows.Cast<DataGridViewRow>().Single().Cells;
                Assert.Equal(new object[] { 1, 100, 50, "VK_LBUTTON(1)", "/usr/bin/xlogo" },
                    new[] { 0, 3, 4, 5, 6 }.Select(col => cells[col].Value));
                Assert.Equal(Screen.PrimaryScreen.Bounds.Size, SYTATIAFile.GetBitmap(workPath + "1_org.png").Size);
                Assert.True(File.Exists(workPath + "1.png"));
            }
        }

        [Fact]
        public void 定数名_値の定数名か定数無し()
        {
            Assert.Equal("VK_LBUTTON(1)", Tool.ConvertIntToConstName(1, typeof(Const)));
            Assert.Equal("対象の定数無し(99)", Tool.ConvertIntToConstName(99, typeof(Const)));
        }

        #endregion
    }
}
