/*
 * Plain data holder for two settable double values, Long and Lat.
 */
namespace FyberPlugin
{
    public class Location
    {
        public double Long { get; set; }

        public double Lat { get; set; }
    }
}
