/*
 * Loads a standalone tag file into a tree of tag blocks. The constructor derives the tag name from
 * the path, reads a four-character tag type at byte 36 and picks that type's layout. It then fills
 * a one-chunk root block from byte 64. RecursivelyReadElements walks the block tree and reads from
 * one reader in a fixed order, so the traversal order determines how the file's bytes are mapped
 * to fields. Errors while reading the type or the elements are swallowed, so a damaged file keeps
 * whatever was parsed before the failure.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using core.IO;
using static core.Map;
using core.TagInterface;
namespace core
{
	public class DecompiledTagInterface : MetaInterface
	{
		protected HaloVersionEnum haloversion;
		protected EndianIO io;
		public DecompiledTagInterface()
			: base(InterfaceMode.DecompiledTagMode)
		{
		}
		public DecompiledTagInterface(string filename, HaloVersionEnum haloversion, bool force_soft_coded)
			: base(InterfaceMode.DecompiledTagMode)
		{
			this.haloversion = haloversion;
			// The tag name is the file path with the tag folder prefix and the last extension
			// stripped; a path outside that folder or without a '.' throws here, before the file is
			// opened.
			string tag_path_removed = filename.Substring(Tag_Layouts.GetTagPath(haloversion).Length);
			tag_path_removed = tag_path_removed.Substring(0, tag_path_removed.LastIndexOf('.'));
			tagname = tag_path_removed;
			// The tag file is read big-endian, with the four-character tag type at byte 36 and the
			// element data from byte 64.
			io = new EndianIO(filename, EndianType.BigEndian);
			io.Open();
			io.In.SeekTo(36);
			try
			{
				// If this read throws, tagtype keeps its earlier value, and the lookup below
				// decides whether anything more is read.
				tagtype = core.TagInterface.String.ReadString(ref io.In, 4);
			}
			catch
			{
			}
			tagdef = Tag_Layouts.GetTagCategory(haloversion).GetTagDefinitionByTagType(tagtype);
			if (tagdef != null)
			{
				// force_soft_coded selects the XML-described layout instead of the compiled one,
				// and the root block is built with exactly one chunk.
				if (force_soft_coded) this.Header = new TagBlock(tagdef.TagType, tagdef.XML_Layout, 1, haloversion);
				else this.Header = new TagBlock(tagdef.TagType, tagdef.Layout, 1, haloversion);
				io.In.SeekTo(64);
				try
				{
					// Any exception ends the pass silently, leaving the chunks and payloads read
					// so far in Header.
					RecursivelyReadElements(Header, ref io.In);
				}
				catch
				{
				}
			}
			io.Close();
		}
		public static void RecursivelyReadElements(TagBlock tagblock, ref EndianIO.EndianReader br)
		{
			// Nested blocks are walked with an explicit stack, not with recursion. For each popped
			// block, its chunks and the raw payloads of its elements are read first. Its child
			// blocks come after that, the last-found child first.
			Stack<TagBlock> tagblockstack = new Stack<TagBlock>();
			tagblockstack.Push(tagblock);
			while (tagblockstack.Count > 0)
			{
				TagBlock tmp_tagblock = tagblockstack.Pop();
				// Pumps the Windows message queue between blocks, which keeps the UI responsive
				// during long reads.
				Application.DoEvents();
				if (tmp_tagblock.ChunkCount == 0) continue;
				tmp_tagblock.ReadChunks(ref br, 0, 0, InterfaceMode.DecompiledTagMode, null, HaloVersionEnum.Halo2);
				foreach (TagBlockLayout layout in tmp_tagblock.chunks)
				{
					foreach (BaseObject o in layout)
					{
						if (o is core.TagInterface.Raw_Tag_Block)
						{
							core.TagInterface.Raw_Tag_Block tmp = (core.TagInterface.Raw_Tag_Block)o;
							// The resource block is only queued here, so it is read after this raw
							// payload and after the remaining elements of the current block.
							tagblockstack.Push(tmp.Resource_Block);
							tmp.Read_Raw(ref br);
						}
						else if (o is core.TagInterface.Data)
						{
							core.TagInterface.Data tmp = (core.TagInterface.Data)o;
							tmp.Read_Raw(ref br);
						}
						else if (o is core.TagInterface.Bitmap_Raw)
						{
							core.TagInterface.Bitmap_Raw tmp = (core.TagInterface.Bitmap_Raw)o;
							for (int m_lodindex = 0; m_lodindex < 6; m_lodindex++)
							{
								tmp.Read_LOD_Raw(ref br, m_lodindex);
							}
						}
                        else if (o is core.TagInterface.TagBlock)
                        {
                            TagBlock tmp = (TagBlock)o;
                            tagblockstack.Push(tmp);
                        }
					}
				}
			}
		}
		private static void RecursivelyLookForTagBlocks(TagBlock tagblock, ref EndianIO.EndianReader br)
		{
			// This walk assumes the block's chunks were already read, and it goes depth-first.
			// Each child block, including its own children, is read before the next element. A raw
			// block's resource block is read before that block's raw payload.
			foreach (TagBlockLayout layout in tagblock.chunks)
			{
				foreach (BaseObject o in layout)
				{
					if (o is core.TagInterface.Raw_Tag_Block)
					{
						core.TagInterface.Raw_Tag_Block tmp = (core.TagInterface.Raw_Tag_Block)o;
						RecursivelyReadElements(tmp.Resource_Block, ref br);
						tmp.Read_Raw(ref br);
					}
					else if (o is core.TagInterface.Data)
					{
						core.TagInterface.Data tmp = (core.TagInterface.Data)o;
						tmp.Read_Raw(ref br);
					}
					else if (o is core.TagInterface.Bitmap_Raw)
					{
						core.TagInterface.Bitmap_Raw tmp = (core.TagInterface.Bitmap_Raw)o;
						for (int m_lodindex = 0; m_lodindex < 6; m_lodindex++)
						{
							tmp.Read_LOD_Raw(ref br, m_lodindex);
						}
					}
                    else if (o is core.TagInterface.TagBlock)
                    {
                        TagBlock tmp = (TagBlock)o;
                        RecursivelyReadElements(tmp, ref br);
                    }
				}
			}
		}
	}

}
