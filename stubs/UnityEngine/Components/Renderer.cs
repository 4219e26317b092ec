// Stand-in for Unity's UnityEngine.Renderer, MeshRenderer and SpriteRenderer (own material copies on first access, shared materials).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        bool on = true;
        Material[] mats = new Material[0];

        public bool enabled
        {
            get { return on; }
            set { on = value; }
        }

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set { Put(0, value); }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])mats.Clone(); }
            set { mats = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        public Material material
        {
            get { return mats.Length > 0 ? Own(0) : null; }
            set { Put(0, value); }
        }

        public Material[] materials
        {
            get
            {
                for (int i = 0; i < mats.Length; i++)
                    Own(i);
                return (Material[])mats.Clone();
            }
            set { sharedMaterials = value; }
        }

        void Put(int i, Material m)
        {
            Material[] a = new Material[Math.Max(mats.Length, i + 1)];
            Array.Copy(mats, a, mats.Length);
            a[i] = m;
            mats = a;
        }

        Material Own(int i)
        {
            Material m = mats[i];
            if (m != null && m.owner != this)
            {
                Material copy = new Material(m);
                copy.name = m.name.EndsWith(" (Instance)") ? m.name : m.name + " (Instance)";
                copy.owner = this;
                Put(i, copy);
                m = copy;
            }
            return m;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f, 1f);
    }
}
