namespace Excelエビデンスくん
{
    public class Const
    {
        public const string template = "テンプレート";
        public const string output = "出力先";
        public const string PROGRAM_NAME = "Excelエビデンスくん";
        public const string DATETIME_FORMAT = "yyyy/MM/dd HH:mm:ss";
    }
}
