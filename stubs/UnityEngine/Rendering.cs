// Stand-in for Unity: renderers, materials, sorting layers, TextMesh, ParticleSystem, Camera (and its Ray) and Gizmos; they hold state, nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, Color> colors = new Dictionary<string, Color>();
        private Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
        private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

        internal Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
            floats = new Dictionary<string, float>(source.floats);
            colors = new Dictionary<string, Color>(source.colors);
            vectors = new Dictionary<string, Vector4>(source.vectors);
            offsets = new Dictionary<string, Vector2>(source.offsets);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public float GetFloat(string name)
        {
            float value;
            return floats.TryGetValue(name, out value) ? value : 0f;
        }

        public void SetColor(string name, Color value)
        {
            colors[name] = value;
        }

        public Color GetColor(string name)
        {
            Color value;
            return colors.TryGetValue(name, out value) ? value : Color.white;
        }

        public void SetVector(string name, Vector4 value)
        {
            vectors[name] = value;
        }

        public Vector4 GetVector(string name)
        {
            Vector4 value;
            return vectors.TryGetValue(name, out value) ? value : new Vector4(0f, 0f, 0f, 0f);
        }

        public void SetTextureOffset(string name, Vector2 value)
        {
            offsets[name] = value;
        }

        public Vector2 GetTextureOffset(string name)
        {
            Vector2 value;
            return offsets.TryGetValue(name, out value) ? value : Vector2.zero;
        }
    }

    public static class SortingLayer
    {
        private static readonly List<string> names = new List<string> { "Default" };

        // Layers are defined in the editor; here each new name gets the next id, "Default" is 0.
        public static int NameToID(string name)
        {
            int index = names.IndexOf(name ?? "");
            if (index < 0)
            {
                names.Add(name ?? "");
                index = names.Count - 1;
            }
            return index;
        }

        public static string IDToName(int id)
        {
            return id >= 0 && id < names.Count ? names[id] : "";
        }
    }

    public class Renderer : Component
    {
        private Material shared;
        [NonSerialized] private Material instance;
        private int layerId;

        public Renderer()
        {
            enabled = true;
        }

        public bool enabled { get; set; }
        public int sortingOrder { get; set; }

        public int sortingLayerID
        {
            get { return layerId; }
            set { layerId = value; }
        }

        public string sortingLayerName
        {
            get { return SortingLayer.IDToName(layerId); }
            set { layerId = SortingLayer.NameToID(value); }
        }

        // Stands in for the material assigned in the editor.
        public Material sharedMaterial
        {
            get
            {
                if (shared == null)
                {
                    shared = new Material("Default-Material");
                }
                return shared;
            }
            set
            {
                shared = value;
                instance = null;
            }
        }

        // Like Unity, the first access makes a copy owned by this renderer.
        public Material material
        {
            get
            {
                if (instance == null)
                {
                    instance = new Material(sharedMaterial);
                    shared = instance;
                }
                return instance;
            }
            set
            {
                shared = value;
                instance = value;
            }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public SpriteRenderer()
        {
            color = Color.white;
        }

        public Sprite sprite { get; set; }
        public Color color { get; set; }
        public bool flipX { get; set; }
        public bool flipY { get; set; }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public sealed class TextMesh : Component
    {
        private string textValue = "";

        public TextMesh()
        {
            color = Color.white;
        }

        public string text
        {
            get { return textValue; }
            set { textValue = value ?? ""; }
        }

        public Color color { get; set; }
    }

    public sealed class ParticleSystem : Component
    {
        [field: NonSerialized]
        public bool isPlaying { get; private set; }

        public void Play(bool withChildren = true)
        {
            SetPlaying(true, withChildren);
        }

        public void Stop(bool withChildren = true)
        {
            SetPlaying(false, withChildren);
        }

        private void SetPlaying(bool playing, bool withChildren)
        {
            isPlaying = playing;
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>(true))
                {
                    child.isPlaying = playing;
                }
            }
        }
    }

    public sealed class Camera : Behaviour
    {
        public Camera()
        {
            // Orthographic by default here; a new camera in Unity starts as a perspective camera,
            // with the same size of 5 and the same background colour.
            orthographic = true;
            orthographicSize = 5f;
            backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        }

        // The first enabled camera on an active object tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.AllGameObjects())
                {
                    if (go == null || !go.activeInHierarchy || go.tag != "MainCamera")
                    {
                        continue;
                    }
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled)
                    {
                        return cam;
                    }
                }
                return null;
            }
        }

        public bool orthographic { get; set; }
        public float orthographicSize { get; set; }
        public Color backgroundColor { get; set; }

        public float aspect
        {
            get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; }
        }

        // Plain orthographic mapping centred on the camera position, looking down +z.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float height = orthographicSize * 2f;
            float width = height * aspect;
            return new Vector3((position.x - centre.x) / width + 0.5f, (position.y - centre.y) / height + 0.5f, position.z - centre.z);
        }

        /// <summary>
        /// Both mappings ignore the orthographic flag and the camera's rotation, while Unity
        /// projects through the camera's real projection and orientation. Example: size 5 at
        /// 1920x1080 gives a view 10 units high and about 17.78 units wide.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 centre = transform.position;
            float height = orthographicSize * 2f;
            float width = height * aspect;
            return new Vector3(centre.x + (position.x - 0.5f) * width, centre.y + (position.y - 0.5f) * height, centre.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 viewport = WorldToViewportPoint(position);
            return new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, viewport.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float w = Screen.width > 0 ? Screen.width : 1f;
            float h = Screen.height > 0 ? Screen.height : 1f;
            return ViewportToWorldPoint(new Vector3(position.x / w, position.y / h, position.z));
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            // The ray always points along +z from the camera's own z plane; Unity aims it by the
            // camera's orientation and starts it on the near clip plane.
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; set; }
        /// <summary>
        /// Setting direction here keeps the value as given, while Unity's setter normalises it; in
        /// this stub only the constructor normalises.
        /// </summary>
        public Vector3 direction { get; set; }
    }

    /// <summary>
    /// Nothing is drawn; the colour is only stored.
    /// </summary>
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }
}
