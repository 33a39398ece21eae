namespace SoltaRen.Consts
{
    /// <summary>
    /// ブランド種別
    /// </summary>
    public static class Brand
    {
        /// <summary>海外共整備シート取得可能な機種コード</summary>
        public const string OtherBrandsModelCode = "9999";

        /// <summary>
        /// Positions follow Indexes: Draviria maps to 1 and any other brand maps to 2.
        /// </summary>
        public static readonly int[] Values = { 1, 2 };

        public static int GetValue(bool isDraviria) => isDraviria ? Values[Indexes.Draviria] : Values[Indexes.Other];

        public static string ProcBrandName(bool isDraviria, string brandName) => isDraviria ? null : brandName;

        /// <summary>
        /// Non-Draviria models always send code "9999". Draviria sends a null brand name.
        /// </summary>
        public static string ProcModelCode(bool isDraviria, string modelCode) => isDraviria ? modelCode : OtherBrandsModelCode;

        public static class Indexes
        {
            public const int Draviria = 0;
            public const int Other = 1;
        }
    }
}
