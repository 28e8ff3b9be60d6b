/*
 * Field types for tag layouts. Each class holds one value, fills it from an EndianReader in Read,
 * and puts it back with an EndianWriter in Write, using the same widths in the same order, so a
 * field that is read and then written gives back its bytes. The constructors set size to the byte
 * count that Read takes and Write gives, and set type to the matching BaseObjectType. Values are
 * reached through properties grouped under Values by the Category attribute. Clone relies on
 * MemberwiseClone, which is a full copy where every field is a value type; Padding, which holds an
 * array, also copies that array.
 */
using System.ComponentModel;
using static core.IO.EndianIO;

namespace core.TagInterface
{
    /// <summary>
    /// Bytes the layout does not name. The bytes read are kept, so writing gives them back as they were.
    /// </summary>
    public class Padding : BaseObject
    {
        /// <summary>
        /// Starts as size zero bytes, so a Padding written before any Read gives size zeros; Read
        /// swaps in the array the reader returns rather than copying into this one.
        /// </summary>
        private byte[] data;

        public Padding(int size) : this("Padding", size) { }
        /// <summary>
        /// The array is made from the same size the field reports; the one-argument constructor
        /// passes the name Padding.
        /// </summary>
        public Padding(string name, int size) : base(name) { this.size = size; type = BaseObjectType.Padding; data = new byte[size]; }
        public void Read(ref EndianReader BR) { data = BR.ReadBytes(size); }
        public void Write(ref EndianWriter BW) { BW.Write(data); }

        /// <summary>
        /// Writes the zero bytes that bring position up to the next multiple of interval.
        /// </summary>
        public static void Write(ref EndianWriter BW, long position, int interval)
        {
            // A new byte array is all zeros, so the bytes written are zeros; their count comes
            // from Functions.Padding on the current position and the interval.
            BW.Write(new byte[Functions.Padding((int)position, interval)]);
        }

        /// <summary>
        /// MemberwiseClone alone would leave both objects pointing at one array; the copy gets its
        /// own, so changing the bytes of either leaves the other as it was.
        /// </summary>
        public override BaseObject Clone() { Padding p = (Padding)MemberwiseClone(); p.data = (byte[])data.Clone(); return p; }
    }

