// Stand-in for UnityEngine's output devices and assets (GUI, AudioSource, AudioClip, Texture2D,
// Material, Renderer, AddComponentMenu): no screen or speaker; a sound or a GUI draw prints one line
// to standard output.
namespace UnityEngine
{
	public class AddComponentMenu : System.Attribute
	{
		public AddComponentMenu(string pMenu)
		{
		}
	}

	public enum FilterMode { Point, Trilinear }

	public enum TextureFormat { ARGB32 }

	public class Texture2D : Object
	{
		public int width, height;
		public FilterMode filterMode;

		public Texture2D(int pWidth, int pHeight, TextureFormat pFormat, bool pMipmap)
		{
			width = pWidth;
			height = pHeight;
		}

		public void SetPixel(int pX, int pY, Color pColor)
		{
		}

		public void Apply()
		{
		}
	}

	public static class GUI
	{
		public static int depth;
		public static Color color = Color.white;

		public static void DrawTexture(Rect pRect, Texture2D pTexture)
		{
			System.Console.WriteLine("GUI.DrawTexture " + pRect + " " + color);
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public static class AudioSource
	{
		public static void PlayClipAtPoint(AudioClip pClip, Vector3 pPosition)
		{
			System.Console.WriteLine("Sound: " + pClip.name);
		}
	}

	public class Material : Object
	{
		public int renderQueue = 2000;
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}
}
