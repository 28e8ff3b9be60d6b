using core.TagInterface;
using System.ComponentModel;
using static core.Map;

namespace core.H2
{
    /// <summary>
    /// The Halo2 sound tag; its data is in the map's ugh! tag, found through its pitch ranges.
    /// 20 bytes taken.
    /// </summary>
    public class snd_ : TagBlockLayout
    {
        public Padding pad1 = new Padding(8);
        public ShortInteger Pitch_Range_Index = new ShortInteger("Pitch Range Index");
        public ByteInteger Pitch_Range_Count = new ByteInteger("Pitch Range Count");
        public Padding pad2 = new Padding(9);

        public snd_()
        {
            Add(pad1);
            Add(Pitch_Range_Index);
            Add(Pitch_Range_Count);
            Add(pad2);
        }

        public static readonly snd_ Layout = new snd_();

        /// <summary>
        /// The sound's data gathered from the ugh! tag when the tag is opened.
        /// </summary>
        [Category("Values")]
        public Sound_Resource_Layout Sound_Resource { get; set; }
    }

    /// <summary>
    /// A sound's raw data chunks: the ugh! tag's permutation chunks of each of its permutations.
    /// </summary>
    public class Sound_Resource_Layout : TagBlockLayout
    {
        public TagBlock Sound_Raw_Data = new TagBlock("Sound Raw Data", ugh_.Sound_Raw_Data68_Layout.Layout, HaloVersionEnum.Halo2);

        public Sound_Resource_Layout()
        {
            Add(Sound_Raw_Data);
        }

        /// <summary>
        /// Follows the sound's pitch ranges (Sound_Permutations35) to their permutations
        /// (Sound_Choices44) and those to their chunks (Sound_Raw_Data68).
        /// </summary>
        public void LoadSoundDataFromUgh(snd_ snd, CompiledTagInterface ugh)
        {
            // Shown in the grid under the sound's own block.
            Parent = snd.Parent;
            ugh_ sounds = (ugh_)ugh.Header.GetChunk(0);
            for (int r = snd.Pitch_Range_Index.Value; r < snd.Pitch_Range_Index.Value + snd.Pitch_Range_Count.Value; r++)
            {
                ugh_.Sound_Permutations35_Layout range = (ugh_.Sound_Permutations35_Layout)sounds.Sound_Permutations35.GetChunk(r);
                for (int p = range.Index.Value; p < range.Index.Value + range.chunkCount.Value; p++)
                {
                    ugh_.Sound_Choices44_Layout permutation = (ugh_.Sound_Choices44_Layout)sounds.Sound_Choices44.GetChunk(p);
                    for (int c = permutation.Index.Value; c < permutation.Index.Value + permutation.chunkCount.Value; c++)
                        Sound_Raw_Data.chunks.Add(sounds.Sound_Raw_Data68.GetChunk(c));
                }
            }
        }
    }
}
