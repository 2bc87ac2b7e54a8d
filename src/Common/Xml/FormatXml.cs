namespace Dranovel.Alletra.Common.Xml
{
    /// <summary>
    /// Element and field names for the format file; changing a value makes existing files
    /// unreadable.
    /// </summary>
    public static class FormatXml
    {
        /// <summary>
        /// formatfileのルート。
        /// </summary>
        public const string Root = "format";    // formatファイルのルート

        /// <summary>
        /// 種別を記録するフィールド。
        /// </summary>
        public const string Specifier = "specifier";

        /// <summary>
        /// オリジナルの名称のエレメント。
        /// </summary>
        public const string Original = "original";

        /// <summary>
        /// ローカライズされた名称を含むエレメント。
        /// </summary>
        public const string Local = "local";









        /// <summary>
        /// 記号群を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string Specifiers = "specifiers";

        /// <summary>
        /// 日時書式の記号群を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string DateTimeSpecifiers = "datetimespecifiers";

        /// <summary>
        /// AMPMのローカライズ名称を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string AmPm = "ampm";

        /// <summary>
        /// Empty表示と「.NET Framework」との互換性用のローカライズ文字 群を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string Characters = "characters";

        /// <summary>
        /// Empty表示と「.NET Framework」との互換性用のローカライズ文字を含むエレメント。
        /// </summary>
        public const string Character = "character";

        /// <summary>
        /// DBNumの定義を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string Dbcs = "dbcs";

        /// <summary>
        /// DBNumを実装する実クラスを名前で探し出すための要素。
        /// </summary>
        public const string DoubleByteConverter = "doublebyteconverter";

        /// <summary>
        /// DBNum1に対応した漢数字群を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string DBNum1 = "dbnum1";

        /// <summary>
        /// DBNum2に対応した漢数字群を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string DBNum2 = "dbnum2";

        /// <summary>
        /// DBNum3に対応した漢数字群を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string DBNum3 = "dbnum3";

        /// <summary>
        /// DBNum4に対応した漢数字群を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string DBNum4 = "dbnum4";

        /// <summary>
        /// 前置き変換を実施する存在INDEXを示すフィールドの名称。
        /// </summary>
        public const string Index = "index";

        /// <summary>
        /// 数字群を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string Numerals = "numerals";

        /// <summary>
        /// ローカライズ表記の数値。
        /// </summary>
        public const string Numeral = "numeral";

        /// <summary>
        /// 通貨基号。
        /// </summary>
        public const string InnerNames = "innernames";

        /// <summary>
        /// 通貨基号。
        /// </summary>
        public const string InnerName = "innername";

        /// <summary>
        /// 通貨単位。
        /// </summary>
        public const string OuterNames = "outernames";

        /// <summary>
        /// 通貨単位。
        /// </summary>
        public const string OuterName = "outername";
    }
}
