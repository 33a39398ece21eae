namespace SoltaRen.Models
{
    /// <summary>
    /// A position in degrees.
    /// </summary>
    public class LatLng
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
    }
}
