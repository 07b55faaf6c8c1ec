// Stand-in for UnityEngine's Texture, Texture2D (pixel array, real PNG writer and reader) and Material (Unity is not on this machine).
using System.IO;
using System.IO.Compression;

namespace UnityEngine {
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }
	public enum FilterMode { Bilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Texture : Object {
		public virtual int width { get; protected set; }
		public virtual int height { get; protected set; }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
	}

	public class Material : Object {
		public Color color = Color.white;
	}

	public class Texture2D : Texture {
		// Row 0 is the bottom row, as in Unity.
		Color[] pixels;
		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) {}
		/// <summary>
		/// mipmap is ignored and no mip levels are kept, whereas Unity builds a mip chain when it
		/// is true.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap){
			this.format = format;
			Resize(width, height);
		}

		/// <summary>
		/// The pixels always become all zero (transparent black) and the format stays as it was;
		/// Unity leaves the pixels undefined after a resize.
		/// </summary>
		public bool Resize(int width, int height){
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			return true;
		}

		public Color[] GetPixels() => (Color[])pixels.Clone();
		public void SetPixels(Color[] colors) => colors.CopyTo(pixels, 0);
		/// <summary>
		/// This is empty because pixels are read straight from the array, so there is nothing to
		/// upload; in Unity, Apply sends the changes to the graphics card.
		/// </summary>
		public void Apply(){}

		// There is no renderer: the screen is blank black.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps){
			// source.x, source.y and recalculateMipMaps are ignored, and pixels that fall past the
			// texture's edge are dropped silently; Unity reads from the given corner of the screen
			// and reports reads out of bounds.
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
					if (destX + x < width && destY + y < height) pixels[(destY + y) * width + destX + x] = new Color(0, 0, 0, 1);
		}

		static byte ToByte(float v) => (byte)System.Math.Round(Mathf.Clamp01(v) * 255);

		public byte[] EncodeToPNG(){
			int channels = format == TextureFormat.RGB24 ? 3 : 4;
			byte[] raw = new byte[(width * channels + 1) * height];
			int i = 0;
			for (int y = height - 1; y >= 0; y--) {
				raw[i++] = 0;
				for (int x = 0; x < width; x++) {
					Color c = pixels[y * width + x];
					raw[i++] = ToByte(c.r); raw[i++] = ToByte(c.g); raw[i++] = ToByte(c.b);
					if (channels == 4) raw[i++] = ToByte(c.a);
				}
			}
			MemoryStream packed = new MemoryStream();
			using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true)) z.Write(raw);
			MemoryStream png = new MemoryStream();
			png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
			byte[] header = new byte[13];
			PutInt(header, 0, width); PutInt(header, 4, height);
			header[8] = 8; header[9] = (byte)(channels == 3 ? 2 : 6);
			WriteChunk(png, "IHDR", header);
			WriteChunk(png, "IDAT", packed.ToArray());
			WriteChunk(png, "IEND", new byte[0]);
			return png.ToArray();
		}

		// Reads 8-bit RGB or RGBA non-interlaced PNG and takes the file's size; false (texture unchanged) otherwise.
		public bool LoadImage(byte[] data){
			if (data == null || data.Length < 8 || data[0] != 137 || data[1] != 80 || data[2] != 78 || data[3] != 71) return false;
			int w = 0, h = 0, channels = 0;
			MemoryStream idat = new MemoryStream();
			for (int p = 8; p + 8 <= data.Length; ) {
				int len = GetInt(data, p);
				string type = System.Text.Encoding.ASCII.GetString(data, p + 4, 4);
				if (type == "IHDR") {
					w = GetInt(data, p + 8); h = GetInt(data, p + 12);
					if (data[p + 16] != 8 || data[p + 18] != 0 || data[p + 19] != 0 || data[p + 20] != 0) return false;
					channels = data[p + 17] == 2 ? 3 : data[p + 17] == 6 ? 4 : 0;
					if (channels == 0) return false;
				}
				else if (type == "IDAT") idat.Write(data, p + 8, len);
				else if (type == "IEND") break;
				p += len + 12;
			}
			if (channels == 0) return false;
			byte[] raw;
			try {
				MemoryStream output = new MemoryStream();
				idat.Position = 0;
				using (ZLibStream z = new ZLibStream(idat, CompressionMode.Decompress)) z.CopyTo(output);
				raw = output.ToArray();
			} catch (InvalidDataException) { return false; }
			int stride = w * channels;
			if (raw.Length < (stride + 1) * h) return false;
			byte[] prev = new byte[stride], line = new byte[stride];
			Resize(w, h);
			for (int y = 0; y < h; y++) {
				int filter = raw[y * (stride + 1)];
				for (int x = 0; x < stride; x++) {
					int a = x >= channels ? line[x - channels] : 0, b = prev[x], c = x >= channels ? prev[x - channels] : 0;
					int v = raw[y * (stride + 1) + 1 + x];
					switch (filter) {
						case 1: v += a; break;
						case 2: v += b; break;
						case 3: v += (a + b) / 2; break;
						case 4: {
							int pa = System.Math.Abs(b - c), pb = System.Math.Abs(a - c), pc = System.Math.Abs(a + b - 2 * c);
							v += pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
							break;
						}
					}
					line[x] = (byte)v;
				}
				for (int x = 0; x < w; x++)
					pixels[(h - 1 - y) * w + x] = new Color(line[x * channels] / 255f, line[x * channels + 1] / 255f, line[x * channels + 2] / 255f, channels == 4 ? line[x * channels + 3] / 255f : 1);
				(prev, line) = (line, prev);
			}
			return true;
		}

		static int GetInt(byte[] b, int p) => b[p] << 24 | b[p + 1] << 16 | b[p + 2] << 8 | b[p + 3];
		static void PutInt(byte[] b, int p, int v){ b[p] = (byte)(v >> 24); b[p + 1] = (byte)(v >> 16); b[p + 2] = (byte)(v >> 8); b[p + 3] = (byte)v; }

		static void WriteChunk(Stream s, string type, byte[] body){
			byte[] head = new byte[8];
			PutInt(head, 0, body.Length);
			System.Text.Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
			s.Write(head);
			s.Write(body);
			uint crc = 0xFFFFFFFF;
			for (int i = 4; i < 8 + body.Length; i++) {
				crc ^= i < 8 ? head[i] : body[i - 8];
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
			}
			byte[] tail = new byte[4];
			PutInt(tail, 0, (int)~crc);
			s.Write(tail);
		}
	}
}
