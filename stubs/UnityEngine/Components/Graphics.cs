// Stand-in for Unity's UnityEngine textures, sprites, fonts, TextMesh, Light, ReflectionProbe, DynamicGI and Gizmos.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.texture = texture;
            s.rect = rect;
            s.name = texture != null ? texture.name : "";
            return s;
        }
    }

    public class Font : Object
    {
        public Font()
        {
        }

        public Font(string name)
        {
            this.name = name;
        }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f, 1f);
        public Font font;
    }

    public class Light : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
        public float intensity = 1f;
        public float range = 10f;
    }

    public class ReflectionProbe : Behaviour
    {
        static int nextRender;
        internal int renders;

        public int RenderProbe()
        {
            renders++;
            return ++nextRender;
        }
    }

    public static class DynamicGI
    {
        /// <summary>
        /// SetEmissive only records the last colour per renderer; no lighting is computed, and
        /// UpdateMaterials and UpdateEnvironment do nothing, whereas Unity updates realtime global
        /// illumination.
        /// </summary>
        internal static readonly System.Collections.Generic.Dictionary<Renderer, Color> emissive = new System.Collections.Generic.Dictionary<Renderer, Color>();

        static DynamicGI()
        {
            Host.OnReset += emissive.Clear;
        }

        public static void SetEmissive(Renderer renderer, Color color)
        {
            emissive[renderer] = color;
        }

        public static void UpdateMaterials(Renderer renderer)
        {
        }

        public static void UpdateEnvironment()
        {
        }
    }

    public static class Gizmos
    {
        public static Color color { get; set; }

        /// <summary>
        /// Gizmos draw nothing here; Unity draws them in the Scene view.
        /// </summary>
        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
