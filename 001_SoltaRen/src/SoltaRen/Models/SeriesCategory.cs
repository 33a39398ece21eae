namespace SoltaRen.Models
{
    /// <summary>
    /// Machine series category row (DBSeriesCategory).
    /// </summary>
    public class SeriesCategory
    {
        public long PrimaryKey { get; set; }
        public string Category { get; set; }
        public int Status { get; set; }
        public bool Exist { get; set; }
    }
}
