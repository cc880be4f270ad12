// Stand-in for the Unity engine (UnityEngine), rendering part: orthographic cameras, renderers with their
// materials, textures with real pixels, and the screen as a buffer of pixels (black at the start of each frame)
// that Graphics.DrawTexture draws into and Application.CaptureScreenshot writes out as a PNG.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Orthographic camera looking along transform.forward, the screen centre on its axis, Screen.height pixels =
	/// 2 * orthographicSize world units.
	/// </summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public RenderTexture targetTexture;

		/// <summary>The enabled camera on the first active object tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get
			{
				foreach (Camera c in (Camera[])FindObjectsOfType(typeof(Camera)))
				{
					if (c != null && c.enabled && c.gameObject.active && c.gameObject.tag == "MainCamera")
						return c;
				}
				return null;
			}
		}

		float PixelSize { get { return 2f * orthographicSize / Screen.height; } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Transform t = transform;
			float k = PixelSize;
			Vector3 origin = t.position + t.right * ((position.x - Screen.width / 2f) * k) + t.up * ((position.y - Screen.height / 2f) * k);
			return new Ray(origin, t.forward);
		}

		/// <summary>Screen pixel of a world point; z is its distance in front of the camera along forward.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 d = position - t.position;
			float k = PixelSize;
			return new Vector3(Vector3.Dot(d, t.right) / k + Screen.width / 2f, Vector3.Dot(d, t.up) / k + Screen.height / 2f, Vector3.Dot(d, t.forward));
		}
	}

	/// <summary>A renderer with one Material of its own, made on first use; a copy made by Instantiate gets its own clone.</summary>
	public class Renderer : Component
	{
		Material mMaterial;

		public Material material
		{
			get
			{
				if (mMaterial == null)
					mMaterial = new Material();
				return mMaterial;
			}
			set { mMaterial = value; }
		}


		protected internal override void OnCloned(Component original)
		{
			Renderer o = (Renderer)original;
			mMaterial = o.mMaterial != null ? new Material(o.mMaterial) : null;
		}
	}

	/// <summary>Named colour and texture properties; color is "_Color" (white when unset), mainTexture "_MainTex".</summary>
	public class Material : Object
	{
		Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		Dictionary<string, Texture> mTextures = new Dictionary<string, Texture>();
		public int renderQueue = 2000;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mColors = new Dictionary<string, Color>(source.mColors);
			mTextures = new Dictionary<string, Texture>(source.mTextures);
			renderQueue = source.renderQueue;
		}

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

		public void SetColor(string propertyName, Color value)
		{
			mColors[propertyName] = value;
		}

		public Color GetColor(string propertyName)
		{
			Color c;
			return mColors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetTexture(string propertyName, Texture value)
		{
			mTextures[propertyName] = value;
		}

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return mTextures.TryGetValue(propertyName, out t) ? t : null;
		}

	}

	public class Texture : Object
	{
		internal int mWidth, mHeight;

		public virtual int width { get { return mWidth; } }
		public virtual int height { get { return mHeight; } }
	}

	/// <summary>
	/// A texture with real pixels, row by row from the bottom (as in Unity). A new texture is filled with Color.clear
	/// (Unity leaves it undefined). Reads outside the texture clamp to the edge; Apply() has nothing to upload.
	/// </summary>
	public class Texture2D : Texture
	{
		Color[] mPixels;

		public Texture2D(int width, int height)
		{
			Resize(width, height);
		}

		public bool Resize(int width, int height)
		{
			mWidth = width;
			mHeight = height;
			mPixels = new Color[width * height]; // all Color.clear (0, 0, 0, 0)
			return true;
		}

		public Color GetPixel(int x, int y)
		{
			if (mWidth == 0 || mHeight == 0)
				return Color.clear;
			x = Math.Max(0, Math.Min(mWidth - 1, x));
			y = Math.Max(0, Math.Min(mHeight - 1, y));
			return mPixels[y * mWidth + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x >= 0 && y >= 0 && x < mWidth && y < mHeight)
				mPixels[y * mWidth + x] = color;
		}

		/// <summary>Bilinear sample at u, v in 0..1 (texel centres at (i + 0.5) / size), clamped at the edges.</summary>
		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * mWidth - 0.5f, y = v * mHeight - 0.5f;
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			float fx = x - x0, fy = y - y0;
			Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
			Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
			return Color.Lerp(bottom, top, fy);
		}

		/// <summary>Copies the source rectangle of the screen buffer to (destX, destY) in this texture.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
			Graphics.EnsureScreen();
			int sx = (int)source.x, sy = (int)source.y, w = (int)source.width, h = (int)source.height;
			for (int y = 0; y < h; y++)
			{
				for (int x = 0; x < w; x++)
				{
					int px = sx + x, py = sy + y;
					if (px >= 0 && py >= 0 && px < Graphics.sWidth && py < Graphics.sHeight)
						SetPixel(destX + x, destY + y, Graphics.sScreen[py * Graphics.sWidth + px]);
				}
			}
		}

		public void Apply()
		{
		}

		/// <summary>Decodes PNG or JPEG bytes (StbImageSharp) into this texture, resized to the image.</summary>
		public bool LoadImage(byte[] data)
		{
			StbImageSharp.ImageResult image;
			try
			{
				image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			}
			catch (Exception)
			{
				return false;
			}
			Resize(image.Width, image.Height);
			byte[] d = image.Data;
			for (int y = 0; y < mHeight; y++)
			{
				for (int x = 0; x < mWidth; x++)
				{
					// Image rows run top-down, texture rows bottom-up.
					int i = ((mHeight - 1 - y) * mWidth + x) * 4;
					mPixels[y * mWidth + x] = new Color(d[i] / 255f, d[i + 1] / 255f, d[i + 2] / 255f, d[i + 3] / 255f);
				}
			}
			return true;
		}

		/// <summary>The pixels as RGBA bytes, rows from the top, as image files hold them.</summary>
		internal byte[] ToRgba()
		{
			return Graphics.ToRgba(mPixels, mWidth, mHeight);
		}
	}

	/// <summary>A render target of the given size; nothing is rendered into it.</summary>
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth)
		{
			mWidth = width;
			mHeight = height;
		}
	}

	/// <summary>The screen buffer (Screen.width x Screen.height, rows from the bottom) and drawing into it.</summary>
	public static class Graphics
	{
		internal static Color[] sScreen = new Color[0];
		internal static int sWidth, sHeight;
		// Set at the start of each frame; the buffer is blackened only when a frame draws into it or reads it.
		internal static bool sStale = true;
		// Each pending capture with the frame whose end writes it.
		internal static List<KeyValuePair<int, string>> sPendingShots = new List<KeyValuePair<int, string>>();

		static Graphics()
		{
			Engine.Cleared += () => sPendingShots.Clear();
		}

		internal static void EnsureScreen()
		{
			if (sWidth != Screen.width || sHeight != Screen.height)
			{
				sWidth = Screen.width;
				sHeight = Screen.height;
				sScreen = new Color[sWidth * sHeight];
				sStale = true;
			}
			if (!sStale)
				return;
			sStale = false;
			for (int i = 0; i < sScreen.Length; i++)
				sScreen[i] = Color.black;
		}

		/// <summary>
		/// Draws a Texture2D scaled into screenRect (nearest sampling, alpha blended over the screen); other textures
		/// draw nothing. Unlike Unity's GUI space (y from the top), screenRect.y counts from the bottom of the screen,
		/// so the caller's Rect(Screen.width - 60, Screen.height - 40, 50, 30) lands at the top right.
		/// </summary>
		public static void DrawTexture(Rect screenRect, Texture texture)
		{
			Texture2D tex = texture as Texture2D;
			if (tex == null || tex.width == 0 || tex.height == 0 || screenRect.width <= 0 || screenRect.height <= 0)
				return;
			EnsureScreen();
			int x0 = (int)Math.Round(screenRect.x), y0 = (int)Math.Round(screenRect.y);
			int x1 = (int)Math.Round(screenRect.x + screenRect.width), y1 = (int)Math.Round(screenRect.y + screenRect.height);
			for (int y = Math.Max(0, y0); y < Math.Min(sHeight, y1); y++)
			{
				int ty = (int)((y + 0.5f - screenRect.y) / screenRect.height * tex.height);
				for (int x = Math.Max(0, x0); x < Math.Min(sWidth, x1); x++)
				{
					int tx = (int)((x + 0.5f - screenRect.x) / screenRect.width * tex.width);
					Color src = tex.GetPixel(tx, ty), dst = sScreen[y * sWidth + x];
					Color mixed = Color.Lerp(dst, src, src.a);
					mixed.a = src.a + dst.a * (1f - src.a);
					sScreen[y * sWidth + x] = mixed;
				}
			}
		}

		// Pixels (rows from the bottom) as RGBA bytes (rows from the top).
		internal static byte[] ToRgba(Color[] pixels, int width, int height)
		{
			byte[] data = new byte[width * height * 4];
			for (int y = 0; y < height; y++)
			{
				for (int x = 0; x < width; x++)
				{
					Color32 c = pixels[(height - 1 - y) * width + x];
					int i = (y * width + x) * 4;
					data[i] = c.r;
					data[i + 1] = c.g;
					data[i + 2] = c.b;
					data[i + 3] = c.a;
				}
			}
			return data;
		}

		// Pixels (rows from the bottom) as PNG bytes through StbImageWriteSharp.
		internal static byte[] EncodePng(Color[] pixels, int width, int height)
		{
			byte[] data = ToRgba(pixels, width, height);
			using (MemoryStream stream = new MemoryStream())
			{
				new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}

		internal static void WritePendingShots()
		{
			if (!sPendingShots.Exists(s => s.Key <= Engine.frameCount))
				return;
			EnsureScreen();
			byte[] png = EncodePng(sScreen, sWidth, sHeight);
			foreach (KeyValuePair<int, string> shot in sPendingShots.FindAll(s => s.Key <= Engine.frameCount))
			{
				string path = Path.Combine(Application.persistentDataPath, shot.Value);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				File.WriteAllBytes(path, png);
				sPendingShots.Remove(shot);
			}
		}
	}

	public static partial class Application
	{
		/// <summary>
		/// Queues a PNG of the screen buffer, written to persistentDataPath/fileName at the end of this frame, or of the
		/// next one when asked once this frame has rendered (from the end-of-frame routines).
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			Graphics.sPendingShots.Add(new KeyValuePair<int, string>(Engine.frameCount + (Engine.rendered ? 1 : 0), filename));
		}
	}

	public static partial class Engine
	{
		static partial void RenderBegin()
		{
			Graphics.sStale = true;
		}

		static partial void RenderEnd()
		{
			Graphics.WritePendingShots();
		}
	}
}
