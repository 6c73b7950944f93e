// Stand-in for Unity's UnityEngine.Texture2D (headless; not the real engine).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture2D : Texture
    {
        static readonly uint[] crcTable = BuildCrcTable();
        int pixelWidth;
        int pixelHeight;
        byte[] imageBytes;

        public Texture2D(int width, int height)
        {
            pixelWidth = width;
            pixelHeight = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
        }

        public override int width
        {
            get { return pixelWidth; }
        }

        public override int height
        {
            get { return pixelHeight; }
        }

        public bool LoadImage(byte[] data)
        {
            if (data == null || !(ReadPngSize(data, out int w, out int h) || ReadJpegSize(data, out w, out h)))
            {
                return false;
            }
            imageBytes = (byte[])data.Clone();
            pixelWidth = w;
            pixelHeight = h;
            return true;
        }

        public byte[] EncodeToPNG()
        {
            if (imageBytes != null)
            {
                return (byte[])imageBytes.Clone();
            }
            return BlankPng(Math.Max(1, pixelWidth), Math.Max(1, pixelHeight));
        }

        static bool ReadPngSize(byte[] data, out int w, out int h)
        {
            w = h = 0;
            byte[] signature = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A };
            if (data.Length < 24)
            {
                return false;
            }
            for (int i = 0; i < signature.Length; i++)
            {
                if (data[i] != signature[i])
                {
                    return false;
                }
            }
            w = ReadInt32(data, 16);
            h = ReadInt32(data, 20);
            return w > 0 && h > 0;
        }

        static bool ReadJpegSize(byte[] data, out int w, out int h)
        {
            w = h = 0;
            if (data.Length < 4 || data[0] != 0xFF || data[1] != 0xD8)
            {
                return false;
            }
            int i = 2;
            while (i + 3 < data.Length)
            {
                if (data[i] != 0xFF)
                {
                    return false;
                }
                byte marker = data[i + 1];
                if (marker == 0xFF)
                {
                    i++;
                    continue;
                }
                if (marker == 0xD8 || marker == 0x01 || (marker >= 0xD0 && marker <= 0xD7))
                {
                    i += 2;
                    continue;
                }
                int length = (data[i + 2] << 8) | data[i + 3];
                bool startOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                if (startOfFrame && i + 8 < data.Length)
                {
                    h = (data[i + 5] << 8) | data[i + 6];
                    w = (data[i + 7] << 8) | data[i + 8];
                    return w > 0 && h > 0;
                }
                if (marker == 0xD9 || marker == 0xDA || length < 2)
                {
                    return false;
                }
                i += 2 + length;
            }
            return false;
        }

        static int ReadInt32(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }

        static byte[] BlankPng(int w, int h)
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
            byte[] header = new byte[13];
            WriteInt32(header, 0, w);
            WriteInt32(header, 4, h);
            header[8] = 8;
            header[9] = 6;
            WriteChunk(png, "IHDR", header);
            MemoryStream pixels = new MemoryStream();
            using (ZLibStream zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
            {
                byte[] row = new byte[1 + w * 4];
                for (int y = 0; y < h; y++)
                {
                    zlib.Write(row, 0, row.Length);
                }
            }
            WriteChunk(png, "IDAT", pixels.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream stream, string type, byte[] payload)
        {
            byte[] length = new byte[4];
            WriteInt32(length, 0, payload.Length);
            stream.Write(length, 0, 4);
            byte[] body = new byte[4 + payload.Length];
            for (int i = 0; i < 4; i++)
            {
                body[i] = (byte)type[i];
            }
            Array.Copy(payload, 0, body, 4, payload.Length);
            stream.Write(body, 0, body.Length);
            byte[] crc = new byte[4];
            WriteInt32(crc, 0, (int)Crc(body));
            stream.Write(crc, 0, 4);
        }

        static void WriteInt32(byte[] data, int offset, int value)
        {
            data[offset] = (byte)(value >> 24);
            data[offset + 1] = (byte)(value >> 16);
            data[offset + 2] = (byte)(value >> 8);
            data[offset + 3] = (byte)value;
        }

        static uint Crc(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc = crcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            return crc ^ 0xFFFFFFFF;
        }

        static uint[] BuildCrcTable()
        {
            uint[] table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }
    }
}
