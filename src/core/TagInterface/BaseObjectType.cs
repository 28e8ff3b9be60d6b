/*
 * Thirty-seven constants with implicit values 0 to 36 in declaration order, naming kinds of value
 * such as points, colors, integers, strings and tag references.
 */
namespace core.TagInterface
{
    public enum BaseObjectType
    {
        /// <summary>
        /// Values come from position alone, so inserting or reordering a member shifts every later
        /// value; for example, HaloTagType is 36 only while it stays last.
        /// </summary>
        RealPoint2D,
        RealPlane2D,
        RealPlane3D,
        RealQuaternion,
        RealPoint3D,
        RealVector3D,
        Angle,
        RealEulerAngles3D,
        Flags,
        RealBounds,
        RealRGBColor,
        RealARGBColor,
        RealRGBAColor,
        RGBAColor,
        Data,
        Animation_Raw,
        Sound_Raw,
        Bitmap_Raw,
        Unicode_Raw,
        RawDataOffset,
        Raw_Tag_Block,
        Enumerator,
        EnumerableIndex,
        TagBlockIndex,
        LongInteger,
        ShortInteger,
        ByteInteger,
        RealFloat,
        RealFraction,
        Padding,
        String,
        StringID,
        Pointer,
        TagBlock,
        TagReference,
        TagIdent,
        HaloTagType,
    }
}
