// Stand-in for Unity asset types (Texture2D, Mesh, renderers) and WWW (a real HTTP GET).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		byte[] mData = new byte[0];

		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		/// <summary>Keeps the image bytes; the size comes from a PNG header.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			mData = data;
			if (data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
				height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			}
			return true;
		}
		public byte[] EncodeToPNG() { return mData; }
		/// <summary>The pixels are not decoded: a texture reads as blank (white).</summary>
		public Color GetPixelBilinear(float u, float v) { return Color.white; }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}

	public partial class Mesh : Object { }
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }
	public partial class Renderer : Component
	{
		bool mOwnMaterial;

		public bool enabled = true;
		public Material sharedMaterial;
		/// <summary>The renderer's own copy of its material, made on first use (Unity's instanced material).</summary>
		public Material material
		{
			get
			{
				if (!mOwnMaterial && sharedMaterial != null) sharedMaterial = new Material(sharedMaterial);
				mOwnMaterial = true;
				return sharedMaterial;
			}
			set { sharedMaterial = value; mOwnMaterial = true; }
		}
	}
	public partial class MeshRenderer : Renderer
	{
		public int lightmapIndex = -1;
		public Vector4 lightmapScaleOffset = new Vector4(1f, 1f, 0f, 0f);
	}

	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<byte[]> mTask;
		string mError;

		public WWW(string url)
		{
			this.url = url;
			// a malformed address ends with an error, as Unity's does
			try { mTask = sClient.GetByteArrayAsync(url); }
			catch (Exception e) { mTask = Task.FromException<byte[]>(e); }
		}
		public string url { get; private set; }
		public bool isDone { get { return mTask.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public string error
		{
			get
			{
				if (!isDone) return null;
				if (mTask.IsFaulted) mError = mError ?? mTask.Exception.GetBaseException().Message;
				else if (mTask.IsCanceled) mError = "timed out";
				return mError;
			}
		}
		public byte[] bytes { get { return isDone && error == null ? mTask.Result : new byte[0]; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture
		{
			get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; }
		}
		public void Dispose() { }
	}
}
