/*
 * Two byte-order constants; BigEndian is 0 and therefore the default value.
 */
namespace core.IO
{
    public enum EndianType
    {
        BigEndian,
        LittleEndian,
    }
}
