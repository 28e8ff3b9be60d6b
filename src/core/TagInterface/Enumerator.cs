using System;
using static core.IO.EndianIO;

using System.Windows.Forms;

namespace core.TagInterface
{
    /// <summary>
    /// The Enumerator Object stores a list of values that corresponds to an enumeration
    /// </summary>
    public class Enumerator : BaseObject
    {
        /// <summary>
        /// Word is 2 bytes, Long is 4, Byte is 1. The constructor sets the size to match.
        /// </summary>
        public enum EnumeratorIndexType { Word, Long, Byte };
        
        public EnumeratorIndexType IndexType;
       
        public int Value;

        /// <summary>
        /// initialize the type
        /// </summary>
        /// <param name="name">the enumerator name</param>
        /// <param name="type">the index type</param>
        public Enumerator(string name, EnumeratorIndexType type)
            : base(name)
        {
            IndexType = type;
            // There is no default case, so an out-of-range IndexType leaves the size unchanged
            // from its default.
            switch (IndexType)
            {
                case EnumeratorIndexType.Byte: size = 1; break;
                case EnumeratorIndexType.Word: size = 2; break;
                case EnumeratorIndexType.Long: size = 4; break;
            }
            base.type = BaseObjectType.Enumerator;
        }


        #region Reading Methods

        /// <summary>
        /// Reads the enumerator value specified by the index type
        /// </summary>
        /// <param name="BR"></param>
        public void Read(ref EndianReader BR)
        {
            switch (IndexType)
            {
                // Byte reads give 0..255, while Word reads are signed, giving -32768..32767.
                case EnumeratorIndexType.Byte: Value = BR.ReadByte(); break;
                case EnumeratorIndexType.Word: Value = BR.ReadInt16(); break;
                case EnumeratorIndexType.Long: Value = BR.ReadInt32(); break;
            }
        } 
        #endregion

        #region Writing Methods
        /// <summary>
        /// writes the enumerator value to the buffer
        /// </summary>
        /// <param name="BW">the writer to write to</param>
        public void Write(ref EndianWriter BW)
        {
            // The value is truncated to the index width. For example, Value 300 written as Byte
            // keeps the low 8 bits and writes 44.
            switch (IndexType)
            {
                case EnumeratorIndexType.Byte: BW.Write((byte)Value); break;
                case EnumeratorIndexType.Word: BW.Write((Int16)Value); break;
                case EnumeratorIndexType.Long: BW.Write(Value); break;
            }
        } 
        #endregion

        #region Copying
        public override BaseObject Clone()
        {
            // The constructor recomputes the size from IndexType, so only the value, offsets, name
            // and type need copying.
            Enumerator n = new Enumerator(name, this.IndexType);
            n.Value = Value;
            n.SetMetaOffset(this.MetaOffset);
            n.SetOffset(this.Offset);
            n.SetMapOffset(this.MapOffset);
            n.Name = this.Name;
            n.SetType(Type);
            return n;
        } 
        #endregion

    }
}
