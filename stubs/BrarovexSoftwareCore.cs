// BrarovexSoftwareCore(作者の共通ライブラリ)の代替。入手できないため、Output が呼ぶメンバーだけを持つ。
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace BrarovexSoftwareCore
{
    /// <summary>
    /// パス取得
    /// </summary>
    public static class GetPath
    {
        /// <summary>
        /// 作業フォルダー(画面キャプチャの保存先)。無ければ作成する。末尾は区切り文字
        /// </summary>
        public static string GetWorkPath()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Work");
            Directory.CreateDirectory(path);
            return path + Path.DirectorySeparatorChar;
        }
    }

    /// <summary>
    /// ファイル操作
    /// </summary>
    public static class SYTATIAFile
    {
        /// <summary>
        /// ファイルをロックせずにBitmapを読み込む
        /// </summary>
        public static Bitmap GetBitmap(string path)
        {
            using (var fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var image = Image.FromStream(fs))
            {
                return new Bitmap(image);
            }
        }
    }

    /// <summary>
    /// メッセージ表示
    /// </summary>
    public static class SYTATIAMsg
    {
        /// <summary>
        /// エラーメッセージ(例外のメッセージ付き)
        /// </summary>
        public static DialogResult Err(string message, Exception ex, MessageBoxButtons buttons)
        {
            return MessageBox.Show(message + "\r\n\r\n" + ex.Message, "エラー", buttons, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// 型変換の拡張メソッド
    /// </summary>
    public static class ConvertExtensions
    {
        /// <summary>
        /// 数値に変換(nullは0)
        /// </summary>
        public static float ConvertNullToZero(this object value)
        {
            return value == null || value is DBNull ? 0 : Convert.ToSingle(value);
        }

        /// <summary>
        /// 文字列に変換(nullは空文字)
        /// </summary>
        public static string ConvertNullToSpace(this object value)
        {
            return value == null ? "" : value.ToString();
        }
    }
}
