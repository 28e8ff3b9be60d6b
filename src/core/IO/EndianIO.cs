using System;
using System.IO;

namespace core.IO
{
    /// <summary>
    /// Opens a file, or wraps a stream, for reading and writing in one byte order. In and Out are
    /// fields so callers can pass them by ref.
    /// </summary>
    public class EndianIO
    {
        private string filepath;
        private Stream stream;
        private EndianType endiantype;

        public EndianReader In;
        public EndianWriter Out;

        public EndianIO(string filepath, EndianType endiantype)
        {
            this.filepath = filepath;
            this.endiantype = endiantype;
        }

        public EndianIO(Stream stream, EndianType endiantype)
        {
            this.stream = stream;
            this.endiantype = endiantype;
        }

        /// <summary>
        /// A file is opened for reading and writing; a wrapped stream is used as it is.
        /// </summary>
        public void Open()
        {
            if (filepath != null)
                stream = new FileStream(filepath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite);
            In = new EndianReader(stream, endiantype);
            Out = new EndianWriter(stream, endiantype);
        }

        /// <summary>
        /// Flushes the writer; only a file this object opened is closed, a wrapped stream stays open.
        /// </summary>
        public void Close()
        {
            Out.Flush();
            if (filepath != null)
                stream.Close();
        }

        /// <summary>
        /// Gives the bytes of a value in the stream's order from the machine's little-endian bytes.
        /// </summary>
        private static byte[] Order(byte[] bytes, EndianType endiantype)
        {
            if (endiantype == EndianType.BigEndian)
                Array.Reverse(bytes);
            return bytes;
        }

        public class EndianReader : BinaryReader
        {
            private EndianType endiantype;

            public EndianReader(Stream stream, EndianType endiantype)
                : base(stream)
            {
                this.endiantype = endiantype;
            }

            public void SeekTo(long position)
            {
                BaseStream.Position = position;
            }

            private byte[] ReadOrdered(int count)
            {
                return Order(ReadBytes(count), endiantype);
            }

            public override short ReadInt16() { return BitConverter.ToInt16(ReadOrdered(2), 0); }
            public override ushort ReadUInt16() { return BitConverter.ToUInt16(ReadOrdered(2), 0); }
            public override int ReadInt32() { return BitConverter.ToInt32(ReadOrdered(4), 0); }
            public override float ReadSingle() { return BitConverter.ToSingle(ReadOrdered(4), 0); }
        }

        public class EndianWriter : BinaryWriter
        {
            private EndianType endiantype;

            public EndianWriter(Stream stream, EndianType endiantype)
                : base(stream)
            {
                this.endiantype = endiantype;
            }

            public void SeekTo(long position)
            {
                BaseStream.Position = position;
            }

            public override void Write(short value) { base.Write(Order(BitConverter.GetBytes(value), endiantype)); }
            public override void Write(ushort value) { base.Write(Order(BitConverter.GetBytes(value), endiantype)); }
            public override void Write(int value) { base.Write(Order(BitConverter.GetBytes(value), endiantype)); }
            public override void Write(float value) { base.Write(Order(BitConverter.GetBytes(value), endiantype)); }
        }
    }
}
