using System;
using System.Xml.Serialization;
using System.Windows.Forms;
using core.IO.EndianIO;
using core.H1.Bitmap;
using core.H2.Bitmap;
using core.H1.bitmaptagconverter;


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

        public static void ParsePointer(ref int pointer, ref MapTypes type)
        {
        }
    }
}
