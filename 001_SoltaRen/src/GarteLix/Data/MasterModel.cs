/*
 * One row of the model master, linking a model code to its series, product model, class and
 * edition.
 */
namespace GarteLix.Data
{
    /// <summary>
    /// 型式マスタ情報
    /// </summary>
    public class MasterModel : MasterObject
    {
        public string ModelCode { get; set; }
        public string GarteLixModel { get; set; }
        public string SeriesCategory { get; set; }
        public string SeriesName { get; set; }
        public string ProductModel { get; set; }
        public string ProductClass { get; set; }
        public string Edition { get; set; }
    }
}
