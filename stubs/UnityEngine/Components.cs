// Stand-in for Unity's built-in components and assets: camera, colliders and triggers, renderers, animation, audio.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RenderingPath
    {
        UsePlayerSettings = -1,
        VertexLit = 0,
        Forward = 1,
        DeferredLighting = 2
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
        float aspectValue = -1f;

        public bool isOrthoGraphic
        {
            get { return orthographic; }
            set { orthographic = value; }
        }

        public float aspect
        {
            get { return aspectValue > 0f ? aspectValue : Screen.width / (float)Screen.height; }
            set { aspectValue = value; }
        }

        float HalfHeight(float depth)
        {
            return orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * depth;
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = HalfHeight(local.z);
            return new Vector3(local.x / (h * aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Ray ViewportPointToRay(Vector3 position)
        {
            float h = HalfHeight(1f);
            Vector3 local = new Vector3((position.x - 0.5f) * 2f * h * aspect, (position.y - 0.5f) * 2f * h, 1f);
            Quaternion r = transform.rotation;
            if (orthographic)
            {
                return new Ray(transform.position + r * new Vector3(local.x, local.y, nearClipPlane), r * Vector3.forward);
            }
            return new Ray(transform.position + r * (local * nearClipPlane), r * local);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            return ViewportPointToRay(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
        }

        // World-space corners of the view volume at a depth, in viewport order (0,0) (1,0) (1,1) (0,1).
        internal Vector3[] Corners(float depth)
        {
            float h = HalfHeight(depth), w = h * aspect;
            Quaternion r = transform.rotation;
            Vector3 p = transform.position;
            return new[]
            {
                p + r * new Vector3(-w, -h, depth), p + r * new Vector3(w, -h, depth),
                p + r * new Vector3(w, h, depth), p + r * new Vector3(-w, h, depth)
            };
        }
    }

    public static class GeometryUtility
    {
        // Planes face inward: left, right, bottom, top, near, far.
        public static Plane[] CalculateFrustumPlanes(Camera camera)
        {
            Vector3[] n = camera.Corners(camera.nearClipPlane);
            Vector3[] f = camera.Corners(camera.farClipPlane);
            return new[]
            {
                new Plane(n[0], f[3], f[0]),
                new Plane(n[1], f[1], f[2]),
                new Plane(n[0], f[0], f[1]),
                new Plane(n[3], f[2], f[3]),
                new Plane(n[0], n[1], n[2]),
                new Plane(f[0], f[2], f[1])
            };
        }

        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 c = bounds.center, e = bounds.extents, nrm = p.normal;
                float r = e.x * Mathf.Abs(nrm.x) + e.y * Mathf.Abs(nrm.y) + e.z * Mathf.Abs(nrm.z);
                if (p.GetDistanceToPoint(c) + r < 0f)
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        protected Bounds WorldBounds(Vector3 center, Vector3 size)
        {
            Matrix4x4 m = transform.localToWorldMatrix;
            Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
            {
                Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                b.Encapsulate(m.MultiplyPoint3x4(center + Vector3.Scale(corner, size)));
            }
            return b;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public override Bounds bounds
        {
            get { return WorldBounds(center, size); }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        public override Bounds bounds
        {
            // The sphere becomes a box twice the radius on a side and is carried through the whole
            // transform, so rotation and uneven scale stretch these bounds. Unity's sphere
            // collider scales the radius by the largest scale axis and keeps its bounds a sphere's
            // box.
            get { return WorldBounds(center, Vector3.one * radius * 2f); }
        }
    }

    // Marks a body that moves; as in Unity, a trigger pair needs one on either side.
    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    static class Physics
    {
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static bool Moving(Collider c)
        {
            for (Transform t = c.transform; t != null; t = t.parent)
            {
                if (t.GetComponent<Rigidbody>() != null)
                {
                    return true;
                }
            }
            return false;
        }

        // Each fixed step, trigger pairs whose world bounds start or stop overlapping get their messages.
        internal static void Step()
        {
            // Pairs are tested only on axis-aligned world bounds, not on the collider shapes as in
            // Unity. OnTriggerStay is never sent here, though Unity sends it on each fixed step
            // while a pair touches.
            List<Collider> all = Engine.FindAll(typeof(Collider)).Cast<Collider>().Where(c => c.enabled).ToList();
            List<Collider> moving = all.Where(Moving).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            Dictionary<Collider, Bounds> bounds = all.ToDictionary(c => c, c => c.bounds);
            foreach (Collider a in moving)
            {
                Bounds ab = bounds[a];
                foreach (Collider b in all)
                {
                    if (b == a || b.gameObject == a.gameObject || !(a.isTrigger || b.isTrigger) || (moving.Contains(b) && b.id < a.id))
                    {
                        continue;
                    }
                    if (ab.Intersects(bounds[b]))
                    {
                        now.Add(a.id < b.id ? (a, b) : (b, a));
                    }
                }
            }
            foreach ((Collider a, Collider b) in touching.Where(p => !now.Contains(p)).ToList())
            {
                touching.Remove((a, b));
                if (a && b && a.enabled && b.enabled)
                {
                    a.gameObject.SendMessage("OnTriggerExit", b, SendMessageOptions.DontRequireReceiver);
                    b.gameObject.SendMessage("OnTriggerExit", a, SendMessageOptions.DontRequireReceiver);
                }
            }
            foreach ((Collider a, Collider b) in now.Where(p => !touching.Contains(p)).ToList())
            {
                touching.Add((a, b));
                a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
                if (b)
                {
                    b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        internal static void Reset()
        {
            touching.Clear();
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            // Always gives a new shader with the asked name. Unity's Shader.Find gives null when
            // no shader has that name.
            return new Shader { name = name };
        }
    }

    public class Texture : Object
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class RenderTexture : Texture
    {
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public Shader shader { get; set; }
        public Texture mainTexture { get; set; }
        public Vector2 mainTextureOffset { get; set; }

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            mainTexture = source.mainTexture;
            mainTextureOffset = source.mainTextureOffset;
            colors = new Dictionary<string, Color>(source.colors);
            floats = new Dictionary<string, float>(source.floats);
            vectors = new Dictionary<string, Vector4>(source.vectors);
        }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Color GetColor(string propertyName)
        {
            return colors.TryGetValue(propertyName, out Color c) ? c : Color.white;
        }

        public void SetColor(string propertyName, Color color)
        {
            colors[propertyName] = color;
        }

        public float GetFloat(string propertyName)
        {
            return floats.TryGetValue(propertyName, out float f) ? f : 0f;
        }

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }

        public void SetVector(string propertyName, Vector4 vector)
        {
            vectors[propertyName] = vector;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        Material shared;
        bool instanced;

        public Material sharedMaterial
        {
            get { return shared; }
            set
            {
                shared = value;
                instanced = false;
            }
        }

        // As in Unity, the first read gives the renderer its own copy of the shared material.
        public Material material
        {
            get
            {
                if (!instanced && shared != null)
                {
                    shared = new Material(shared);
                    instanced = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                instanced = true;
            }
        }

        public Bounds bounds
        {
            get
            {
                // Uses a unit cube centred on the transform, whatever the mesh. Unity takes a
                // renderer's bounds from its mesh.
                Matrix4x4 m = transform.localToWorldMatrix;
                Bounds b = new Bounds(m.MultiplyPoint3x4(Vector3.zero), Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    b.Encapsulate(m.MultiplyPoint3x4(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)));
                }
                return b;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        readonly Dictionary<int, float> layerWeights = new Dictionary<int, float>();

        public float speed = 1f;
        public string currentState { get; private set; } = "";

        public object GetParameter(string name)
        {
            return parameters.TryGetValue(name, out object v) ? v : null;
        }

        public void SetBool(string name, bool value)
        {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public void SetTrigger(string name)
        {
            // The trigger stays set until something overwrites it. In Unity, a transition that
            // uses a trigger resets it.
            parameters[name] = true;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            layerWeights[layerIndex] = weight;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            currentState = stateName;
        }
    }

    public class Animation : Behaviour
    {
        public string clip = "";
        public bool isPlaying { get; private set; }
        public string playing { get; private set; }

        public bool Play()
        {
            return Play(clip);
        }

        public bool Play(string animation)
        {
            // Accepts any name and always returns true. Unity's Animation.Play returns false when
            // it has no clip of that name.
            playing = animation;
            isPlaying = true;
            return true;
        }

        /// <summary>
        /// Does nothing in this stub. Unity applies the current animation state to the object.
        /// </summary>
        public void Sample()
        {
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            // Overwrites the clip property and ignores volumeScale. Unity's PlayOneShot leaves
            // clip as it was and scales the shot's volume.
            this.clip = clip;
            isPlaying = true;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioReverbFilter : Behaviour
    {
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public int particleCount { get; private set; }

        public void Play(bool withChildren = true)
        {
            isPlaying = true;
            if (withChildren)
            {
                foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>().Where(p => p != this))
                {
                    p.Play(false);
                }
            }
        }

        public void Stop(bool withChildren = true)
        {
            isPlaying = false;
            if (withChildren)
            {
                foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>().Where(p => p != this))
                {
                    p.Stop(false);
                }
            }
        }

        public void Clear(bool withChildren = true)
        {
            // Children keep their count whatever withChildren says. Unity also clears them when it
            // is true.
            particleCount = 0;
        }
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
            inTangent = outTangent = 0f;
        }

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    // Hermite curve through its keys, clamped before the first and after the last, as Unity evaluates it.
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys.OrderBy(k => k.time).ToArray();
        }

        public int length
        {
            get { return keys.Length; }
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float t = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, t), new Keyframe(timeEnd, valueEnd, t, 0f));
        }

        public float Evaluate(float time)
        {
            if (keys.Length == 0)
            {
                return 0f;
            }
            if (time <= keys[0].time)
            {
                return keys[0].value;
            }
            for (int i = 1; i < keys.Length; i++)
            {
                Keyframe a = keys[i - 1], b = keys[i];
                if (time <= b.time)
                {
                    float dt = b.time - a.time;
                    float t = (time - a.time) / dt;
                    float t2 = t * t, t3 = t2 * t;
                    return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * dt * a.outTangent
                        + (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * dt * b.inTangent;
                }
            }
            return keys[keys.Length - 1].value;
        }
    }

    public static class Graphics
    {
        // The materials the image effects drew with in the last frame.
        public static List<Material> drawn { get; } = new List<Material>();

        public static void Blit(Texture source, RenderTexture dest, Material mat)
        {
            // Only records the material. Nothing is drawn into dest, where Unity would draw source
            // through the material.
            drawn.Add(mat);
        }
    }
}
