namespace SoltaRen.Common
{
    // ステータスの変更について
    public static class StatusChangeCheck
    {
        // OK
        public const string Possible = "Y";
        // パターン1
        public const string Impossible = "N";
        // パターン2, 申請不可
        public const string Unapplied = "1";
        // パターン2, 申請不要
        public const string Unnecessary = "2";
        // エラー, 整備状態管理テーブルにデータ無し
        public const string NotExist = "3";
        // エラー, 整備状態管理テーブルにデータ複数件
        public const string MultipleExistence = "4";
        // エラー, 申請中
        public const string Applying = "5";
        // その他エラー
        public const string Other = "6";
    }
}
