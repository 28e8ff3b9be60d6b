using System;
using System.Collections.Generic;
using System.ComponentModel;
using static core.IO.EndianIO;
using static core.Map;

namespace core.TagInterface
{
    /// <summary>
    /// A block of chunks that share one layout: a count and a pointer in the meta (Halo2: 8 bytes;
    /// HaloCE: 12, with a trailing zero). Each chunk is a copy of the layout whose Parent is this
    /// block and whose Chunk_Number is its index.
    /// </summary>
    public class TagBlock : BaseObject
    {
        private TagBlockLayout layout;
        private HaloVersionEnum haloversion;
        private int padding_interval;
        private Pointer translation = new Pointer("Translation");
        public List<TagBlockLayout> chunks = new List<TagBlockLayout>();

        static TagBlock()
        {
            // The property grid lists a block's chunks and a chunk's fields through these.
            TypeDescriptor.AddProvider(new FieldDescriptionProvider(typeof(TagBlock)), typeof(TagBlock));
            TypeDescriptor.AddProvider(new FieldDescriptionProvider(typeof(TagBlockLayout)), typeof(TagBlockLayout));
        }

        public TagBlock(string name, TagBlockLayout layout, int count, HaloVersionEnum haloversion)
            : this(name, layout, haloversion)
        {
            CreateChunks(count);
        }

        public TagBlock(string name, TagBlockLayout layout, HaloVersionEnum haloversion)
            : base(name)
        {
            this.layout = layout;
            this.haloversion = haloversion;
            size = haloversion == HaloVersionEnum.Halo2 ? 8 : 12;
            type = BaseObjectType.TagBlock;
        }

        /// <summary>
        /// padding_interval is the alignment TagCompiler gives the block's chunks in the map.
        /// </summary>
        public TagBlock(string name, TagBlockLayout layout, HaloVersionEnum haloversion, int padding_interval)
            : this(name, layout, haloversion)
        {
            this.padding_interval = padding_interval;
        }

        public TagBlockLayout Layout { get { return layout; } }
        public List<TagBlockLayout> Chunks { get { return chunks; } }
        public int ChunkCount { get { return chunks.Count; } }
        public int ChunkSize { get { return layout.Chunk_Size; } }
        public int Padding_Interval { get { return padding_interval; } }
        public Pointer Translation { get { return translation; } }

        public TagBlockLayout GetChunk(int index)
        {
            return chunks[index];
        }

        /// <summary>
        /// Replaces the chunks with count new copies of the layout.
        /// </summary>
        public void CreateChunks(int count)
        {
            chunks.Clear();
            for (int i = 0; i < count; i++)
            {
                TagBlockLayout chunk = layout.New();
                chunk.Parent = this;
                chunk.Chunk_Number = i;
                chunks.Add(chunk);
            }
        }

        /// <summary>
        /// Reads every chunk's fields in turn from where the reader stands.
        /// </summary>
        public void ReadChunks(ref EndianReader BR, int metaoffset, int magic, MetaInterface.InterfaceMode mode, Map map, HaloVersionEnum haloversion)
        {
            foreach (TagBlockLayout chunk in chunks)
                chunk.ReadFields(ref BR, metaoffset, magic, mode, map);
        }

        /// <summary>
        /// Writes every chunk's fields in turn where the writer stands.
        /// </summary>
        public void WriteChunks(ref EndianWriter BW, int magic, int metaoffset, MetaInterface.InterfaceMode mode)
        {
            foreach (TagBlockLayout chunk in chunks)
                chunk.WriteFields(ref BW, magic, metaoffset, mode);
        }

        /// <summary>
        /// Reads the count and the pointer, and makes that many chunks. In compiled mode the
        /// pointer gives the translation: its file offset through magic, and its offset in the meta
        /// (this field's MapOffset less its MetaOffset is the meta's offset).
        /// </summary>
        public void Read(ref EndianReader BR, int magic, Map map, MetaInterface.InterfaceMode mode)
        {
            int count = BR.ReadInt32();
            int pointer = BR.ReadInt32();
            if (haloversion != HaloVersionEnum.Halo2) BR.ReadInt32();
            CreateChunks(count);
            if (mode == MetaInterface.InterfaceMode.CompiledTagMode)
            {
                translation.Memory_Address = pointer;
                translation.Map_Translation_Offset = pointer - magic;
                translation.Meta_Translation_Offset = pointer - magic - (MapOffset - MetaOffset);
            }
        }

        /// <summary>
        /// Writes the count and the pointer to the chunks: 0 when there are none.
        /// </summary>
        public void Write(ref EndianWriter BW, int magic, int metaoffset)
        {
            BW.Write(ChunkCount);
            BW.Write(ChunkCount == 0 ? 0 : translation.Meta_Translation_Offset + metaoffset + magic);
            if (haloversion != HaloVersionEnum.Halo2) BW.Write(0);
        }

        public override BaseObject Clone()
        {
            TagBlock clone = new TagBlock(name, layout, haloversion, padding_interval);
            clone.translation = (Pointer)translation.Clone();
            foreach (TagBlockLayout chunk in chunks)
            {
                TagBlockLayout copy = chunk.Clone();
                copy.Parent = clone;
                copy.Chunk_Number = clone.chunks.Count;
                clone.chunks.Add(copy);
            }
            clone.SetMetaOffset(MetaOffset);
            clone.SetOffset(Offset);
            clone.SetMapOffset(MapOffset);
            clone.SetType(Type);
            return clone;
        }

        #region Property grid

        private class FieldDescriptionProvider : TypeDescriptionProvider
        {
            public FieldDescriptionProvider(Type type) : base(TypeDescriptor.GetProvider(type)) { }

            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
            {
                return new FieldTypeDescriptor(base.GetTypeDescriptor(objectType, instance), instance);
            }
        }

        /// <summary>
        /// A block shows its chunks, a chunk its fields, each under its name.
        /// </summary>
        private class FieldTypeDescriptor : CustomTypeDescriptor
        {
            private object instance;

            public FieldTypeDescriptor(ICustomTypeDescriptor parent, object instance) : base(parent) { this.instance = instance; }

            public override TypeConverter GetConverter() { return new MetaInterface.BaseObjectConverter(); }

            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) { return GetProperties(); }

            public override PropertyDescriptorCollection GetProperties()
            {
                List<PropertyDescriptor> properties = new List<PropertyDescriptor>();
                if (instance is TagBlock)
                    foreach (TagBlockLayout chunk in ((TagBlock)instance).chunks)
                        properties.Add(new FieldDescriptor("Chunk " + properties.Count, chunk));
                else if (instance is TagBlockLayout)
                {
                    foreach (BaseObject field in (TagBlockLayout)instance)
                        properties.Add(new FieldDescriptor(field.Name == "" ? "#" + properties.Count : field.Name, field));
                    // Values a layout holds beside its fields, such as a sound's data.
                    foreach (PropertyDescriptor property in base.GetProperties())
                        if (property.Category == "Values") properties.Add(property);
                }
                return new PropertyDescriptorCollection(properties.ToArray());
            }
        }

        private class FieldDescriptor : PropertyDescriptor
        {
            private object value;

            public FieldDescriptor(string name, object value) : base(name, new Attribute[] { new CategoryAttribute("Values") }) { this.value = value; }

            public override Type ComponentType { get { return typeof(object); } }
            public override bool IsReadOnly { get { return true; } }
            public override Type PropertyType { get { return value.GetType(); } }
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return value; }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { }
            public override bool ShouldSerializeValue(object component) { return false; }
        }

        #endregion
    }
}
