namespace Dranovel.Alletra.Common.Xml
{
    /// <summary>
    /// Element and field names for the expression file; renaming one breaks files that were already
    /// written.
    /// </summary>
    public static class ExpressionXml
    {
        /// <summary>
        /// expressionファイルのルート。
        /// </summary>
        public const string Root = "expression";

        /// <summary>
        /// 虚数扱いにする文字データ群を含むエレメント。
        /// </summary>
        public const string ImaginaryUnits = "imaginaryunits";

        /// <summary>
        /// 虚数扱いにする文字を内包するエレメント。
        /// </summary>
        public const string Unit = "unit";







        /// <summary>
        /// 関数の名称の一覧を示すリスト(<list>)のエレメント。
        /// </summary>
        public const string Functions = "functions";

        /// <summary>
        /// 関数の名称のエレメント。
        /// </summary>
        public const string Function = "function";

        /// <summary>
        /// オリジナルの名称のエレメント。
        /// </summary>
        public const string Original = "original";

        /// <summary>
        /// ローカライズされた名称を含むエレメント。
        /// </summary>
        public const string Local = "local";







        /// <summary>
        /// 種別を記録するフィールド。
        /// </summary>
        public const string Kind = "kind";

        /// <summary>
        /// 実際の記号を記録するフィールド。
        /// </summary>
        public const string Symbol = "symbol";

        /// <summary>
        /// 種別ごとのパターンを示すエレメント。
        /// </summary>
        public const string Pattern = "pattern";







        /// <summary>
        /// 記号群を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string Symbols = "symbols";

        /// <summary>
        /// 記号群の正規表現を含むリストを含むリスト(<list>)のエレメント。
        /// </summary>
        public const string SymbolPatterns = "symbolpatterns";

        /// <summary>
        /// 数値の部品群の正規表現を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string NumberPartsPatterns = "numberpartspatterns";

        /// <summary>
        /// エラーのローカライズ名称群を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string ErrorSymbols = "errorsymbols";

        /// <summary>
        /// エラーのローカライズ名称群の正規表現を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string ErrorPatterns = "errorpatterns";

        /// <summary>
        /// 条件付き書式の数式名群の正規表現を含むリスト(<list>)のエレメント。
        /// </summary>
        public const string ConditionPatterns = "conditionpatterns";

        /// <summary>
        /// Names for character, dbcs and ascii elements in the expression file.
        /// </summary>
        public const string Character = "character";

        public const string Dbcs = "dbcs";

        public const string Ascii = "ascii";
    }
}
