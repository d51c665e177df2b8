using BrarovexSoftwareCore;
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Excelエビデンスくん
{
    /// <summary>
    /// メイン画面
    /// </summary>
    public partial class FormMain : Form
    {
        #region "Win32 API"

        [DllImport("user32.dll")]
        private static extern short GetAsyncKeyState(int vKey);

        [DllImport("user32.dll")]
        private static extern IntPtr WindowFromPoint(Point point);

        [DllImport("user32.dll")]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint processId);

        #endregion

        /// <summary>
        /// 記録するマウスボタン
        /// </summary>
        private static readonly int[] mouseButtons = { Const.VK_LBUTTON, Const.VK_RBUTTON };

        /// <summary>
        /// 前回のタイマー時点でボタンが押されていたか
        /// </summary>
        private readonly bool[] buttonDown = new bool[mouseButtons.Length];

        /// <summary>
        /// 次に記録するNo
        /// </summary>
        private int nextNo = 1;

        public FormMain()
        {
            InitializeComponent();
            Text = Const.PROGRAM_NAME;
        }

        #region "記録"

        private void btnRecord_Click(object sender, EventArgs e)
        {
            timerRecord.Enabled = !timerRecord.Enabled;
            btnRecord.Text = timerRecord.Enabled ? "記録停止" : "記録開始";
        }

        /// <summary>
        /// 押されたマウスボタンを記録
        /// </summary>
        private void timerRecord_Tick(object sender, EventArgs e)
        {
            for (int i = 0; i < mouseButtons.Length; i++)
            {
                var down = (GetAsyncKeyState(mouseButtons[i]) & 0x8000) != 0;
                if (down && !buttonDown[i]) { Record(mouseButtons[i]); }
                buttonDown[i] = down;
            }
        }

        /// <summary>
        /// クリック1回分の画面キャプチャと情報を一覧に追加(自分の画面のクリックは記録しない)
        /// </summary>
        /// <param name="button">マウスボタンの仮想キーコード</param>
        private void Record(int button)
        {
            var position = Cursor.Position;
            GetWindowThreadProcessId(WindowFromPoint(position), out uint processId);
            if (processId == Process.GetCurrentProcess().Id) { return; }

            var workPath = GetPath.GetWorkPath();
            var bounds = Screen.PrimaryScreen.Bounds;
            using (var capture = new Bitmap(bounds.Width, bounds.Height))
            {
                using (var g = Graphics.FromImage(capture))
                {
                    g.CopyFromScreen(bounds.Location, Point.Empty, bounds.Size);
                }
                capture.Save(string.Format("{0}{1}_org.png", workPath, nextNo), ImageFormat.Png);

                // 一覧に表示する縮小画像
                var image = new Bitmap(capture, 160, 160 * bounds.Height / bounds.Width);
                image.Save(string.Format("{0}{1}.png", workPath, nextNo), ImageFormat.Png);

                DgvList.Rows.Add(nextNo, image, "", position.X - bounds.X, position.Y - bounds.Y,
                    Tool.ConvertIntToConstName(button, typeof(Const)), GetExePath(processId));
            }
            nextNo++;
        }

        /// <summary>
        /// プロセスのEXEパス(取得できない場合は空)
        /// </summary>
        private static string GetExePath(uint processId)
        {
            try
            {
                return Process.GetProcessById((int)processId).MainModule.FileName;
            }
            catch (Exception)
            {
                return "";
            }
        }

        #endregion

        #region "出力"

        private void btnExcel_Click(object sender, EventArgs e)
        {
            var outputPath = Path.Combine(Application.StartupPath, Const.output);
            Directory.CreateDirectory(outputPath);
            var saveFilePath = Path.Combine(outputPath, DateTime.Now.ToString("yyyyMMddHHmmss") + ".xlsx");
            var templateFilePath = Path.Combine(Application.StartupPath, Const.template, "template.xlsx");
            if (new Output().OutputExcel(this, templateFilePath, saveFilePath))
            {
                MessageBox.Show("出力しました。\r\n" + saveFilePath, Const.PROGRAM_NAME);
            }
        }

        private void btnHtml_Click(object sender, EventArgs e)
        {
            var outputPath = Path.Combine(Application.StartupPath, Const.output, DateTime.Now.ToString("yyyyMMddHHmmss"));
            var saveImgPath = Path.Combine(outputPath, "Image");
            Directory.CreateDirectory(saveImgPath);
            var saveFilePath = Path.Combine(outputPath, "index.html");
            var templateFilePath = Path.Combine(Application.StartupPath, Const.template, "template.html");
            if (new Output().OutputHtml(this, templateFilePath, saveFilePath, saveImgPath))
            {
                MessageBox.Show("出力しました。\r\n" + saveFilePath, Const.PROGRAM_NAME);
            }
        }

        #endregion
    }
}
