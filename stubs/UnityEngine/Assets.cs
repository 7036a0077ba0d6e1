// Engine stand-in: art and rendering (textures, sprites, materials, meshes, renderers, audio, cameras, lights,
// fonts, GUI). They are blank placeholders that hold what is set on them; nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Tells an object from its memberwise copy (Instantiate): the copy does not own the guard it copied.</summary>
    internal sealed class CopyGuard
    {
        readonly object owner;
        public CopyGuard(object owner) { this.owner = owner; }
        public bool Owns(object o) { return ReferenceEquals(owner, o); }
    }

    // ---------------------------------------------------------------- textures and sprites

    public enum TextureFormat
    {
        RGB24 = 3, RGBA32 = 4
    }
    public enum FilterMode { Point = 0, Bilinear = 1 }
    public enum TextureWrapMode { Repeat = 0 }
    public enum SpriteMeshType { Tight = 1 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
        public TextureWrapMode wrapMode { get; set; } = TextureWrapMode.Repeat;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        CopyGuard guard;
        bool mipChain;

        public Texture2D() : this(2, 2) { }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) : this(width, height, textureFormat, mipChain, false) { }
        /// <summary>
        /// The linear argument is ignored and no colour space is stored, unlike Unity, where it
        /// picks linear or sRGB sampling for the texture.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain, bool linear)
        {
            guard = new CopyGuard(this);
            this.width = width;
            this.height = height;
            format = textureFormat;
            this.mipChain = mipChain;
        }

        public TextureFormat format { get; private set; }

        /// <summary>The pixels, made on first use (clear) and owned by this texture, not by a copy it was made from.</summary>
        Color[] Pixels
        {
            get
            {
                if (!guard.Owns(this))
                {
                    guard = new CopyGuard(this);
                    if (pixels != null) pixels = (Color[])pixels.Clone();
                }
                int n = Math.Max(0, width) * Math.Max(0, height);
                if (pixels == null || pixels.Length != n) pixels = new Color[n];
                return pixels;
            }
        }

        int Coord(int v, int size)
        {
            if (size <= 0) return 0;
            if (wrapMode == TextureWrapMode.Repeat) return ((v % size) + size) % size;
            return v < 0 ? 0 : v >= size ? size - 1 : v;
        }

        public void SetPixel(int x, int y, Color color) { Pixels[Coord(y, height) * width + Coord(x, width)] = color; }
        public Color[] GetPixels() { return (Color[])Pixels.Clone(); }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            if (colors == null || colors.Length < blockWidth * blockHeight) throw new ArgumentException("Array size must be at least width*height");
            var p = Pixels;
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++)
                {
                    int px = x + i, py = y + j;
                    if (px >= 0 && px < width && py >= 0 && py < height) p[py * width + px] = colors[j * blockWidth + i];
                }
        }
        /// <summary>
        /// Empty in this stub; pixel changes are already visible through GetPixels. In Unity, Apply
        /// uploads the changed pixels to the GPU, and sampling before that still shows the old
        /// content.
        /// </summary>
        public void Apply() { }

        /// <summary>The pixels as a PNG file (8-bit RGBA, rows from the top, one deflate stream).</summary>
        public byte[] EncodeToPNG()
        {
            var raw = new System.IO.MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color c = Pixels[y * width + x];
                    foreach (float v in new[] { c.r, c.g, c.b, c.a }) raw.WriteByte((byte)Mathf.Clamp(Mathf.RoundToInt(v * 255f), 0, 255));
                }
            }
            byte[] data = raw.ToArray();
            var zlib = new System.IO.MemoryStream();
            zlib.WriteByte(0x78); zlib.WriteByte(0x9C);
            using (var deflate = new System.IO.Compression.DeflateStream(zlib, System.IO.Compression.CompressionMode.Compress, true)) deflate.Write(data, 0, data.Length);
            uint a = 1, b = 0;
            foreach (byte d in data) { a = (a + d) % 65521; b = (b + a) % 65521; }
            WriteBigEndian(zlib, (b << 16) | a);
            var png = new System.IO.MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new System.IO.MemoryStream();
            WriteBigEndian(header, (uint)width); WriteBigEndian(header, (uint)height);
            header.Write(new byte[] { 8, 6, 0, 0, 0 }, 0, 5);
            WriteChunk(png, "IHDR", header.ToArray());
            WriteChunk(png, "IDAT", zlib.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(System.IO.Stream png, string type, byte[] data)
        {
            WriteBigEndian(png, (uint)data.Length);
            byte[] body = new byte[4 + data.Length];
            System.Text.Encoding.ASCII.GetBytes(type).CopyTo(body, 0);
            data.CopyTo(body, 4);
            png.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (byte d in body)
            {
                crc ^= d;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            WriteBigEndian(png, crc ^ 0xFFFFFFFF);
        }

        static void WriteBigEndian(System.IO.Stream s, uint v)
        {
            s.WriteByte((byte)(v >> 24)); s.WriteByte((byte)(v >> 16)); s.WriteByte((byte)(v >> 8)); s.WriteByte((byte)v);
        }

        /// <summary>New size; the pixels are cleared, as in Unity.</summary>
        public bool Resize(int width, int height)
        {
            this.width = width;
            this.height = height;
            pixels = null;
            return true;
        }

    }

    public class RenderTexture : Texture
    {
        bool created;
        public void Release() { created = false; }
    }

    public class Sprite : Object
    {
        /// <summary>A blank placeholder (what Resources.Load gives): a 2x2 texture, pivot in the middle.</summary>
        public Sprite()
        {
            texture = new Texture2D();
            rect = new Rect(0f, 0f, texture.width, texture.height);
            normalizedPivot = new Vector2(0.5f, 0.5f);
            pixelsPerUnit = 100f;
        }

        Vector2 normalizedPivot;

        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Vector4 border { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return Create(texture, rect, pivot, 100f); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) { return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight, Vector4.zero); }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType, Vector4 border)
        {
            if (texture == null) return null;
            return new Sprite { texture = texture, rect = rect, normalizedPivot = pivot, pixelsPerUnit = pixelsPerUnit, border = border, name = texture.name };
        }
    }

    // ---------------------------------------------------------------- shaders, materials, meshes

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

        public Shader() { }

        /// <summary>The same Shader for the same name, so shaders compare as in Unity.</summary>
        public static Shader Find(string name)
        {
            if (name == null) return null;
            lock (shaders)
            {
                // Any name, even an unknown one, gets a Shader here. Unity's Shader.Find returns
                // null when no shader of that name is available.
                if (!shaders.TryGetValue(name, out var s) || s == null) shaders[name] = s = new Shader { name = name };
                return s;
            }
        }
        public static int PropertyToID(string name)
        {
            lock (ids)
            {
                if (!ids.TryGetValue(name ?? "", out var id)) ids[name ?? ""] = id = ids.Count + 1;
                return id;
            }
        }

        /// <summary>
        /// Fixed at 2000 for every shader. In Unity the queue comes from the shader itself;
        /// transparent shaders, for instance, usually report 3000.
        /// </summary>
        public int renderQueue { get { return 2000; } }
    }

    public class Material : Object
    {
        static readonly int ColorId = Shader.PropertyToID("_Color");

        Dictionary<int, object> values = new Dictionary<int, object>();
        Dictionary<int, Vector2> offsets = new Dictionary<int, Vector2>();
        Dictionary<int, Vector2> scales = new Dictionary<int, Vector2>();
        HashSet<string> keywords = new HashSet<string>();
        Dictionary<string, string> tags = new Dictionary<string, string>();
        CopyGuard guard;
        internal Renderer instanceOwner;
        int m_RenderQueue = -1;

        public Material() : this(Shader.Find("Standard")) { }
        public Material(Shader shader)
        {
            guard = new CopyGuard(this);
            this.shader = shader;
        }
        public Material(Material source) : this(source == null ? null : source.shader)
        {
            if (source == null) return;
            name = source.name;
            CopyPropertiesFromMaterial(source);
            m_RenderQueue = source.m_RenderQueue;
        }

        // A copy made by Instantiate gets its own property tables.
        void Own()
        {
            if (guard.Owns(this)) return;
            guard = new CopyGuard(this);
            values = new Dictionary<int, object>(values);
            offsets = new Dictionary<int, Vector2>(offsets);
            scales = new Dictionary<int, Vector2>(scales);
            keywords = new HashSet<string>(keywords);
            tags = new Dictionary<string, string>(tags);
            instanceOwner = null;
        }
        void Set(int id, object value) { Own(); values[id] = value; }
        T Get<T>(int id, T fallback) { Own(); return values.TryGetValue(id, out var v) && v is T t ? t : fallback; }

        public Shader shader { get; set; }
        public int renderQueue { get { return m_RenderQueue >= 0 ? m_RenderQueue : shader != null ? shader.renderQueue : 2000; } set { m_RenderQueue = value; } }
        public Color color { get { return GetColor(ColorId); } set { SetColor(ColorId, value); } }
        public Texture mainTexture { get { return Get<Texture>(Shader.PropertyToID("_MainTex"), null); } set { Set(Shader.PropertyToID("_MainTex"), value); } }

        public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
        /// <summary>
        /// True only for properties set on this material. Unity's HasProperty checks the properties
        /// the shader declares, whether or not they have been set.
        /// </summary>
        public bool HasProperty(int nameID) { Own(); return values.ContainsKey(nameID); }

        public void SetColor(string name, Color value) { Set(Shader.PropertyToID(name), value); }
        public void SetColor(int nameID, Color value) { Set(nameID, value); }
        public Color GetColor(int nameID) { return Get(nameID, nameID == ColorId ? Color.white : Color.clear); }
        public void SetFloat(string name, float value) { Set(Shader.PropertyToID(name), value); }
        public float GetFloat(string name) { return Get(Shader.PropertyToID(name), 0f); }

        public void EnableKeyword(string keyword) { Own(); keywords.Add(keyword); }

        public void CopyPropertiesFromMaterial(Material mat)
        {
            if (mat == null) return;
            Own();
            mat.Own();
            values = new Dictionary<int, object>(mat.values);
            offsets = new Dictionary<int, Vector2>(mat.offsets);
            scales = new Dictionary<int, Vector2>(mat.scales);
            keywords = new HashSet<string>(mat.keywords);
        }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public int subMeshIndex { get; set; }
        public Matrix4x4 transform { get; set; }
    }

    /// <summary>Arrays in and out are copies, as in Unity; stored arrays are only ever replaced, never changed in place.</summary>
    public sealed class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Vector3[] m_Normals = new Vector3[0];
        Vector2[] m_UV = new Vector2[0];
        Color[] m_Colors = new Color[0];
        int[][] m_SubMeshes = { new int[0] };

        public Mesh() { }

        public Bounds bounds { get; set; }

        public void Clear() { Clear(true); }
        /// <summary>
        /// keepVertexLayout is ignored and every array is emptied either way. In Unity, this flag
        /// decides whether the vertex attribute layout is kept after the data is cleared.
        /// </summary>
        public void Clear(bool keepVertexLayout)
        {
            m_Vertices = new Vector3[0];
            m_Normals = new Vector3[0];
            m_UV = new Vector2[0];
            m_Colors = new Color[0];
            m_SubMeshes = new[] { new int[0] };
            bounds = default(Bounds);
        }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { bounds = default(Bounds); return; }
            var min = m_Vertices[0];
            var max = m_Vertices[0];
            foreach (var v in m_Vertices)
            {
                min = new Vector3(Math.Min(min.x, v.x), Math.Min(min.y, v.y), Math.Min(min.z, v.z));
                max = new Vector3(Math.Max(max.x, v.x), Math.Max(max.y, v.y), Math.Max(max.z, v.z));
            }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true, false); }

        /// <summary>Replaces this mesh with the given ones: their vertices appended (moved by their matrices) and
        /// their triangles re-indexed, in one submesh or one submesh each.</summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices, bool hasLightmapData)
        {
            // hasLightmapData is ignored and no lightmap UVs are remapped. In Unity, it makes
            // lightmap scale and offset apply to the second UV set.
            var verts = new List<Vector3>();
            var norms = new List<Vector3>();
            var uvs = new List<Vector2>();
            var cols = new List<Color>();
            var subs = new List<List<int>>();
            bool anyNormals = false, anyUV = false, anyColors = false;
            foreach (var ci in combine)
            {
                if (ci.mesh == null) continue;
                var m = ci.mesh;
                int offset = verts.Count;
                var mv = m.m_Vertices;
                var matrix = ci.transform;
                foreach (var v in mv) verts.Add(useMatrices ? matrix.MultiplyPoint3x4(v) : v);
                anyNormals |= m.m_Normals.Length > 0;
                anyUV |= m.m_UV.Length > 0;
                anyColors |= m.m_Colors.Length > 0;
                for (int i = 0; i < mv.Length; i++)
                {
                    var n = i < m.m_Normals.Length ? m.m_Normals[i] : Vector3.zero;
                    norms.Add(useMatrices ? matrix.MultiplyVector(n).normalized : n);
                    uvs.Add(i < m.m_UV.Length ? m.m_UV[i] : Vector2.zero);
                    cols.Add(i < m.m_Colors.Length ? m.m_Colors[i] : Color.white);
                }
                var source = ci.subMeshIndex >= 0 && ci.subMeshIndex < m.m_SubMeshes.Length ? m.m_SubMeshes[ci.subMeshIndex] : new int[0];
                if (mergeSubMeshes && subs.Count > 0) subs[0].AddRange(source.Select(i => i + offset));
                else subs.Add(source.Select(i => i + offset).ToList());
            }
            Clear();
            m_Vertices = verts.ToArray();
            if (anyNormals) m_Normals = norms.ToArray();
            if (anyUV) m_UV = uvs.ToArray();
            if (anyColors) m_Colors = cols.ToArray();
            m_SubMeshes = subs.Count == 0 ? new[] { new int[0] } : subs.Select(s => s.ToArray()).ToArray();
            RecalculateBounds();
        }
    }

    public sealed class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
    }

    // ---------------------------------------------------------------- renderers

    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];

        public Matrix4x4 localToWorldMatrix { get { return transform.localToWorldMatrix; } }

        public Bounds bounds
        {
            get
            {
                var mf = GetComponent<MeshFilter>();
                var m = mf != null ? mf.sharedMesh : null;
                return m == null ? new Bounds(transform.position, Vector3.zero) : new Bounds(transform.position + m.bounds.center, m.bounds.size);
            }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                var a = m_Materials.Length > 0 ? (Material[])m_Materials.Clone() : new Material[1];
                a[0] = value;
                m_Materials = a;
            }
        }
        public Material[] sharedMaterials { get { return (Material[])m_Materials.Clone(); } set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); } }

        Material Instance(Material m)
        {
            if (m == null || ReferenceEquals(m.instanceOwner, this)) return m;
            var copy = new Material(m) { name = m.name + " (Instance)" };
            copy.instanceOwner = this;
            return copy;
        }
        /// <summary>As Unity: reading it gives this renderer its own copy of the shared material.</summary>
        public Material material
        {
            get
            {
                var m = sharedMaterial;
                var inst = Instance(m);
                if (!ReferenceEquals(inst, m)) sharedMaterial = inst;
                return inst;
            }
            set { sharedMaterial = value; }
        }
        public Material[] materials
        {
            get
            {
                var a = m_Materials.Select(Instance).ToArray();
                m_Materials = a;
                return (Material[])a.Clone();
            }
            set { sharedMaterials = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    /// <summary>No particles are made.</summary>
    public sealed class ParticleSystem : Component { }

    /// <summary>Legacy animation: no clip is played.</summary>
    public sealed class Animation : Behaviour
    {
        private readonly System.Collections.Generic.Dictionary<string, AnimationState> states = new System.Collections.Generic.Dictionary<string, AnimationState>();

        public WrapMode wrapMode { get; set; }
        /// <summary>The clip played last; nothing is animated.</summary>
        public string playing;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    state = new AnimationState { name = name };
                    states.Add(name, state);
                }
                return state;
            }
        }

        public bool Play() { playing = ""; return true; }
        /// <summary>
        /// Always returns true here. Unity's Animation.Play returns false when no clip of that name
        /// is on the component.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public void Stop() { playing = null; }
    }

    public class AnimationState
    {
        public string name;
        public WrapMode wrapMode;
    }

    public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }

    // ---------------------------------------------------------------- fonts

    public struct CharacterInfo
    {
        public int index;
        public int size;
        public FontStyle style;
        public int advance { get; set; }
        public int glyphWidth { get; set; }
        public int glyphHeight { get; set; }
        public int minX { get; set; }
        public int maxX { get; set; }
        public int minY { get; set; }
        public int maxY { get; set; }
    }

    public sealed class Font : Object
    {
        public Font() { }

        public int fontSize { get; set; } = 14;

        /// <summary>
        /// Empty in this stub; no font texture is filled. In Unity, this call rasterises the
        /// characters so that GetCharacterInfo can report them.
        /// </summary>
        public void RequestCharactersInTexture(string characters, int size = 0, FontStyle style = FontStyle.Normal) { }

        /// <summary>Every character is half the size wide, and as tall as the size.</summary>
        public bool GetCharacterInfo(char ch, out CharacterInfo info, int size = 0, FontStyle style = FontStyle.Normal)
        {
            int s = size > 0 ? size : fontSize > 0 ? fontSize : 14;
            info = new CharacterInfo
            {
                index = ch, size = size, style = style, advance = s / 2, glyphWidth = s / 2, glyphHeight = s,
                minX = 0, maxX = s / 2, minY = 0, maxY = s
            };
            // Always true here. Unity returns false for a character that has not been requested
            // into the font texture at that size and style.
            return true;
        }
    }

    // ---------------------------------------------------------------- audio

    public sealed class AudioClip : Object
    {
        public delegate void PCMReaderCallback(float[] data);
        public delegate void PCMSetPositionCallback(int position);

        float[] data = new float[0];
        CopyGuard guard;

        public AudioClip() { guard = new CopyGuard(this); }

        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public float length { get { return frequency > 0 ? samples / (float)frequency : 0f; } }

        float[] Data
        {
            get
            {
                if (!guard.Owns(this))
                {
                    guard = new CopyGuard(this);
                    data = (float[])data.Clone();
                }
                return data;
            }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return Create(name, lengthSamples, channels, frequency, stream, null, null); }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream, PCMReaderCallback pcmreadercallback, PCMSetPositionCallback pcmsetpositioncallback)
        {
            if (channels <= 0) throw new ArgumentException("Number of channels must be greater than zero.");
            if (frequency <= 0) throw new ArgumentException("Frequency must be greater than zero.");
            var clip = new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
            clip.data = new float[Math.Max(0, lengthSamples) * channels];
            // The stream flag and the set-position callback are ignored. The reader callback is
            // called once, with the whole buffer. In Unity, a streamed clip calls the reader
            // repeatedly with chunks as playback needs them.
            if (pcmreadercallback != null) pcmreadercallback(clip.data);
            return clip;
        }

        /// <summary>Reads samples (interleaved by channel) from offsetSamples on; false when out of range.</summary>
        public bool GetData(float[] data, int offsetSamples)
        {
            if (data == null || offsetSamples < 0 || offsetSamples * channels > this.data.Length) return false;
            Array.Copy(this.data, offsetSamples * channels, data, 0, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
            return true;
        }

        /// <summary>Writes samples (interleaved by channel) from offsetSamples on; false when out of range.</summary>
        public bool SetData(float[] data, int offsetSamples)
        {
            if (data == null || offsetSamples < 0) return false;
            var d = Data;
            int start = offsetSamples * channels;
            if (start > d.Length) return false;
            Array.Copy(data, 0, d, start, Math.Min(data.Length, d.Length - start));
            return true;
        }
    }

    /// <summary>Nothing is heard. Play makes isPlaying true until Stop or Pause, or until a clip with a length
    /// has run its course (by Time.time); a clip of length 0, like a loaded placeholder, plays until stopped.</summary>
    public class AudioSource : Behaviour
    {
        bool playing;
        float startedAt;
        float m_Volume = 1f;

        public AudioClip clip { get; set; }
        public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float maxDistance { get; set; } = 500f;
        public float time
        {
            get
            {
                if (!isPlaying) return pausedAt;
                float t = (Time.time - startedAt) * Math.Abs(pitch);
                float len = clip != null ? clip.length : 0f;
                return loop && len > 0f ? t % len : t;
            }
            set
            {
                pausedAt = value;
                startedAt = Time.time - value / Math.Max(0.0001f, Math.Abs(pitch));
            }
        }
        float pausedAt;
        public bool isPlaying
        {
            get
            {
                if (!playing) return false;
                float len = clip != null ? clip.length : 0f;
                if (!loop && len > 0f && (Time.time - startedAt) * Math.Abs(pitch) >= len) playing = false;
                return playing;
            }
        }

        void OnEnable() { if (playOnAwake && clip != null) Play(); }
        void OnDisable() { Stop(); }

        public void Play()
        {
            playing = true;
            startedAt = Time.time;
            pausedAt = 0f;
        }
        public void Stop() { playing = false; pausedAt = 0f; }
        public void Pause()
        {
            if (!isPlaying) return;
            pausedAt = time;
            playing = false;
        }
    }

    public sealed class AudioListener : Behaviour { }

    // ---------------------------------------------------------------- cameras and lights

    /// <summary>Projection is pinhole maths from the transform, fieldOfView / orthographicSize and the pixel size.</summary>
    public sealed class Camera : Behaviour
    {
        float? m_Aspect;

        /// <summary>The first enabled Camera on an active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (var go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public RenderTexture targetTexture { get; set; }
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : (int)(Screen.width * rect.width); } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : (int)(Screen.height * rect.height); } }
        public Rect pixelRect
        {
            get { return targetTexture != null ? new Rect(0f, 0f, pixelWidth, pixelHeight) : new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight); }
            set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
        }
        public float aspect { get { return m_Aspect ?? (pixelHeight > 0 ? pixelWidth / (float)pixelHeight : 1f); } set { m_Aspect = value; } }

        float TanHalfFov { get { return (float)Math.Tan(fieldOfView * Math.PI / 360.0); } }

        /// <summary>Viewport: (0,0) bottom left to (1,1) top right; z is the distance in front of the camera.</summary>
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH = orthographic ? orthographicSize : local.z * TanHalfFov;
            float halfW = halfH * aspect;
            if (halfH == 0f) return new Vector3(0.5f, 0.5f, local.z);
            return new Vector3(local.x / halfW * 0.5f + 0.5f, local.y / halfH * 0.5f + 0.5f, local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float z = position.z;
            float halfH = orthographic ? orthographicSize : z * TanHalfFov;
            float halfW = halfH * aspect;
            var local = new Vector3((position.x - 0.5f) * 2f * halfW, (position.y - 0.5f) * 2f * halfH, z);
            return transform.position + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }
        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }
        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            var r = pixelRect;
            return new Vector3(r.width == 0f ? 0f : (position.x - r.x) / r.width, r.height == 0f ? 0f : (position.y - r.y) / r.height, position.z);
        }
    }

    public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300f;
    }

    public static class QualitySettings
    {
        public static float shadowDistance { get; set; } = 150f;
    }

    // ---------------------------------------------------------------- gizmos and immediate-mode GUI (nothing is drawn)

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
        public static void DrawSphere(Vector3 center, float radius) { }
    }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
    }

    public class GUIStyle
    {
        public GUIStyle() { }
        public string name { get; set; } = "";
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public sealed class GUISkin : Object
    {
        public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
    }

    public sealed class GUILayoutOption { }

    public static class GUI
    {
        static GUISkin s_Skin;
        public static GUISkin skin { get { return s_Skin ?? (s_Skin = new GUISkin { name = "GameSkin" }); } set { s_Skin = value; } }
        public static Color color { get; set; } = Color.white;

        public static void Label(Rect position, string text) { }
        public static void Box(Rect position, string text) { }
    }

    public static class GUILayout
    {
        public static void Box(string text, params GUILayoutOption[] options) { }
        /// <summary>
        /// Always false here, since nothing is drawn or clicked. In Unity, Button returns true in
        /// the frame the user clicks it.
        /// </summary>
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
    }
}
