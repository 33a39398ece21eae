/*
 * Keeps delivery search results as database rows. ToDbObject turns one
 * ResponseModelDeliveryInfoSearch.Data item into a row, and CreateEntity turns a stored row back
 * into a CommonDeliveryInfoData with the same order, part and remaining-number values.
 */
using SoltaRen.Models;
using SoltaRen.Network.Model;

namespace SoltaRen.Database.Models
{
    public class DBCommonDeliveryInfoData : DBObject
    {
        public string OrderNumber { get; set; }
        public string PartNumber { get; set; }
        public int RemainingNumber { get; set; }


        public CommonDeliveryInfoData CreateEntity()
        {
            return new CommonDeliveryInfoData
            {
                OrderNumber = this.OrderNumber,
                PartNumber = this.PartNumber,
                RemainingNumber = this.RemainingNumber,
            };
        }

        /// <summary>
        /// The return type is the base DBObject, so a caller needs a cast to reach the order, part
        /// and remaining-number fields. A null entity throws NullReferenceException.
        /// </summary>
        public static DBObject ToDbObject(
            ResponseModelDeliveryInfoSearch.Data entity)
        {
            return new DBCommonDeliveryInfoData
            {
                OrderNumber = entity.OrderNumber,
                PartNumber = entity.PartNumber,
                RemainingNumber = entity.RemainingNumber,
            };
        }

        public override string ToString()
        {
            return string.Format("[CommonInspectionItem: Id={0}, Deleted={1}, OrderNumber={2}, PartNumber={3}, RemainingNumber={4}]", Id, Deleted, OrderNumber, PartNumber, RemainingNumber);
        }
    }
}
