// Stand-in for Unity's Texture, Texture2D and ImageConversion (UnityEngine): sizes and pixels in memory; PNG/JPEG sizes are read and PNG is written for real.
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum FilterMode { Point = 0, Bilinear = 1, Trilinear = 2 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
	}

	// Pixels run row by row from the bottom row up, as in Unity.
	public class Texture2D : Texture
	{
		Color[] pixels;
		internal byte[] encoded;
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		internal Color[] Pixels => pixels != null && pixels.Length == width * height ? pixels : (pixels = new Color[width * height]);

		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			if (x < 0 || y < 0 || blockWidth < 0 || blockHeight < 0 || x + blockWidth > width || y + blockHeight > height) throw new ArgumentException("Texture2D.GetPixels: block out of range");
			Color[] src = Pixels, res = new Color[blockWidth * blockHeight];
			for (int j = 0; j < blockHeight; j++) Array.Copy(src, (y + j) * width + x, res, j * blockWidth, blockWidth);
			return res;
		}

		public void SetPixels(Color[] colors)
		{
			if (colors == null || colors.Length != width * height) throw new ArgumentException("Texture2D.SetPixels: array size does not match the texture");
			pixels = (Color[])colors.Clone();
			encoded = null;
		}

		/// <summary>
		/// Unity uploads the pixels to the GPU here; this stub has nothing to upload, so SetPixels
		/// already takes full effect.
		/// </summary>
		public void Apply() { }
	}

	public static class ImageConversion
	{
		public static bool LoadImage(this Texture2D tex, byte[] data)
		{
			int w, h;
			if (!ImageSize(data, out w, out h)) return false;
			// Unity decodes the image into pixels; this stub only reads the size and keeps the
			// bytes, so GetPixels then gives default (all-zero) colours.
			tex.width = w; tex.height = h; tex.encoded = data;
			return true;
		}

		public static byte[] EncodeToPNG(this Texture2D tex)
		{
			// PNG bytes given to LoadImage come back unchanged; a loaded JPEG has no decoded
			// pixels, so it encodes as all-zero colours, unlike Unity, which encodes the decoded
			// image.
			if (tex.encoded != null && tex.encoded.Length > 8 && tex.encoded[0] == 0x89 && tex.encoded[1] == (byte)'P') return tex.encoded;
			int w = tex.width, h = tex.height;
			Color[] px = tex.Pixels;
			var raw = new MemoryStream();
			for (int y = h - 1; y >= 0; y--)
			{
				raw.WriteByte(0);
				for (int x = 0; x < w; x++)
				{
					Color c = px[y * w + x];
					raw.WriteByte(B(c.r)); raw.WriteByte(B(c.g)); raw.WriteByte(B(c.b)); raw.WriteByte(B(c.a));
				}
			}
			byte[] data = raw.ToArray();
			var z = new MemoryStream();
			z.WriteByte(0x78); z.WriteByte(0x9C);
			using (var d = new DeflateStream(z, CompressionMode.Compress, true)) d.Write(data, 0, data.Length);
			uint a = 1, b = 0;
			foreach (byte v in data) { a = (a + v) % 65521; b = (b + a) % 65521; }
			BE(z, (b << 16) | a);
			var o = new MemoryStream();
			o.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
			var ihdr = new MemoryStream();
			BE(ihdr, (uint)w); BE(ihdr, (uint)h); ihdr.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
			Chunk(o, "IHDR", ihdr.ToArray()); Chunk(o, "IDAT", z.ToArray()); Chunk(o, "IEND", new byte[0]);
			return o.ToArray();
		}

		static byte B(float f) => (byte)(Math.Max(0f, Math.Min(1f, f)) * 255f + 0.5f);
		static void BE(Stream s, uint v) { s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v); }
		static void Chunk(Stream o, string type, byte[] data)
		{
			byte[] body = new byte[4 + data.Length];
			for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
			Array.Copy(data, 0, body, 4, data.Length);
			uint crc = 0xFFFFFFFF;
			foreach (byte v in body) { crc ^= v; for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1; }
			BE(o, (uint)data.Length); o.Write(body, 0, body.Length); BE(o, ~crc);
		}

		// Width and height from a PNG header or a JPEG frame marker.
		static bool ImageSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null) return false;
			if (d.Length >= 24 && d[0] == 0x89 && d[1] == 0x50 && d[2] == 0x4E && d[3] == 0x47)
			{
				w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
				h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
				return true;
			}
			if (d.Length < 4 || d[0] != 0xFF || d[1] != 0xD8) return false;
			for (int i = 2; i + 9 < d.Length;)
			{
				if (d[i] != 0xFF) return false;
				int m = d[i + 1], len = (d[i + 2] << 8) | d[i + 3];
				if (m >= 0xC0 && m <= 0xCF && m != 0xC4 && m != 0xC8 && m != 0xCC)
				{
					h = (d[i + 5] << 8) | d[i + 6];
					w = (d[i + 7] << 8) | d[i + 8];
					return true;
				}
				i += 2 + len;
			}
			return false;
		}
	}
}
