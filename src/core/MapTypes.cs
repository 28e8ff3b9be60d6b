/*
 * Five constants numbered 0 to 4 in declaration order; Internal is the default value.
 */
namespace core
{
    public enum MapTypes
    {
        Internal,
        MainMenu,
        SPShared,
        MPShared,
        Bitmaps,
    }
}
