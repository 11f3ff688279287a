// Stand-in for the Unity engine (UnityEngine): textures with real pixels (PNG read and written),
// render textures, sprites, materials, renderers and the UI Image. Nothing is drawn: a render texture
// holds no picture, so pixels read from one are blank.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public enum RenderTextureFormat { ARGB32 = 0 }
	public enum TextureWrapMode { Repeat = 0, Clamp = 1 }
	public enum FilterMode { Bilinear = 1, Trilinear = 2 }

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public TextureWrapMode wrapMode = TextureWrapMode.Repeat;
		public FilterMode filterMode = FilterMode.Bilinear;
	}

	public class Texture2D : Texture
	{
		// RGBA, 4 bytes a pixel, bottom row first as the engine counts rows; made on first use.
		private byte[] pixels;
		private byte[] pendingPng;

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
		}

		public TextureFormat format { get; private set; }

		private byte[] Pixels
		{
			get
			{
				if (pixels == null)
				{
					pixels = new byte[Math.Max(0, width * height * 4)];
					if (pendingPng != null)
						Png.Decode(pendingPng, width, height, pixels);
					pendingPng = null;
				}
				return pixels;
			}
		}

		private int Index(int x, int y)
		{
			if (wrapMode == TextureWrapMode.Repeat)
			{
				x = ((x % width) + width) % width;
				y = ((y % height) + height) % height;
			}
			else
			{
				x = Math.Clamp(x, 0, width - 1);
				y = Math.Clamp(y, 0, height - 1);
			}
			return (y * width + x) * 4;
		}

		public Color GetPixel(int x, int y)
		{
			if (width <= 0 || height <= 0)
				return new Color(0f, 0f, 0f, 0f);
			byte[] p = Pixels;
			int i = Index(x, y);
			return new Color(p[i] / 255f, p[i + 1] / 255f, p[i + 2] / 255f, p[i + 3] / 255f);
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= width || y >= height)
				return;
			byte[] p = Pixels;
			int i = (y * width + x) * 4;
			p[i] = ToByte(color.r);
			p[i + 1] = ToByte(color.g);
			p[i + 2] = ToByte(color.b);
			p[i + 3] = ToByte(color.a);
		}

		private static byte ToByte(float v)
		{
			return (byte)Math.Round(Math.Clamp(v, 0f, 1f) * 255f);
		}

		// Copies from the active render texture, which holds no picture: the area becomes opaque black.
		public void ReadPixels(Rect source, int destX, int destY)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					SetPixel(destX + x, destY + y, Color.black);
		}

		/// <summary>
		/// Empty in this stub because pixels are read straight from the byte array; Unity uploads
		/// the changed pixels to the GPU here.
		/// </summary>
		public void Apply() { }

		public bool Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = null;
			pendingPng = null;
			return true;
		}

		// Takes a PNG: its size, and its pixels when first read.
		public bool LoadImage(byte[] data)
		{
			int w, h;
			if (Png.ReadSize(data, out w, out h))
			{
				Resize(w, h);
				pendingPng = data;
				return true;
			}
			return false;
		}

		public byte[] EncodeToPNG()
		{
			return Png.Encode(Pixels, width, height, format != TextureFormat.RGB24);
		}
	}

	public class RenderTexture : Texture
	{
		/// <summary>
		/// Depth and format are ignored in this stub; Unity allocates the render texture with them.
		/// </summary>
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
		{
			this.width = width;
			this.height = height;
		}

		public static RenderTexture active;
	}

	public class Sprite : Object
	{
		internal Sprite() { }

		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			return Create(texture, rect, pivot, 100f);
		}

		/// <summary>
		/// The pivot and pixelsPerUnit are dropped in this stub; Unity keeps them on the sprite.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			Sprite s = new Sprite();
			s.texture = texture;
			s.rect = rect;
			return s;
		}
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source)
		{
			shader = source.shader;
			renderQueue = source.renderQueue;
			name = source.name;
		}

		public Shader shader;
		public int renderQueue = 2000;
	}

	public class Renderer : Component
	{
		private Material mMaterial;
		public Material sharedMaterial;

		// The object's own copy of its shared material, made on first use.
		public Material material
		{
			get
			{
				if (mMaterial == null)
					mMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null);
				return mMaterial;
			}
		}
	}

	public class ParticleSystemRenderer : Renderer
	{
	}

	// PNG: 8-bit RGBA images, not interlaced, are read; RGB or RGBA is written.
	internal static class Png
	{
		private static readonly byte[] Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
		private static uint[] crcTable;

		private static int BE(byte[] d, int i)
		{
			return (d[i] << 24) | (d[i + 1] << 16) | (d[i + 2] << 8) | d[i + 3];
		}

		public static bool ReadSize(byte[] d, out int w, out int h)
		{
			w = h = 0;
			if (d == null || d.Length < 24)
				return false;
			for (int i = 0; i < 8; i++)
				if (d[i] != Signature[i])
					return false;
			w = BE(d, 16);
			h = BE(d, 20);
			return w > 0 && h > 0;
		}

		// Fills pixels (RGBA, bottom row first); formats not read leave it blank.
		public static void Decode(byte[] d, int w, int h, byte[] pixels)
		{
			const int channels = 4;
			if (d[24] != 8 || d[25] != 6 || d[28] != 0)
				return;
			MemoryStream idat = new MemoryStream();
			for (int i = 8; i + 8 <= d.Length;)
			{
				int len = BE(d, i);
				if (Encoding.ASCII.GetString(d, i + 4, 4) == "IDAT")
					idat.Write(d, i + 8, len);
				i += 12 + len;
			}
			idat.Position = 0;
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress))
				z.CopyTo(raw);
			byte[] data = raw.ToArray();
			int stride = w * channels;
			byte[] prev = new byte[stride], cur = new byte[stride];
			for (int y = 0; y < h && (y + 1) * (stride + 1) <= data.Length; y++)
			{
				int filter = data[y * (stride + 1)];
				Array.Copy(data, y * (stride + 1) + 1, cur, 0, stride);
				for (int x = 0; x < stride; x++)
				{
					int a = x >= channels ? cur[x - channels] : 0, b = prev[x], c = x >= channels ? prev[x - channels] : 0;
					int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
					int add = filter == 1 ? a : filter == 2 ? b : filter == 3 ? (a + b) / 2
						: filter == 4 ? (pa <= pb && pa <= pc ? a : pb <= pc ? b : c) : 0;
					cur[x] = (byte)(cur[x] + add);
				}
				Array.Copy(cur, 0, pixels, (h - 1 - y) * stride, stride);
				byte[] t = prev;
				prev = cur;
				cur = t;
			}
		}

		public static byte[] Encode(byte[] pixels, int w, int h, bool withAlpha)
		{
			int channels = withAlpha ? 4 : 3;
			MemoryStream raw = new MemoryStream();
			using (ZLibStream z = new ZLibStream(raw, CompressionLevel.Optimal, true))
			{
				byte[] line = new byte[1 + w * channels];
				for (int y = h - 1; y >= 0; y--)
				{
					for (int x = 0; x < w; x++)
						Array.Copy(pixels, (y * w + x) * 4, line, 1 + x * channels, channels);
					z.Write(line, 0, line.Length);
				}
			}
			MemoryStream png = new MemoryStream();
			png.Write(Signature, 0, 8);
			byte[] header = new byte[13];
			WriteBE(header, 0, w);
			WriteBE(header, 4, h);
			header[8] = 8;
			header[9] = (byte)(withAlpha ? 6 : 2);
			Chunk(png, "IHDR", header);
			Chunk(png, "IDAT", raw.ToArray());
			Chunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		private static void WriteBE(byte[] d, int i, int v)
		{
			d[i] = (byte)(v >> 24);
			d[i + 1] = (byte)(v >> 16);
			d[i + 2] = (byte)(v >> 8);
			d[i + 3] = (byte)v;
		}

		private static void Chunk(Stream s, string kind, byte[] data)
		{
			byte[] head = new byte[8];
			WriteBE(head, 0, data.Length);
			Encoding.ASCII.GetBytes(kind, 0, 4, head, 4);
			s.Write(head, 0, 8);
			s.Write(data, 0, data.Length);
			uint crc = Crc(Crc(0xFFFFFFFFu, head, 4, 4), data, 0, data.Length) ^ 0xFFFFFFFFu;
			byte[] tail = new byte[4];
			WriteBE(tail, 0, (int)crc);
			s.Write(tail, 0, 4);
		}

		private static uint Crc(uint crc, byte[] d, int start, int count)
		{
			if (crcTable == null)
			{
				uint[] t = new uint[256];
				for (uint n = 0; n < 256; n++)
				{
					uint c = n;
					for (int k = 0; k < 8; k++)
						c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
					t[n] = c;
				}
				crcTable = t;
			}
			for (int i = start; i < start + count; i++)
				crc = crcTable[(crc ^ d[i]) & 0xFF] ^ (crc >> 8);
			return crc;
		}
	}
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}
}
