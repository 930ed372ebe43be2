// Stand-in for Unity's rendering assets and components (HideFlags, Texture, Texture2D, Sprite, Shader, Material,
// Mesh, MeshFilter, Renderer, MeshRenderer, SkinnedMeshRenderer, TextMesh, FontStyle, Camera).
// There is no renderer: these hold their values, the screen is blank (black), and the camera only does the
// projection maths (screen point <-> world).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    /// <summary>How an object is hidden/saved in the editor (kept, unused here). Unity's bit values.</summary>
    [Flags]
    public enum HideFlags
    {
        None = 0,
        HideInHierarchy = 1,
        HideInInspector = 2,
        DontSaveInEditor = 4,
        NotEditable = 8,
        DontSaveInBuild = 16,
        DontUnloadUnusedAsset = 32,
        DontSave = DontSaveInEditor | DontSaveInBuild | DontUnloadUnusedAsset,
        HideAndDontSave = HideInHierarchy | DontSave | NotEditable
    }

    /// <summary>Pixel layout of a texture.</summary>
    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    /// <summary>Base of textures: an image of width x height pixels.</summary>
    public class Texture : Object
    {
        protected int _width;
        protected int _height;

        public int width { get { return _width; } }
        public int height { get { return _height; } }
    }

    /// <summary>
    /// A texture whose pixels live in memory: row 0 is the bottom row, as in Unity.
    /// Pixels of a new texture are transparent black.
    /// </summary>
    public class Texture2D : Texture
    {
        // 4 bytes (R, G, B, A) per pixel, rows bottom to top.
        private byte[] _pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            if (width < 0 || height < 0) throw new ArgumentException("Texture2D: width and height must not be negative");
            _width = width;
            _height = height;
            _pixels = new byte[checked(width * height * 4)];
        }

        /// <summary>
        /// Copies the screen pixels of <paramref name="source"/> (pixels from the bottom-left of the screen) into the
        /// texture with their lower-left corner at (destX, destY). Nothing is drawn here, so the screen is black:
        /// the part of the rectangle that lies both on the screen and in the texture becomes opaque black.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
            int sx0 = (int)Math.Floor(source.x);
            int sy0 = (int)Math.Floor(source.y);
            int sw = (int)Math.Floor(source.width);
            int sh = (int)Math.Floor(source.height);
            for (int dy = 0; dy < sh; dy++)
            {
                int sy = sy0 + dy;
                int ty = destY + dy;
                if (sy < 0 || sy >= Screen.height || ty < 0 || ty >= _height) continue;
                for (int dx = 0; dx < sw; dx++)
                {
                    int sx = sx0 + dx;
                    int tx = destX + dx;
                    if (sx < 0 || sx >= Screen.width || tx < 0 || tx >= _width) continue;
                    int i = (ty * _width + tx) * 4;
                    _pixels[i] = 0;
                    _pixels[i + 1] = 0;
                    _pixels[i + 2] = 0;
                    _pixels[i + 3] = 255;
                }
            }
        }

        /// <summary>Uploads the pixels to the graphics card in Unity; nothing to do here.</summary>
        public void Apply()
        {
        }

        /// <summary>
        /// The texture as a PNG file of its width x height pixels: 8-bit RGB (alpha dropped), top row first.
        /// </summary>
        public byte[] EncodeToPNG()
        {
            const int channels = 3;

            // Scanlines, each preceded by filter type 0 (none); PNG goes top to bottom.
            byte[] raw = new byte[checked(_height * (1 + _width * channels))];
            int o = 0;
            for (int row = 0; row < _height; row++)
            {
                int y = _height - 1 - row;
                raw[o++] = 0;
                for (int x = 0; x < _width; x++)
                {
                    int i = (y * _width + x) * 4;
                    raw[o++] = _pixels[i];
                    raw[o++] = _pixels[i + 1];
                    raw[o++] = _pixels[i + 2];
                }
            }

            byte[] compressed;
            using (MemoryStream zbuf = new MemoryStream())
            {
                using (ZLibStream z = new ZLibStream(zbuf, CompressionLevel.Optimal, true))
                {
                    z.Write(raw, 0, raw.Length);
                }
                compressed = zbuf.ToArray();
            }

            byte[] ihdr = new byte[13];
            WriteBigEndian(ihdr, 0, (uint)_width);
            WriteBigEndian(ihdr, 4, (uint)_height);
            ihdr[8] = 8;                        // bit depth
            ihdr[9] = 2;                        // colour type: truecolour
            ihdr[10] = 0;                       // compression: deflate
            ihdr[11] = 0;                       // filter method
            ihdr[12] = 0;                       // no interlace

            using (MemoryStream png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                WriteChunk(png, "IHDR", ihdr);
                WriteChunk(png, "IDAT", compressed);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        private static void WriteBigEndian(byte[] buffer, int offset, uint value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static void WriteChunk(Stream output, string type, byte[] data)
        {
            byte[] header = new byte[8];
            WriteBigEndian(header, 0, (uint)data.Length);
            byte[] typeBytes = Encoding.ASCII.GetBytes(type);
            Array.Copy(typeBytes, 0, header, 4, 4);
            output.Write(header, 0, 8);
            output.Write(data, 0, data.Length);

            uint crc = Crc32.Update(0xFFFFFFFFu, typeBytes, 0, 4);
            crc = Crc32.Update(crc, data, 0, data.Length) ^ 0xFFFFFFFFu;
            byte[] crcBytes = new byte[4];
            WriteBigEndian(crcBytes, 0, crc);
            output.Write(crcBytes, 0, 4);
        }

        /// <summary>CRC-32 as PNG uses it (reflected polynomial 0xEDB88320).</summary>
        private static class Crc32
        {
            private static readonly uint[] Table = MakeTable();

            private static uint[] MakeTable()
            {
                uint[] table = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++)
                        c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    table[n] = c;
                }
                return table;
            }

            /// <summary>Runs the register over the bytes; start with 0xFFFFFFFF and xor the end with it.</summary>
            public static uint Update(uint crc, byte[] data, int offset, int count)
            {
                for (int i = offset; i < offset + count; i++)
                    crc = Table[(crc ^ data[i]) & 0xFF] ^ (crc >> 8);
                return crc;
            }
        }
    }

    /// <summary>A 2D picture used by UI Images (only its name matters here).</summary>
    public class Sprite : Object
    {
        public Sprite()
        {
        }
    }

    /// <summary>A shader (only its name matters here).</summary>
    public class Shader : Object
    {
        public Shader()
        {
        }
    }

    /// <summary>
    /// A material: a shader plus named colour, texture and texture-scale properties.
    /// "_Color" (the <see cref="color"/> property) starts white.
    /// </summary>
    public class Material : Object
    {
        private Dictionary<string, Color> _colors = new Dictionary<string, Color>();
        private Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        private Dictionary<string, Vector2> _textureScales = new Dictionary<string, Vector2>();

        public Material(Shader shader)
        {
            this.shader = shader;
            _colors["_Color"] = Color.white;
        }

        /// <summary>A copy of <paramref name="source"/>: same name, shader and properties.</summary>
        public Material(Material source)
        {
            if (ReferenceEquals(source, null)) throw new ArgumentNullException(nameof(source));
            name = source.name;
            shader = source.shader;
            _colors = new Dictionary<string, Color>(source._colors);
            _textures = new Dictionary<string, Texture>(source._textures);
            _textureScales = new Dictionary<string, Vector2>(source._textureScales);
        }

        public Shader shader { get; set; }

        /// <summary>The main colour ("_Color").</summary>
        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        /// <summary>The main texture ("_MainTex").</summary>
        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetColor(string name, Color value)
        {
            _colors[name] = value;
        }

        /// <summary>The colour property; a property never set reads as (0, 0, 0, 0).</summary>
        public Color GetColor(string name)
        {
            Color c;
            return _colors.TryGetValue(name, out c) ? c : new Color(0f, 0f, 0f, 0f);
        }

        private void SetTexture(string name, Texture value)
        {
            _textures[name] = value;
        }

        private Texture GetTexture(string name)
        {
            Texture t;
            return _textures.TryGetValue(name, out t) ? t : null;
        }

        public void SetTextureScale(string name, Vector2 value)
        {
            _textureScales[name] = value;
        }

        /// <summary>Instantiate: the copy gets its own property tables.</summary>
        protected internal override Object Clone()
        {
            Material copy = (Material)base.Clone();
            copy._colors = new Dictionary<string, Color>(_colors);
            copy._textures = new Dictionary<string, Texture>(_textures);
            copy._textureScales = new Dictionary<string, Vector2>(_textureScales);
            return copy;
        }
    }

    /// <summary>Mesh data as plain arrays (nothing is drawn).</summary>
    public class Mesh : Object
    {
        public Mesh()
        {
        }

        public Vector3[] vertices { get; set; } = new Vector3[0];
        public int[] triangles { get; set; } = new int[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
    }

    /// <summary>Holds the mesh of its object.</summary>
    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    /// <summary>
    /// Draws its object with materials (nothing is drawn here). As in Unity: <see cref="sharedMaterials"/> are the
    /// materials given by the layout/prefab; reading <see cref="material"/> or <see cref="materials"/> first replaces
    /// each material this renderer did not create itself with its own copy, so changing it affects this renderer
    /// only. A renderer without a material gets a new "Default-Material" on that read.
    /// </summary>
    public class Renderer : Component
    {
        private Material[] _materials = new Material[0];
        // The copies this renderer made itself (compared by reference).
        private List<Material> _instances = new List<Material>();

        /// <summary>The first material, as given (no copy).</summary>
        public Material sharedMaterial
        {
            get { return _materials.Length > 0 ? _materials[0] : null; }
            set { SetSlot0(value); }
        }

        /// <summary>The materials, as given (no copies). Reading returns a new array.</summary>
        public Material[] sharedMaterials
        {
            get { return (Material[])_materials.Clone(); }
            set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        /// <summary>The first material, made this renderer's own copy on read.</summary>
        public Material material
        {
            get
            {
                MakeOwnCopies();
                return _materials[0];
            }
            set { SetSlot0(value); }
        }

        /// <summary>All materials, made this renderer's own copies on read. Reading returns a new array.</summary>
        public Material[] materials
        {
            get
            {
                MakeOwnCopies();
                return (Material[])_materials.Clone();
            }
            set { _materials = value == null ? new Material[0] : (Material[])value.Clone(); }
        }

        private void SetSlot0(Material value)
        {
            if (_materials.Length == 0) _materials = new Material[1];
            else _materials = (Material[])_materials.Clone();
            _materials[0] = value;
        }

        private bool IsOwn(Material m)
        {
            foreach (Material own in _instances)
                if (ReferenceEquals(own, m)) return true;
            return false;
        }

        private void MakeOwnCopies()
        {
            if (_materials.Length == 0) _materials = new Material[1];
            for (int i = 0; i < _materials.Length; i++)
            {
                Material m = _materials[i];
                if (m == null)
                {
                    // No material (or a destroyed one): a fresh default one.
                    if (i > 0) continue;
                    m = new Material((Shader)null) { name = "Default-Material" };
                    _materials[i] = m;
                    _instances.Add(m);
                }
                else if (!IsOwn(m))
                {
                    Material copy = new Material(m);
                    copy.name = m.name + " (Instance)";
                    _materials[i] = copy;
                    _instances.Add(copy);
                }
            }
        }

        /// <summary>A copy made by Instantiate shares this renderer's materials until it reads them itself.</summary>
        protected internal override void OnCloned()
        {
            base.OnCloned();
            _materials = (Material[])_materials.Clone();
            _instances = new List<Material>();
        }

        protected internal override string Describe()
        {
            if (_materials.Length == 0 || _materials[0] == null) return "material=none";
            Material m = _materials[0];
            StringBuilder sb = new StringBuilder();
            sb.Append("material=").Append(m.name).Append(" color=").Append(m.color.ToString());
            Texture tex = m.mainTexture;
            if (tex != null) sb.Append(" texture=").Append(tex.name);
            if (_materials.Length > 1) sb.Append(" (").Append(_materials.Length.ToString(CultureInfo.InvariantCulture)).Append(" materials)");
            return sb.ToString();
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    /// <summary>Font style of a TextMesh.</summary>
    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    /// <summary>Text shown in the 3D world.</summary>
    public class TextMesh : Component
    {
        private string _text = "";

        public string text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }

        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; } = FontStyle.Normal;
        public Color color { get; set; } = Color.white;

        protected internal override string Describe()
        {
            return "TextMesh " + UI.Graphic.Quote(text) + " fontSize=" + fontSize.ToString(CultureInfo.InvariantCulture)
                + " fontStyle=" + fontStyle + " color=" + color.ToString();
        }
    }

    /// <summary>
    /// A perspective camera looking along its object's +Z axis. Screen pixels count from the bottom-left corner;
    /// the screen is Screen.width x Screen.height and <see cref="fieldOfView"/> is the vertical angle in degrees.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The ray from the camera's position through a screen point (its z is ignored).</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float w = Screen.width;
            float h = Screen.height;
            float tanHalf = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float aspect = h > 0 ? w / h : 1f;
            float nx = w > 0 ? 2f * position.x / w - 1f : 0f;
            float ny = h > 0 ? 2f * position.y / h - 1f : 0f;
            Vector3 local = new Vector3(nx * tanHalf * aspect, ny * tanHalf, 1f);
            Vector3 dir = transform.rotation * local;
            return new Ray(transform.position, dir.normalized);
        }

        /// <summary>
        /// The screen point (pixels from the bottom-left) where a world point appears; z is its depth in world
        /// units along the camera's forward axis (negative when behind the camera).
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            float w = Screen.width;
            float h = Screen.height;
            float tanHalf = (float)Math.Tan(fieldOfView * Math.PI / 360.0);
            float aspect = h > 0 ? w / h : 1f;
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float depth = local.z;
            float nx = local.x / (depth * tanHalf * aspect);
            float ny = local.y / (depth * tanHalf);
            return new Vector3((nx + 1f) * 0.5f * w, (ny + 1f) * 0.5f * h, depth);
        }
    }
}
