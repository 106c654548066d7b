// A plain stand-in for the Unity engine: a renderer is only the colour of its material, with only
// the members that the project's scripts and its host call. Written from those callers; nothing is
// drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Material
    {
        public Color color;
    }

    // Compares by value
    public readonly record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1f, 1f, 1f, 1f);
        public static Color black => new Color(0f, 0f, 0f, 1f);
        public static Color red => new Color(1f, 0f, 0f, 1f);
        public static Color magenta => new Color(1f, 0f, 1f, 1f);
        public static Color green => new Color(0f, 1f, 0f, 1f);
        public static Color blue => new Color(0f, 0f, 1f, 1f);
        public static Color yellow => new Color(1f, 1f, 0f, 1f);
    }
}
