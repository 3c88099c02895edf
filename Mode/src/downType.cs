/*
 * Declares an enum whose four members name the formats Flv, Mp4, Mp3 and Xml.
 */
namespace Mode
{
    public enum downType { Flv, Mp4, Mp3, Xml }
}
