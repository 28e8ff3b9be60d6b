using System.ComponentModel;
using static core.IO.EndianIO;

namespace core.TagInterface
{
    /// <summary>
    /// One field of a tag structure: its name, its size in bytes, its kind, and where it was last
    /// read from or written to (offset in its chunk, in the meta, and in the map file).
    /// </summary>
    [TypeConverter(typeof(MetaInterface.BaseObjectConverter))]
    public abstract class BaseObject
    {
        protected string name;
        protected int size;
        protected BaseObjectType type;
        private int offset;
        private int metaoffset;
        private int mapoffset;
        private TagBlock parent;

        public BaseObject(string name)
        {
            this.name = name;
        }

        [Browsable(false)]
        public string Name { get { return name; } set { name = value; } }
        [Browsable(false)]
        public int Size { get { return size; } }
        [Browsable(false)]
        public BaseObjectType Type { get { return type; } }
        [Browsable(false)]
        public int Offset { get { return offset; } }
        [Browsable(false)]
        public int MetaOffset { get { return metaoffset; } }
        [Browsable(false)]
        public int MapOffset { get { return mapoffset; } }
        [Browsable(false)]
        public TagBlock Parent { get { return parent; } }

        public void SetOffset(int offset) { this.offset = offset; }
        public void SetMetaOffset(int metaoffset) { this.metaoffset = metaoffset; }
        public virtual void SetMapOffset(int mapoffset) { this.mapoffset = mapoffset; }
        public void SetParent(TagBlock parent) { this.parent = parent; }
        public void SetType(BaseObjectType type) { this.type = type; }

        /// <summary>
        /// Moves the writer to the place in the map file this object was read from.
        /// </summary>
        public void SeekToObjectMapOffset(ref EndianWriter BW)
        {
            BW.SeekTo(mapoffset);
        }

        public abstract BaseObject Clone();
    }
}
