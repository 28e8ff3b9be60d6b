/*
 * Serializes a tag's block tree into a little-endian memory stream returned as a Meta. A
 * depth-first write pass records where each block lands, then a fix-up pass seeks back to each
 * block field and writes its reference using the map offset and magic. The stream, meta and
 * counter are static and reset at the start of each compile, so one compile must finish before the
 * next starts.
 */
using System.IO;
using core.IO;
using core.TagInterface;

namespace core
{
	public sealed class TagCompiler
	{
		static EndianIO io;
		static Meta meta;
		static int rawhack = 0;

		public static Meta CompileMetaFromTagInterface(MetaInterface metainterface, int mapoffset, int magic)
		{
			rawhack = 0;
			meta = new Meta();
			meta.offset = mapoffset;
			meta.MS = new MemoryStream();
			meta.magic = magic;

			io = new EndianIO(meta.MS, EndianType.LittleEndian);
			io.Open();

			io.Out.SeekTo(0);

			meta.tagType = metainterface.Tag_Type;
			meta.name = metainterface.Tag_Name;
			
			RecursivelyWriteElements(metainterface.Header);
			
			int metalength = (int)io.Out.BaseStream.Position;

			// Pad end of meta to 4 boundary, just in case
			int paddedlength = 4 - (metalength % 4);
			// Example: a 10-byte meta gives 4 - 2 = 2 padding bytes; a 12-byte meta gives 4,
			// meaning already aligned, so nothing is written.
			if (paddedlength != 4)
			{
				byte[] padding = new byte[paddedlength];
				io.Out.Write(padding);
			}
						
			RecursivelyFixTagBlocks(metainterface.Header);

			// Length is used, not Position, because the fix-up pass leaves the cursor at the last
			// block reference it wrote.
			meta.size = (int)io.Out.BaseStream.Length;

			io.Close();

			return meta;
		}

		public static Meta CompileSBSPMetaFromTagInterface(MetaInterface metainterface, int mapoffset, int magic,
			MetaInterface lightmap)
		{
			rawhack = 0;
			meta = new Meta();
			meta.offset = mapoffset;
			meta.MS = new MemoryStream();
			meta.magic = magic;

			io = new EndianIO(meta.MS, EndianType.LittleEndian);
			io.Open();

			io.Out.SeekTo(0);

			meta.tagType = metainterface.Tag_Type;
			meta.name = metainterface.Tag_Name;

			// Write sbsp
			RecursivelyWriteElements(metainterface.Header);
			RecursivelyFixTagBlocks(metainterface.Header);
			int sbsp_end = (int)io.Out.BaseStream.Length;

			// Write ltmp to map buffer
			io.Out.SeekTo(sbsp_end);
			RecursivelyWriteElements(lightmap.Header);
			RecursivelyFixTagBlocks(lightmap.Header);
			int ltmp_end = (int)io.Out.BaseStream.Length;

			// Pad to 4096
			int pad = 4096 - (ltmp_end % 4096);
			// Example: 5000 bytes gives 5000 % 4096 = 904, so 3192 bytes are added to reach 8192;
			// the seek is needed because the fix-up pass moved the cursor back into the data.
			if (pad != 4096)
			{
				byte[] padding = new byte[pad];
				io.Out.SeekTo(ltmp_end);
				io.Out.Write(padding);
			}
			
			meta.size = (int)io.Out.BaseStream.Length;

			// Offset tags when we write them
			int disp_offset = mapoffset + 16 + magic;
			int lightmap_offset = mapoffset + sbsp_end + magic;

			// These three values overwrite the start of the written sbsp: the total size, the map
			// address 16 bytes into the meta, and the map address where the lightmap begins.
			io.Out.SeekTo(0);
			io.Out.Write(meta.size);
			io.Out.Write(disp_offset);
			io.Out.Write(lightmap_offset);

			io.Close();

			return meta;
		}

		static void RecursivelyWriteElements(TagBlock tagblock)
		{
			// A block with no chunks writes nothing and never gets a translation offset.
			if(tagblock.ChunkCount == 0) return;

			// Write padding to map buffer, if necessary
			if (meta.TagType == "phmo" && tagblock.Name != "phmo")
			{
				// Alignment is measured on the map address (stream position plus offset plus
				// magic), not the stream position; phmo tags align every block except one named
				// phmo to 16 and ignore Padding_Interval.
				long position = io.Out.BaseStream.Position + meta.offset + meta.magic;
				Padding.Write(ref io.Out, position, 16);
			}

			if (tagblock.Padding_Interval != 0 && meta.TagType != "phmo")
			{
				long position = io.Out.BaseStream.Position + meta.offset + meta.magic;
				Padding.Write(ref io.Out, position, tagblock.Padding_Interval);
			}

			// Offset tagblock relative to meta base address
			tagblock.Translation.Meta_Translation_Offset = (int)io.Out.BaseStream.Position;
			tagblock.WriteChunks(ref io.Out, meta.Offset, meta.Magic, MetaInterface.InterfaceMode.CompiledTagMode);

			RecursivelyLookForTagBlocks(tagblock);
		}

		static void RecursivelyLookForTagBlocks(TagBlock tagblock)
		{
      core.TagInterface.TagBlock childblock;
			foreach (TagBlockLayout tblayout in tagblock.chunks)
			foreach (BaseObject obj in tblayout)
			{
				// Raw_Tag_Block is tested first, so such an object is followed through its
				// Resource_Block rather than handled as a plain block.
				if (obj is Raw_Tag_Block)
				{
          childblock = ((Raw_Tag_Block)obj).Resource_Block;
					RecursivelyWriteElements(childblock);
				}
				else if(obj is TagBlock)
				{
					childblock = (TagBlock)obj;
					
					RecursivelyWriteElements(childblock);
				}
			}

		}

		static void RecursivelyFixTagBlocks(TagBlock tagblock)
		{
      core.TagInterface.TagBlock childblock;
			foreach (TagBlockLayout tblayout in tagblock.chunks)
			foreach (BaseObject obj in tblayout)
			{
				if (obj is Raw_Tag_Block)
				{
					// The reference inside a raw block field sits 16 bytes past the field's start;
					// the resource block's own children are not visited by this pass.
					io.Out.SeekTo(obj.MetaOffset + 16);

					childblock = ((Raw_Tag_Block)obj).Resource_Block;

					rawhack -= ((Raw_Tag_Block)obj).Total_Raw_Data_Size;

					childblock.Write(ref io.Out, meta.magic, meta.offset);
				}
				else if (obj is TagBlock)
				{
					io.Out.SeekTo(obj.MetaOffset);

					childblock = (TagBlock)obj;

					childblock.Write(ref io.Out, meta.magic, meta.offset);

					RecursivelyFixTagBlocks(childblock);
				}
			}
		}
	}
}
