using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using static core.IO.EndianIO;


namespace core
{
    public sealed class Functions
    {
        /// <summary>
        /// Returns how many bytes must be added to size to reach the next multiple of
        /// paddingchunksize, and 0 when size is already aligned. For example, size 0x13 with chunk
        /// 0x10 leaves remainder 3 and gives 0xD. A chunk size of zero throws
        /// DivideByZeroException.
        /// </summary>
        public static int Padding(int size, int paddingchunksize)
        {
            int remainder = 0;
            Math.DivRem(size, paddingchunksize, out remainder);
            if (remainder == 0) return 0;
            int padding = paddingchunksize - remainder;
            return padding;
        }

        /// <summary>
        /// Splits a raw data pointer: its top two bits pick the file (this map, mainmenu.map,
        /// shared.map, single_player_shared.map) and the low 30 bits are the offset in it.
        /// </summary>
        public static void ParsePointer(ref int pointer, ref MapTypes type)
        {
            type = new MapTypes[] { MapTypes.Internal, MapTypes.MainMenu, MapTypes.MPShared, MapTypes.SPShared }[(pointer >> 30) & 3];
            pointer &= 0x3FFFFFFF;
        }
    }
}
