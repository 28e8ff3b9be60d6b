using System;
using static core.IO.EndianIO;

namespace core.TagInterface
{
    /// <summary>
    /// The enumerable index stores an enumerator value as a WORD,
    /// followed by an index as a WORD
    /// </summary>
    public class EnumerableIndex : BaseObject
    {
        public Enumerator ChunkNames;//the enumerator names
        public short index;//the index of the object

        public EnumerableIndex(string name)
            : base(name)
        {
            // Must equal the bytes Read consumes and Write emits, because the layout adds this
            // size to ChunkSize.
            size = 4; //the enumerator word plus the index word
            type = BaseObjectType.EnumerableIndex;//we are an enumeration
            // Word width keeps the enumerator at 2 bytes, which matches the size of 4 above.
            this.ChunkNames = new Enumerator(name, Enumerator.EnumeratorIndexType.Word);
        }

        /// <summary>
        /// reads the object
        /// </summary>
        /// <param name="BR">the reader to read with</param>
        public void Read(ref EndianReader BR)
        {

            // The enumerator word comes before the index word, and Write must keep the same order.
            ChunkNames.Read(ref BR);
            index = BR.ReadInt16();
        }

        /// <summary>
        /// writes the object
        /// </summary>
        /// <param name="BW">the writer to write to</param>
        public void Write(ref EndianWriter BW)
        {
            ChunkNames.Write(ref BW);
             BW.Write(index);
        }


        #region Copying

        /// <summary>
        /// clones the object
        /// </summary>
        /// <returns>the cloned object</returns>
        public override BaseObject Clone()
        {
            EnumerableIndex n = new EnumerableIndex(name);
            n.ChunkNames = (Enumerator)this.ChunkNames.Clone();
            n.index = this.index;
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
