// Stand-in for the Unity engine: UnityEngine.Texture, Texture2D, RenderTexture and their enums. A texture
// has a size and settings, no pixels.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB565 = 7
    }

    public enum RenderTextureFormat
    {
        RGB565 = 4
    }

    public enum FilterMode
    {
        Point,
        Bilinear,
        Trilinear
    }

    public enum TextureWrapMode
    {
        Repeat,
        Clamp
    }

    public class Texture : Object
    {
        public int width { get; internal set; }

        public int height { get; internal set; }

        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;

        public TextureWrapMode wrapModeU { get; set; }

        public TextureWrapMode wrapMode
        {
            get { return wrapModeU; }
            set { wrapModeU = value; }
        }
    }

    public sealed class Texture2D : Texture
    {
        private IntPtr nativeTexture;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // a texture drawn by a native plug-in
        public static Texture2D CreateExternalTexture(int width, int height, TextureFormat format, bool mipChain, bool linear, IntPtr nativeTex)
        {
            return new Texture2D(width, height) { nativeTexture = nativeTex };
        }

        public void UpdateExternalTexture(IntPtr nativeTex)
        {
            nativeTexture = nativeTex;
        }

        // a texture of the size read from a PNG's IHDR or a JPEG's SOF header (8 x 8 if neither, as Unity's
        // texture for undecodable data)
        internal static Texture2D FromImage(byte[] data)
        {
            int width, height;
            if (!ReadImageSize(data, out width, out height))
            {
                width = height = 8;
            }
            return new Texture2D(width, height);
        }

        private static bool ReadImageSize(byte[] data, out int width, out int height)
        {
            width = height = 0;
            if (data == null)
            {
                return false;
            }
            // PNG: signature, then the IHDR chunk with width and height (big-endian)
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = BigEndian(data, 16, 4);
                height = BigEndian(data, 20, 4);
                return true;
            }
            // JPEG: the segments after SOI up to a start of frame (SOF0-SOF15 but DHT, JPG and DAC)
            if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length && data[i] == 0xFF)
                {
                    int marker = data[i + 1];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        height = BigEndian(data, i + 5, 2);
                        width = BigEndian(data, i + 7, 2);
                        return true;
                    }
                    i += 2 + BigEndian(data, i + 2, 2);
                }
            }
            return false;
        }

        private static int BigEndian(byte[] data, int offset, int count)
        {
            int value = 0;
            for (int i = 0; i < count; i++)
            {
                value = (value << 8) | data[offset + i];
            }
            return value;
        }

        // a blank (transparent) PNG of the texture's size
        public byte[] EncodeToPNG()
        {
            using (var png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G', 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);

                var header = new byte[13];
                WriteBigEndian(header, 0, width);
                WriteBigEndian(header, 4, height);
                header[8] = 8; // bits per channel
                header[9] = 6; // RGBA
                WriteChunk(png, "IHDR", header);

                using (var pixels = new MemoryStream())
                {
                    using (var zlib = new ZLibStream(pixels, CompressionLevel.Optimal, true))
                    {
                        var row = new byte[1 + width * 4]; // filter type 0, then the pixels
                        for (int y = 0; y < height; y++)
                        {
                            zlib.Write(row, 0, row.Length);
                        }
                    }
                    WriteChunk(png, "IDAT", pixels.ToArray());
                }
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        private static void WriteChunk(Stream png, string type, byte[] data)
        {
            var lengthBytes = new byte[4];
            WriteBigEndian(lengthBytes, 0, data.Length);
            png.Write(lengthBytes, 0, 4);
            byte[] typeAndData = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
            Array.Copy(data, 0, typeAndData, 4, data.Length);
            png.Write(typeAndData, 0, typeAndData.Length);
            var crcBytes = new byte[4];
            WriteBigEndian(crcBytes, 0, (int)Crc32(typeAndData));
            png.Write(crcBytes, 0, 4);
        }

        private static void WriteBigEndian(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static uint Crc32(byte[] data)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
                }
            }
            return ~crc;
        }
    }

    public sealed class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth)
        {
        }

        public bool useMipMap { get; set; }

        public bool Create()
        {
            return true;
        }

        public void Release()
        {
        }
    }
}
