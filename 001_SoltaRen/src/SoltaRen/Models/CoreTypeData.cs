/*
 * Pairs a string Code with an integer Name, both assigned through the constructor.
 */
namespace SoltaRen.Models
{
    public class CoreTypeData
    {
        public string Code { get; set; }

        public int Name { get; set; }

        public CoreTypeData(string Code, int Name)
        {
            this.Code = Code;
            this.Name = Name;
        }
    }

}
