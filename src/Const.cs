namespace Excelエビデンスくん
{
    public class Const
    {
        public const string template = "テンプレート";
        public const string output = "出力先";
        public const string PROGRAM_NAME = "Excelエビデンスくん";
        /// <summary>
        /// Lowercase mm would be minutes; MM is month, HH is 24-hour clock.
        /// </summary>
        public const string DATETIME_FORMAT = "yyyy/MM/dd HH:mm:ss";

        // 記録するマウスボタン(仮想キーコード)
        public const int VK_LBUTTON = 1;
        public const int VK_RBUTTON = 2;
    }
}
