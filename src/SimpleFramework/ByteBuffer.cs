/*
 * A buffer works in one direction only. The parameterless constructor makes a writer over a
 * growing stream, and the byte[] constructor makes a reader over that data, so calling the other
 * side's methods meets a null field.
 */
using System.IO;

namespace SimpleFramework {
    /// <summary>
    /// A byte stream for messages: ints in network byte order, and byte arrays after their
    /// length as an int.
    /// </summary>
    public class ByteBuffer {
        MemoryStream stream;
        BinaryWriter writer;
        BinaryReader reader;

        public ByteBuffer() {
            stream = new MemoryStream();
            writer = new BinaryWriter(stream);
        }

        public ByteBuffer(byte[] data) {
            stream = new MemoryStream(data);
            reader = new BinaryReader(stream);
        }

        public void Close() {
            if (writer != null) writer.Close();
            if (reader != null) reader.Close();
            stream.Close();
            writer = null;
            reader = null;
            stream = null;
        }

        public void WriteInt(int v) {
            // BinaryWriter writes little-endian, so the value passes through
            // Converter.GetBigEndian first, and ReadInt undoes it the same way.
            writer.Write(Converter.GetBigEndian(v));
        }

        public void WriteBytes(byte[] v) {
            // A 3-byte array takes 7 bytes: 4 for the length, then the 3 bytes.
            WriteInt(v.Length);
            writer.Write(v);
        }

        public int ReadInt() {
            return Converter.GetBigEndian(reader.ReadInt32());
        }

        public byte[] ReadBytes() {
            int len = ReadInt();
            // BinaryReader.ReadBytes returns fewer bytes than len when the data ends early, rather
            // than failing.
            return reader.ReadBytes(len);
        }

        public byte[] ToBytes() {
            // Flush moves buffered writes into the stream; ToArray returns the whole content
            // whatever the position.
            if (writer != null) writer.Flush();
            return stream.ToArray();
        }
    }
}
