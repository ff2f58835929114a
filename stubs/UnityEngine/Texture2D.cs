// Stand-in for Unity's Texture2D: pixels kept in memory.
namespace UnityEngine
{
	public class Texture2D : Texture
	{
		Color[] pixels;

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
		public Color GetPixel(int x, int y) { return pixels[y * width + x]; }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public Color[] GetPixels() { return (Color[])pixels.Clone(); }
		public void Apply() { }
	}
}
