/*
 * Converts an integer into the name of a public Int32 field of a given type that holds that value.
 */
using System;
using System.Linq;

namespace Excelエビデンスくん
{
    /// <summary>
    /// 共通クラス
    /// </summary>
    public class Tool
    {
        /// <summary>
        /// 定数値を名前に変換する
        /// </summary>
        /// <param name="value"></param>
        /// <param name="t">Type型(Constクラス)</param>
        /// <returns></returns>
        public static string ConvertIntToConstName(int value, Type t)
        {
            // GetValue(null) needs static fields; value 3 gives Name(3), or 対象の定数無し(3) without a
            // match.
            var one = t.GetFields().Where(x => x.FieldType == typeof(Int32) && (int)x.GetValue(null) == value)
                                   .FirstOrDefault();
            if (one == null) { return $"対象の定数無し({value})"; }
            return $"{one.Name}({value})";
        }
    }
}
