using System.IO;

namespace core
{
    /// <summary>
    /// One tag's meta: where it is, its magic, its bytes (MS) and its interface. Meta() is the
    /// empty one TagCompiler fills.
    /// </summary>
    public class Meta
    {
        public int offset;
        public int magic;
        public int size;
        public string tagType;
        public string name;
        public MemoryStream MS;
        private int tagnumber = -1;
        private CompiledTagInterface metainterface;

        public Meta()
        {
        }

        public Meta(int tagnumber, ref Map map)
        {
            this.tagnumber = tagnumber;
            offset = map.Meta[tagnumber].Offset;
            magic = GetMetaMagic(tagnumber, ref map);
            size = map.Meta[tagnumber].Size;
            tagType = map.Meta[tagnumber].TagType;
            name = map.FileName[tagnumber].Name;
            map.io.Open();
            map.io.In.SeekTo(offset);
            MS = new MemoryStream();
            MS.Write(map.io.In.ReadBytes(size), 0, size);
            map.io.Close();
            if (map.Meta[tagnumber].Interface == null)
                map.Meta[tagnumber].Interface = new CompiledTagInterface(tagnumber, map);
            metainterface = map.Meta[tagnumber].Interface;
        }

        public int Offset { get { return offset; } }
        public int Magic { get { return magic; } }
        public int Size { get { return size; } }
        public string TagType { get { return tagType; } }
        public int Tag_Number { get { return tagnumber; } }
        public CompiledTagInterface Interface { get { return metainterface; } }

        public void SaveMetaToFile(string filename)
        {
            File.WriteAllBytes(filename, MS.ToArray());
        }

        /// <summary>
        /// The magic of a tag's pointers: the map's, or for a structure BSP's tags their BSP's.
        /// </summary>
        public static int GetMetaMagic(int tagnumber, ref Map map)
        {
            return map.Meta[tagnumber].Magic;
        }
    }
}
