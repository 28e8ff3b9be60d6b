/*
 * Describes one chunk of a tag block as an ordered list of field objects whose order must match
 * the byte order in the stream, since fields are read and written one after another. Add places
 * each field at the running byte total, so ChunkSize ends up as the chunk's length and each
 * field's Offset as its position within the chunk. ReadFields and WriteFields walk the list, set
 * each field's parent and offsets, and pass the reader or writer to the field's own Read or Write,
 * chosen by its Type. New and Clone build another layout, either by re-creating a hard-coded
 * subclass by reflection or by cloning every listed field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using static core.IO.EndianIO;

namespace core.TagInterface
{
    public class TagBlockLayout : List<BaseObject>
    {
        /// <summary>
        /// Position of this chunk among the block's chunks; in compiled mode a field's MetaOffset
        /// is Meta_Translation_Offset + Offset + ChunkSize * ChunkNumber, so with a translation
        /// offset of 100, a chunk size of 12, chunk number 2 and a field offset of 4 the field
        /// lands at 100 + 4 + 24 = 128.
        /// </summary>
        protected int ChunkNumber;
        /// <summary>
        /// Running byte total of the listed fields; only this class's Add and RemoveAt change it,
        /// so other List methods leave it unchanged.
        /// </summary>
        protected int ChunkSize;
        /// <summary>
        /// Decides how New and Clone rebuild the layout: true re-creates the runtime subclass
        /// through its parameterless constructor, false clones each listed field into a plain
        /// TagBlockLayout.
        /// </summary>
        protected bool is_hard_coded = true;

        /// <summary>
        /// Handed to every field in Add and again at the start of each field's read.
        /// </summary>
        TagBlock parent;


        /// <summary>
        /// Pass false for a layout whose fields are added at run time rather than defined by a
        /// subclass.
        /// </summary>
        public TagBlockLayout(bool hard_coded)
        {
            is_hard_coded = hard_coded;
        }

        public TagBlockLayout()
        {
        }
        #region Accessors

        /// <summary>
        /// gets or sets the is hard coded
        /// </summary>
        public bool Is_Hard_Coded
        {
            get { return is_hard_coded; }
            set { is_hard_coded = value; }
        }

        /// <summary>
        /// Gets or Sets the Chunk Number, if there is an Enumerable Index Object
        /// used in the tag
        /// </summary>
        public int Chunk_Number
        {
            get { return ChunkNumber; }
            set { ChunkNumber = value; }
        }

        /// <summary>
        /// gets the chunksize of the object
        /// </summary>
        public int Chunk_Size
        {
            get { return ChunkSize; }
        }

        /// <summary>
        /// gets or sets the parent of the tagblock
        /// </summary>
        public TagBlock Parent
        {
            get { return parent; }
            set { parent = value; }

        }

        /// <summary>
        /// Hides the List indexer with the same behaviour; setting an entry does not update
        /// ChunkSize or the new field's offset.
        /// </summary>
        public new BaseObject this[int indexer]
        {
            get { return base[indexer]; }
            set { base[indexer] = value; }
        }
        #endregion

        /// <summary>
        /// Adds an Object to the Chunk, and sets its Parent
        /// </summary>
        /// <param name="obj"></param>
        public new void Add(BaseObject obj)
        {
            // The offset is the size total before this field, so fields sit back to back: adding a
            // 4-byte EnumerableIndex and then a 2-byte Enumerator gives offsets 0 and 4 and a
            // ChunkSize of 6.
            obj.SetOffset(ChunkSize);
            // Uses whatever Parent is at the time of the call, which may still be null; ReadFields
            // sets it again before reading.
            obj.SetParent(Parent);

            base.Add(obj);
            ChunkSize += obj.Size;
        }

        /// <summary>
        /// Removes an Object at the index
        /// </summary>
        /// <param name="index"></param>
        public new void RemoveAt(int index)
        {
            // The size is taken before removal because afterwards base[index] names the next
            // field; the offsets of later fields keep their old values.
            ChunkSize -= base[index].Size;
            base.RemoveAt(index);
        }

        #region Reading/Writing

        /// <summary>
        /// Reads the fields from the chunk
        /// </summary>
        /// <param name="BR">the endianreader</param>
        /// <param name="metaoffset">the metaoffset</param>
        /// <param name="magic">the magic</param>
        /// <param name="mode">the interface mode</param>
        /// <param name="map">the current map</param>
        public virtual void ReadFields(ref EndianReader BR, int metaoffset,
           int magic, MetaInterface.InterfaceMode mode, Map map)
        {
            // Each field's Read consumes its bytes from BR, so the reader must start at the
            // chunk's first byte.
            foreach (BaseObject o in this)
            {
                o.SetParent(Parent);
                if (mode == MetaInterface.InterfaceMode.CompiledTagMode)//reading from a compiled tag
                    o.SetMetaOffset(Parent.Translation.Meta_Translation_Offset + o.Offset + Chunk_Size * Chunk_Number);
                else if (mode == MetaInterface.InterfaceMode.DecompiledTagMode)//reading from a loaded uncompiled tag
                    o.SetMetaOffset((int)BR.BaseStream.Position - 64);

                // Runs after the MetaOffset update above, so the map offset is built from the new
                // value.
                o.SetMapOffset(metaoffset + o.MetaOffset);//set the mapoffset



                // A Type with no case here is not read, and the reader does not move past its
                // bytes.
                switch (o.Type)
                {
                    case BaseObjectType.Padding: ((Padding)o).Read(ref BR); break;
                    case BaseObjectType.ShortInteger: ((ShortInteger)o).Read(ref BR); break;
                    case BaseObjectType.RealFloat: ((RealFloat)o).Read(ref BR); break;
                    case BaseObjectType.ByteInteger: ((ByteInteger)o).Read(ref BR); break;
                    case BaseObjectType.LongInteger: ((LongInteger)o).Read(ref BR); break;
                    case BaseObjectType.StringID: ((StringID)o).Read(ref BR, mode, map); break;
                    // Nested blocks get magic, map and mode so they can read their own chunks.
                    case BaseObjectType.TagBlock: ((TagBlock)o).Read(ref BR, magic, map, mode); break;
                    case BaseObjectType.HaloTagType: ((HaloTagType)o).Read(ref BR); break;
                    case BaseObjectType.TagIdent: ((TagIdent)o).Read(ref BR, mode, map); break;
                    // Only tag references and raw tag blocks receive the map-side metaoffset.
                    case BaseObjectType.TagReference: ((TagReference)o).Read(ref BR, metaoffset, mode, map); break;
                    case BaseObjectType.Raw_Tag_Block: ((Raw_Tag_Block)o).Read(ref BR, magic, metaoffset, mode, ref map); break;
                    case BaseObjectType.Bitmap_Raw: ((Bitmap_Raw)o).Read(ref BR); break;
                    case BaseObjectType.Unicode_Raw: ((Unicode_Raw)o).Read(ref BR); break;
                    case BaseObjectType.RawDataOffset: ((RawDataOffset)o).Read(ref BR); break;
                    case BaseObjectType.Data: ((Data)o).Read(ref BR); break;
                    // Sound_Raw and Animation_Raw objects are cast to Data, so they must be Data
                    // instances for the cast to succeed.
                    case BaseObjectType.Sound_Raw: ((Data)o).Read(ref BR); break;
                    case BaseObjectType.Animation_Raw: ((Data)o).Read(ref BR); break;
                    case BaseObjectType.EnumerableIndex: ((EnumerableIndex)o).Read(ref BR); break;
                    case BaseObjectType.Enumerator: ((core.TagInterface.Enumerator)o).Read(ref BR); break;
                    case BaseObjectType.Flags: ((Flags)o).Read(ref BR); break;
                    case BaseObjectType.RealRGBColor: ((RealRGBColor)o).Read(ref BR); break;
                    case BaseObjectType.RGBAColor: ((RGBAColor)o).Read(ref BR); break;
                    case BaseObjectType.RealRGBAColor: ((RealRGBAColor)o).Read(ref BR); break;
                    case BaseObjectType.RealARGBColor: ((RealARGBColor)o).Read(ref BR); break;
                    case BaseObjectType.RealBounds: ((RealBounds)o).Read(ref BR); break;
                    case BaseObjectType.RealEulerAngles3D: ((RealEulerAngles3D)o).Read(ref BR); break;
                    case BaseObjectType.Angle: ((Angle)o).Read(ref BR); break;
                    case BaseObjectType.RealFraction: ((RealFraction)o).Read(ref BR); break;
                    case BaseObjectType.RealPlane2D: ((RealPlane2D)o).Read(ref BR); break;
                    case BaseObjectType.RealPlane3D: ((RealPlane3D)o).Read(ref BR); break;
                    case BaseObjectType.RealPoint2D: ((RealPoint2D)o).Read(ref BR); break;
                    case BaseObjectType.RealPoint3D: ((RealPoint3D)o).Read(ref BR); break;
                    case BaseObjectType.RealQuaternion: ((RealQuaternion)o).Read(ref BR); break;
                    case BaseObjectType.RealVector3D: ((RealVector3D)o).Read(ref BR); break;
                    case BaseObjectType.String: ((core.TagInterface.String)o).Read(ref BR); break;
                    case BaseObjectType.TagBlockIndex: ((TagBlockIndex)o).Read(ref BR); break;
                }
            }

        }

        /// <summary>
        /// Writes the fields to the tag
        /// </summary>
        /// <param name="BW">the endianwriter</param>
        /// <param name="magic">the magic</param>
        /// <param name="metaoffset">the metaoffset</param>
        /// <param name="mode">the interface mode</param>
        public virtual void WriteFields(ref EndianWriter BW, int magic, int metaoffset, MetaInterface.InterfaceMode mode)
        {
            // Fields are written in list order, each Write advancing BW by that field's bytes.
            foreach (BaseObject o in this)
            {
                // Records the writer position before the field's bytes, so MetaOffset points at
                // the start of the field in the output; other modes keep the old value.
                if (mode == MetaInterface.InterfaceMode.CompiledTagMode)//writing to a compiled tag
                    o.SetMetaOffset((int)BW.BaseStream.Position);


                switch (o.Type)
                {
                    case BaseObjectType.ShortInteger: ((ShortInteger)o).Write(ref BW); break;
                    case BaseObjectType.StringID: ((StringID)o).Write(ref BW, mode); break;
                    // Nested blocks are written with magic and metaoffset but without the mode.
                    case BaseObjectType.TagBlock: ((TagBlock)o).Write(ref BW, magic, metaoffset); break;
                    case BaseObjectType.TagIdent: ((TagIdent)o).Write(ref BW, mode); break;
                    case BaseObjectType.TagReference: ((TagReference)o).Write(ref BW, mode); break;
                    case BaseObjectType.HaloTagType: ((HaloTagType)o).Write(ref BW); break;
                    case BaseObjectType.LongInteger: ((LongInteger)o).Write(ref BW); break;
                    case BaseObjectType.Padding: ((Padding)o).Write(ref BW); break;
                    case BaseObjectType.ByteInteger: ((ByteInteger)o).Write(ref BW); break;
                    case BaseObjectType.Angle: ((Angle)o).Write(ref BW); break;
                    case BaseObjectType.Raw_Tag_Block: ((Raw_Tag_Block)o).Write(ref BW, magic, metaoffset, mode); break;
                    case BaseObjectType.Bitmap_Raw: ((Bitmap_Raw)o).Write(ref BW); break;
                    case BaseObjectType.Unicode_Raw: ((Unicode_Raw)o).Write(ref BW); break;
                    case BaseObjectType.RawDataOffset: ((RawDataOffset)o).Write(ref BW); break;
                    case BaseObjectType.Data: ((Data)o).Write(ref BW); break;
                    case BaseObjectType.Sound_Raw: ((Data)o).Write(ref BW); break;
                    case BaseObjectType.Animation_Raw: ((Data)o).Write(ref BW); break;
                    case BaseObjectType.EnumerableIndex: ((EnumerableIndex)o).Write(ref BW); break;
                    case BaseObjectType.Enumerator: ((core.TagInterface.Enumerator)o).Write(ref BW); break;
                    case BaseObjectType.Flags: ((Flags)o).Write(ref BW); break;
                    case BaseObjectType.RealRGBAColor: ((RealRGBAColor)o).Write(ref BW); break;
                    case BaseObjectType.RGBAColor: ((RGBAColor)o).Write(ref BW); break;
                    case BaseObjectType.RealARGBColor: ((RealARGBColor)o).Write(ref BW); break;
                    case BaseObjectType.RealBounds: ((RealBounds)o).Write(ref BW); break;
                    case BaseObjectType.RealEulerAngles3D: ((RealEulerAngles3D)o).Write(ref BW); break;
                    case BaseObjectType.RealFloat: ((RealFloat)o).Write(ref BW); break;
                    case BaseObjectType.RealFraction: ((RealFraction)o).Write(ref BW); break;
                    case BaseObjectType.RealPlane2D: ((RealPlane2D)o).Write(ref BW); break;
                    case BaseObjectType.RealPlane3D: ((RealPlane3D)o).Write(ref BW); break;
                    case BaseObjectType.RealPoint2D: ((RealPoint2D)o).Write(ref BW); break;
                    case BaseObjectType.RealPoint3D: ((RealPoint3D)o).Write(ref BW); break;
                    case BaseObjectType.RealQuaternion: ((RealQuaternion)o).Write(ref BW); break;
                    case BaseObjectType.RealRGBColor: ((RealRGBColor)o).Write(ref BW); break;
                    case BaseObjectType.RealVector3D: ((RealVector3D)o).Write(ref BW); break;
                    case BaseObjectType.String: ((String)o).Write(ref BW); break;
                    case BaseObjectType.TagBlockIndex: ((TagBlockIndex)o).Write(ref BW); break;

                }
            }
        }

        #endregion

        #region Copying

        /// <summary>
        /// Returns a new, default instance of the TagBlockLayout
        /// </summary>
        /// <returns></returns>
        public TagBlockLayout New()
        {
            // In the hard-coded branch this instance is replaced by one of the runtime subclass,
            // which must have a public parameterless constructor; the result holds default values,
            // not this layout's values.
            TagBlockLayout tbl = new TagBlockLayout();
            if (is_hard_coded)
            {
                tbl = (TagBlockLayout)Activator.CreateInstance(this.GetType());
                return tbl;
            }
            else
            {
                tbl.Is_Hard_Coded = false;
                // Each field is cloned and re-added, so offsets and ChunkSize are computed afresh
                // for the copy.
                foreach (BaseObject o in this)
                    tbl.Add(o.Clone());
                return tbl;
            }
        }

        /// <summary>
        /// Gets a copy of the TagBlockLayout with values
        /// </summary>
        /// <returns></returns>
        public TagBlockLayout Clone()
        {
            TagBlockLayout tbl = new TagBlockLayout();
            if (is_hard_coded)
            {
                // Copies values as well: the subclass constructor builds fresh fields, then each
                // public field is overwritten with a clone of this layout's field.
                tbl = (TagBlockLayout)Activator.CreateInstance(this.GetType());
                tbl.ChunkNumber = ChunkNumber;
                Type t = tbl.GetType();
                // Both field arrays come from the same runtime type, so position f names the same
                // field in each.
                FieldInfo[] fis = t.GetFields(BindingFlags.Public | BindingFlags.Instance);
                int f = 0;
                foreach (FieldInfo i in this.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    // Every public instance field must hold a BaseObject; any other type fails the
                    // cast, and a null field throws at Clone.
                    BaseObject bo = (BaseObject)i.GetValue(this);
                    fis[f].SetValue(tbl, bo.Clone());
                    BaseObject n = (BaseObject)fis[f].GetValue(tbl);
                    // Puts the clone in the list at the same index as its field, which assumes the
                    // public fields are declared in the order the constructor added them;
                    // ChunkSize stays as the constructor computed it.
                    tbl[f] = n;
                    f++;
                }
                return tbl;
            }
            else
            {
                // ChunkNumber is not copied in this branch, so the copy's chunk number stays 0.
                tbl.Is_Hard_Coded = false;
                foreach (BaseObject o in this)
                {
                    tbl.Add(o.Clone());
                }
                return tbl;
            }
        } 
        #endregion
    }

}
