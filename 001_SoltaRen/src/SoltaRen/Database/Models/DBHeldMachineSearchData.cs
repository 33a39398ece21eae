using SoltaRen.Models;
using GarteLix.Network.Model;

namespace SoltaRen.Database.Models
{
    /// <summary>
    /// 提案用所持機
    /// </summary>
    public class DBHeldMachineSearchData : DBObject
    {
        /// <summary>
        /// 機種コード
        /// </summary>
        public string ModelCode { get; set; }

        /// <summary>
        /// 機種名称
        /// </summary>
        public string ModelName { get; set; }

        /// <summary>
        /// 機番
        /// </summary>
        public string SerialNumber { get; set; }

        /// <summary>
        /// 車両番号
        /// </summary>
        public string Pin { get; set; }

        /// <summary>
        /// 得意先コード
        /// </summary>
        public string CustomerCode { get; set; }

        /// <summary>
        /// 得意先名
        /// </summary>
        public string CustomerName { get; set; }

        /// <summary>
        /// 得意先AD番号
        /// </summary>
        public string CustomerAdNumber { get; set; }

        /// <summary>
        /// 得意先ランク
        /// </summary>
        public double CustomerRank { get; set; }

        /// <summary>
        /// 提案用に変換
        /// </summary>
        /// <returns></returns>
        public Suggest ToSuggestEntity()
        {
            // Both combined fields join code and name with a colon; with null parts the text is
            // still built, such as ":name".
            return new Suggest
            {
                ModelCode = this.ModelCode,
                ModelName = this.ModelName,
                SerialNumber = this.SerialNumber,
                Pin = this.Pin,

                CustomerCode = this.CustomerCode,
                CustomerName = this.CustomerName,
                CustomerAdNumber = this.CustomerAdNumber,

                CustomerRank = this.CustomerRank,

                ModelCodeAndName = this.ModelCode + ":" + this.ModelName,
                CustomerCodeAndName = this.CustomerCode + ":" + this.CustomerName
            };
        }

        /// <summary>
        /// DB変換
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static DBObject ToDbObject(
            ResponseModelCommonHeldMachineSearch.Data entity)
        {
            // Only the search fields are copied; the key and deleted flag stay at their defaults
            // until the row is stored.
            return new DBHeldMachineSearchData
            {
                ModelCode = entity.ModelCode,
                ModelName = entity.ModelName,
                SerialNumber = entity.SerialNumber,
                Pin = entity.Pin,

                CustomerCode = entity.CustomerCode,
                CustomerName = entity.CustomerName,
                CustomerAdNumber = entity.CustomerAdNumber,

                CustomerRank = entity.CustomerRank
            };
        }
    }
}
