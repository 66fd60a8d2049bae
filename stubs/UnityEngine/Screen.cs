// Stand-in for UnityEngine.Screen and Texture2D (Unity engine): a screen of a fixed size, and
// textures that hold their pixels as plain values; nothing is drawn, so a capture is blank.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }

    public class Texture2D : Texture
    {
        private readonly Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        /// <summary>The pixels as bytes, one RGB triple each; a plain value, not a JPEG file.</summary>
        public byte[] EncodeToJPG()
        {
            byte[] data = new byte[pixels.Length * 3];
            for (int i = 0; i < pixels.Length; i++)
            {
                data[i * 3] = (byte)(pixels[i].r * 255);
                data[i * 3 + 1] = (byte)(pixels[i].g * 255);
                data[i * 3 + 2] = (byte)(pixels[i].b * 255);
            }
            return data;
        }
    }
}