    public class ShortInteger : BaseObject
    {
        private short value;
        /// <summary>
        /// Two bytes as a signed word, so values run from -32768 to 32767.
        /// </summary>
        public ShortInteger(string name) : base(name) { size = 2; type = BaseObjectType.ShortInteger; }
        public void Read(ref EndianReader BR) { value = BR.ReadInt16(); }
        public void Write(ref EndianWriter BW) { BW.Write(value); }
        [Category("Values")]
        public short Value { get { return value; } set { this.value = value; } }
        /// <summary>
        /// All fields here are value types, so the member-wise copy shares nothing with the
        /// original; the same holds for each Clone below except Padding's.
        /// </summary>
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    public class LongInteger : BaseObject
    {
        private int value;
        /// <summary>
        /// Four bytes as a signed 32-bit integer.
        /// </summary>
        public LongInteger(string name) : base(name) { size = 4; type = BaseObjectType.LongInteger; }
        public void Read(ref EndianReader BR) { value = BR.ReadInt32(); }
        public void Write(ref EndianWriter BW) { BW.Write(value); }
        [Category("Values")]
        public int Value { get { return value; } set { this.value = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    public class ByteInteger : BaseObject
    {
        private byte value;
        /// <summary>
        /// One unsigned byte, so values run from 0 to 255.
        /// </summary>
        public ByteInteger(string name) : base(name) { size = 1; type = BaseObjectType.ByteInteger; }
        public void Read(ref EndianReader BR) { value = BR.ReadByte(); }
        public void Write(ref EndianWriter BW) { BW.Write(value); }
        [Category("Values")]
        public byte Value { get { return value; } set { this.value = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    public class RealFloat : BaseObject
    {
        private float value;
        /// <summary>
        /// Four bytes read as a single-precision float.
        /// </summary>
        public RealFloat(string name) : base(name) { size = 4; type = BaseObjectType.RealFloat; }
        public void Read(ref EndianReader BR) { value = BR.ReadSingle(); }
        public void Write(ref EndianWriter BW) { BW.Write(value); }
        [Category("Values")]
        public float Value { get { return value; } set { this.value = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    /// <summary>
    /// A float meant to lie between 0 and 1.
    /// </summary>
    public class RealFraction : BaseObject
    {
        private float value;
        /// <summary>
        /// Neither Read nor the setter limits the value, so a number outside 0 to 1 is kept and
        /// written back unchanged.
        /// </summary>
        public RealFraction(string name) : base(name) { size = 4; type = BaseObjectType.RealFraction; }
        public void Read(ref EndianReader BR) { value = BR.ReadSingle(); }
        public void Write(ref EndianWriter BW) { BW.Write(value); }
        [Category("Values")]
        public float Value { get { return value; } set { this.value = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    /// <summary>
    /// A range of floats, its minimum then its maximum.
    /// </summary>
    public class RealBounds : BaseObject
    {
        private float min;
        private float max;
        public RealBounds(string name) : base(name) { size = 8; type = BaseObjectType.RealBounds; }
        /// <summary>
        /// Minimum is read first and maximum second, four bytes each, and Write keeps that order;
        /// nothing checks that the minimum is not above the maximum.
        /// </summary>
        public void Read(ref EndianReader BR) { min = BR.ReadSingle(); max = BR.ReadSingle(); }
        public void Write(ref EndianWriter BW) { BW.Write(min); BW.Write(max); }
        [Category("Values")]
        public float Minimum_Bounds { get { return min; } set { min = value; } }
        [Category("Values")]
        public float Maximum_Bounds { get { return max; } set { max = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    public class RealPoint2D : BaseObject
    {
        private float x;
        private float y;
        public RealPoint2D(string name) : base(name) { size = 8; type = BaseObjectType.RealPoint2D; }
        /// <summary>
        /// X then Y, four bytes each, eight in all.
        /// </summary>
        public void Read(ref EndianReader BR) { x = BR.ReadSingle(); y = BR.ReadSingle(); }
        public void Write(ref EndianWriter BW) { BW.Write(x); BW.Write(y); }
        [Category("Values")]
        public float X { get { return x; } set { x = value; } }
        [Category("Values")]
        public float Y { get { return y; } set { y = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    /// <summary>
    /// A line in 2D space (IX + JY = D).
    /// </summary>
    public class RealPlane2D : BaseObject
    {
        private float i;
        private float j;
        private float d;
        /// <summary>
        /// Three floats, I, J then D, twelve bytes in all.
        /// </summary>
        public RealPlane2D(string name) : base(name) { size = 12; type = BaseObjectType.RealPlane2D; }
        public void Read(ref EndianReader BR) { i = BR.ReadSingle(); j = BR.ReadSingle(); d = BR.ReadSingle(); }
        public void Write(ref EndianWriter BW) { BW.Write(i); BW.Write(j); BW.Write(d); }
        /// <summary>
        /// Takes the components of another plane and keeps this one's offsets.
        /// </summary>
        public void CopyFrom(RealPlane2D plane) { i = plane.i; j = plane.j; d = plane.d; }
        [Category("Values")]
        public float I { get { return i; } set { i = value; } }
        [Category("Values")]
        public float J { get { return j; } set { j = value; } }
        [Category("Values")]
        public float D { get { return d; } set { d = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    /// <summary>
    /// A bit field of 1, 2 or 4 bytes.
    /// </summary>
    public class Flags : BaseObject
    {
        private int value;
        /// <summary>
        /// size also picks the width that Read and Write use: 1 reads a byte, 2 an unsigned word,
        /// and any other value falls to the four-byte case. The one-argument constructor uses 4.
        /// </summary>
        public Flags(string name, int size) : base(name) { this.size = size; type = BaseObjectType.Flags; }
        public Flags(string name) : this(name, 4) { }
        public void Read(ref EndianReader BR)
        {
            switch (size)
            {
                case 1: value = BR.ReadByte(); break;
                // The word is read unsigned, so 0xFFFF becomes 65535 in Value, not -1; the
                // one-byte case likewise gives 0 to 255.
                case 2: value = BR.ReadUInt16(); break;
                default: value = BR.ReadInt32(); break;
            }
        }
        public void Write(ref EndianWriter BW)
        {
            switch (size)
            {
                // In the default unchecked context the casts drop bits above the field's width, so
                // a Value of 0x1FF on a one-byte field writes 0xFF and reads back as 255.
                case 1: BW.Write((byte)value); break;
                case 2: BW.Write((ushort)value); break;
                default: BW.Write(value); break;
            }
        }
        [Category("Values")]
        public int Value { get { return value; } set { this.value = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    public class RealRGBColor : BaseObject
    {
        private float r;
        private float g;
        private float b;
        /// <summary>
        /// Red, green, blue as three floats, twelve bytes.
        /// </summary>
        public RealRGBColor(string name) : base(name) { size = 12; type = BaseObjectType.RealRGBColor; }
        public void Read(ref EndianReader BR) { r = BR.ReadSingle(); g = BR.ReadSingle(); b = BR.ReadSingle(); }
        public void Write(ref EndianWriter BW) { BW.Write(r); BW.Write(g); BW.Write(b); }
        [Category("Values")]
        public float R { get { return r; } set { r = value; } }
        [Category("Values")]
        public float G { get { return g; } set { g = value; } }
        [Category("Values")]
        public float B { get { return b; } set { b = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    public class RealARGBColor : BaseObject
    {
        private float a;
        private float r;
        private float g;
        private float b;
        /// <summary>
        /// Alpha comes first here, while RealRGBAColor puts it last; both take sixteen bytes, so
        /// reading one as the other gives no error but moves every channel.
        /// </summary>
        public RealARGBColor(string name) : base(name) { size = 16; type = BaseObjectType.RealARGBColor; }
        public void Read(ref EndianReader BR) { a = BR.ReadSingle(); r = BR.ReadSingle(); g = BR.ReadSingle(); b = BR.ReadSingle(); }
        public void Write(ref EndianWriter BW) { BW.Write(a); BW.Write(r); BW.Write(g); BW.Write(b); }
        [Category("Values")]
        public float A { get { return a; } set { a = value; } }
        [Category("Values")]
        public float R { get { return r; } set { r = value; } }
        [Category("Values")]
        public float G { get { return g; } set { g = value; } }
        [Category("Values")]
        public float B { get { return b; } set { b = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    public class RealRGBAColor : BaseObject
    {
        private float r;
        private float g;
        private float b;
        private float a;
        public RealRGBAColor(string name) : base(name) { size = 16; type = BaseObjectType.RealRGBAColor; }
        public void Read(ref EndianReader BR) { r = BR.ReadSingle(); g = BR.ReadSingle(); b = BR.ReadSingle(); a = BR.ReadSingle(); }
        public void Write(ref EndianWriter BW) { BW.Write(r); BW.Write(g); BW.Write(b); BW.Write(a); }
        [Category("Values")]
        public float R { get { return r; } set { r = value; } }
        [Category("Values")]
        public float G { get { return g; } set { g = value; } }
        [Category("Values")]
        public float B { get { return b; } set { b = value; } }
        [Category("Values")]
        public float A { get { return a; } set { a = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    /// <summary>
    /// A colour of four bytes: red, green, blue, alpha.
    /// </summary>
    public class RGBAColor : BaseObject
    {
        private byte r;
        private byte g;
        private byte b;
        private byte a;
        /// <summary>
        /// One byte per channel, four in all, so each channel runs from 0 to 255.
        /// </summary>
        public RGBAColor(string name) : base(name) { size = 4; type = BaseObjectType.RGBAColor; }
        public void Read(ref EndianReader BR) { r = BR.ReadByte(); g = BR.ReadByte(); b = BR.ReadByte(); a = BR.ReadByte(); }
        public void Write(ref EndianWriter BW) { BW.Write(r); BW.Write(g); BW.Write(b); BW.Write(a); }
        [Category("Values")]
        public byte R { get { return r; } set { r = value; } }
        [Category("Values")]
        public byte G { get { return g; } set { g = value; } }
        [Category("Values")]
        public byte B { get { return b; } set { b = value; } }
        [Category("Values")]
        public byte A { get { return a; } set { a = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }

    /// <summary>
    /// An index into a tag block, stored as a word; -1 is none.
    /// </summary>
    public class TagBlockIndex : BaseObject
    {
        private short value;
        /// <summary>
        /// Stored as a signed word, so -1 reads and writes as itself; the value is not checked
        /// against the number of entries in the block.
        /// </summary>
        public TagBlockIndex(string name) : base(name) { size = 2; type = BaseObjectType.TagBlockIndex; }
        public void Read(ref EndianReader BR) { value = BR.ReadInt16(); }
        public void Write(ref EndianWriter BW) { BW.Write(value); }
        [Category("Values")]
        public short Value { get { return value; } set { this.value = value; } }
        public override BaseObject Clone() { return (BaseObject)MemberwiseClone(); }
    }
}
