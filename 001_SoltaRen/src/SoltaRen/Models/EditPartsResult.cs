/*
 * Plain data holder for a latitude, a longitude, a thumbnail path and that thumbnail's rotation,
 * with no logic.
 */
namespace SoltaRen.Models
{
    public class EditPartsResult
    {
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string ThumbnailPath { get; set; }
        public int ThumbnailRotateDegrees { get; set; }
    }
}
