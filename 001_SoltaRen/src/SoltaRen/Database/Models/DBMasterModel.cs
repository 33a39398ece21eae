/*
 * Holds one model master record as a MasterDBObject row and turns it into a MasterModel through
 * CreateEntity, copying all seven string columns under the same names and the row's Id into
 * Primarykey.
 */
using GarteLix.Data;

namespace SoltaRen.Database.Models
{
    public class DBMasterModel : MasterDBObject, IDBLoadable<MasterModel>
    {
        public string ModelCode { get; set; }
        public string GarteLixModel { get; set; }
        public string SeriesCategory { get; set; }
        public string SeriesName { get; set; }
        public string ProductModel { get; set; }
        public string ProductClass { get; set; }
        public string Edition { get; set; }

        public DBMasterModel() : base(1) { }

        public MasterModel CreateEntity()
        {
            // Edition is read without "this.", but it refers to the same property as the qualified
            // reads above it, because names on the right of an object initializer resolve in the
            // enclosing scope.
            return new MasterModel 
            {
                Primarykey = this.Id,
                ModelCode = this.ModelCode,
                GarteLixModel = this.GarteLixModel,
                SeriesCategory = this.SeriesCategory,
                SeriesName = this.SeriesName,
                ProductModel = this.ProductModel,
                ProductClass = this.ProductClass,
                Edition = Edition
            };
        }
    }
}
