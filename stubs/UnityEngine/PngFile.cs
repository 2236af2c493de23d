// Part of the stand-in for UnityEngine.Texture2D (Unity engine): writes blank PNGs and reads a PNG's size.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    internal static class PngFile
    {
        private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static readonly uint[] CrcTable = MakeCrcTable();

        public static byte[] EncodeBlank(int width, int height, bool alpha)
        {
            width = Math.Max(1, width);
            height = Math.Max(1, height);
            int bytesPerPixel = alpha ? 4 : 3;
            MemoryStream png = new MemoryStream();
            png.Write(Signature, 0, Signature.Length);

            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;                      // bits per channel
            header[9] = (byte)(alpha ? 6 : 2);  // colour type: RGBA or RGB
            // compression, filter and interlace methods are all 0
            WriteChunk(png, "IHDR", header);

            MemoryStream compressed = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(compressed, CompressionLevel.Fastest, true))
            {
                // Each row is a filter byte (0) and the pixels, all zero.
                byte[] row = new byte[1 + width * bytesPerPixel];
                for (int y = 0; y < height; y++)
                {
                    zlib.Write(row, 0, row.Length);
                }
            }
            WriteChunk(png, "IDAT", compressed.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>Reads the size from the IHDR chunk that must follow the PNG signature.</summary>
        public static bool TryReadHeader(byte[] data, out int width, out int height, out bool alpha)
        {
            width = 0;
            height = 0;
            alpha = false;
            if (data == null || data.Length < 33)
            {
                return false;
            }
            for (int i = 0; i < Signature.Length; i++)
            {
                if (data[i] != Signature[i])
                {
                    return false;
                }
            }
            if (ReadBigEndian(data, 8) != 13 || Encoding.ASCII.GetString(data, 12, 4) != "IHDR")
            {
                return false;
            }
            uint w = ReadBigEndian(data, 16);
            uint h = ReadBigEndian(data, 20);
            if (w == 0 || h == 0 || w > int.MaxValue || h > int.MaxValue)
            {
                return false;
            }
            width = (int)w;
            height = (int)h;
            byte colourType = data[25];
            alpha = colourType == 4 || colourType == 6;
            return true;
        }

        private static void WriteChunk(Stream stream, string type, byte[] data)
        {
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            byte[] length = new byte[4];
            WriteBigEndian(length, 0, (uint)data.Length);
            stream.Write(length, 0, 4);
            stream.Write(typeBytes, 0, 4);
            stream.Write(data, 0, data.Length);
            uint crc = 0xFFFFFFFFu;
            crc = UpdateCrc(crc, typeBytes);
            crc = UpdateCrc(crc, data);
            byte[] crcBytes = new byte[4];
            WriteBigEndian(crcBytes, 0, crc ^ 0xFFFFFFFFu);
            stream.Write(crcBytes, 0, 4);
        }

        private static uint UpdateCrc(uint crc, byte[] data)
        {
            foreach (byte b in data)
            {
                crc = CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc;
        }

        private static uint[] MakeCrcTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static uint ReadBigEndian(byte[] buffer, int offset)
        {
            return ((uint)buffer[offset] << 24) | ((uint)buffer[offset + 1] << 16) |
                   ((uint)buffer[offset + 2] << 8) | buffer[offset + 3];
        }
    }
}
