// Stand-in for GameDevWare.Serialization's MessagePack writer: writes MessagePack to a stream (maps,
// arrays, strings, the shortest integer form, float32 and float64, booleans, nil).
using System;
using System.IO;
using System.Text;

namespace GameDevWare.Serialization.MessagePack
{
    public class MsgPackWriter : IJsonWriter
    {
        private readonly Stream _stream;
        private readonly byte[] _buffer = new byte[9];

        public MsgPackWriter(Stream stream, SerializationContext context)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");
            _stream = stream;
            Context = context ?? new SerializationContext();
        }

        public SerializationContext Context { get; private set; }

        public void Flush()
        {
            _stream.Flush();
        }

        public void WriteObjectBegin(int numberOfMembers)
        {
            WriteHeader(numberOfMembers, 0x80, 0xde);
        }

        public void WriteObjectEnd()
        {
        }

        public void WriteArrayBegin(int numberOfMembers)
        {
            WriteHeader(numberOfMembers, 0x90, 0xdc);
        }

        public void WriteArrayEnd()
        {
        }

        public void WriteMember(string memberName)
        {
            WriteString(memberName);
        }

        public void WriteString(string value)
        {
            if (value == null)
            {
                WriteNull();
                return;
            }
            var bytes = Encoding.UTF8.GetBytes(value);
            if (bytes.Length < 32)
                _stream.WriteByte((byte)(0xa0 | bytes.Length));
            else if (bytes.Length <= byte.MaxValue)
                Write(0xd9, (ulong)bytes.Length, 1);
            else if (bytes.Length <= ushort.MaxValue)
                Write(0xda, (ulong)bytes.Length, 2);
            else
                Write(0xdb, (ulong)bytes.Length, 4);
            _stream.Write(bytes, 0, bytes.Length);
        }

        public void WriteBoolean(bool value)
        {
            _stream.WriteByte(value ? (byte)0xc3 : (byte)0xc2);
        }

        public void WriteNumber(int number)
        {
            WriteNumber((long)number);
        }

        public void WriteNumber(long number)
        {
            if (number >= 0 && number < 128)
                _stream.WriteByte((byte)number);
            else if (number < 0 && number >= -32)
                _stream.WriteByte((byte)(sbyte)number);
            else if (number >= sbyte.MinValue && number <= sbyte.MaxValue)
                Write(0xd0, (ulong)number, 1);
            else if (number >= short.MinValue && number <= short.MaxValue)
                Write(0xd1, (ulong)number, 2);
            else if (number >= int.MinValue && number <= int.MaxValue)
                Write(0xd2, (ulong)number, 4);
            else
                Write(0xd3, (ulong)number, 8);
        }

        public void WriteNumber(float number)
        {
            Write(0xca, (uint)BitConverter.SingleToInt32Bits(number), 4);
        }

        public void WriteNumber(double number)
        {
            Write(0xcb, (ulong)BitConverter.DoubleToInt64Bits(number), 8);
        }

        public void WriteNull()
        {
            _stream.WriteByte(0xc0);
        }

        private void WriteHeader(int count, int fixCode, int code16)
        {
            if (count < 16)
                _stream.WriteByte((byte)(fixCode | count));
            else if (count <= ushort.MaxValue)
                Write(code16, (ulong)count, 2);
            else
                Write(code16 + 1, (ulong)count, 4);
        }

        // Writes a code and then the low bytes of a value, big-endian.
        private void Write(int code, ulong value, int size)
        {
            _buffer[0] = (byte)code;
            for (int i = 0; i < size; i++)
                _buffer[size - i] = (byte)(value >> (8 * i));
            _stream.Write(_buffer, 0, size + 1);
        }
    }
}
