// Stand-in for Unity's WWW download and AssetBundle: only local files ("file://" URLs) are read, at construction;
// there is no network. An asset bundle here is a layout file whose root element is <AssetBundle> holding one
// <GameObject> (the prefab).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace UnityEngine
{
    /// <summary>Loads a URL. "file://" URLs are read at once from the local disk; others fail (no network).</summary>
    public class WWW : IDisposable
    {
        private readonly string _path;
        private byte[] _bytes;
        private AssetBundle _assetBundle;
        private bool _assetBundleTried;

        public WWW(string url)
        {
            this.url = url;
            _path = LocalPath(url);
            if (_path == null)
            {
                error = "Cannot connect to destination host: no network (" + url + ")";
            }
            else
            {
                try
                {
                    _bytes = File.ReadAllBytes(_path);
                }
                catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
                {
                    error = "Couldn't open file " + _path;
                }
            }
        }

        public string url { get; private set; }

        /// <summary>Always true: the reading happened in the constructor.</summary>
        public bool isDone
        {
            get { return true; }
        }

        /// <summary>1 once done (always here).</summary>
        public float progress
        {
            get { return 1f; }
        }

        /// <summary>Null when fine; otherwise what went wrong (naming the missing file).</summary>
        public string error { get; private set; }

        /// <summary>The file's content (empty on error).</summary>
        public byte[] bytes
        {
            get { return _bytes != null ? (byte[])_bytes.Clone() : new byte[0]; }
        }

        /// <summary>The content as UTF-8 text ("" on error).</summary>
        public string text
        {
            get
            {
                if (_bytes == null) return "";
                return new UTF8Encoding(false).GetString(_bytes).TrimStart('\uFEFF');
            }
        }

        /// <summary>Frees the download: its content is gone.</summary>
        public void Dispose()
        {
            _bytes = null;
        }

        /// <summary>The asset bundle in the file, or null when it is not one (or could not be read).</summary>
        public AssetBundle assetBundle
        {
            get
            {
                if (!_assetBundleTried)
                {
                    _assetBundleTried = true;
                    if (_bytes != null && IsAssetBundleFile(_path))
                    {
                        List<GameObject> assets = Layout.LoadAssets(_path);
                        _assetBundle = new AssetBundle(assets);
                        _assetBundle.name = Path.GetFileNameWithoutExtension(_path);
                    }
                    else
                    {
                        Debug.LogError("The asset bundle '" + url + "' can't be loaded because it is not an asset bundle.");
                    }
                }
                return _assetBundle;
            }
        }

        /// <summary>
        /// The local path of a "file://" URL, or null for other URLs. The scripts build "file:///" + an absolute path,
        /// which on Linux gives "file:////tmp/x"; "file:///tmp/x" (file:// + "/tmp/x") means the same file.
        /// </summary>
        private static string LocalPath(string url)
        {
            if (url == null) return null;
            const string scheme = "file://";
            if (!url.StartsWith(scheme, StringComparison.OrdinalIgnoreCase)) return null;
            string path = url.Substring(scheme.Length);
            if (path.IndexOf('%') >= 0)
            {
                try { path = Uri.UnescapeDataString(path); } catch (UriFormatException) { }
            }
            // Keep a single leading '/'.
            int slashes = 0;
            while (slashes < path.Length && path[slashes] == '/') slashes++;
            if (slashes > 1) path = path.Substring(slashes - 1);
            // "/C:\..." or "/C:/...": a Windows drive path.
            if (path.Length >= 3 && path[0] == '/' && char.IsLetter(path[1]) && path[2] == ':') path = path.Substring(1);
            return path;
        }

        private static bool IsAssetBundleFile(string path)
        {
            try
            {
                using (XmlReader reader = XmlReader.Create(path, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit }))
                {
                    return reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "AssetBundle";
                }
            }
            catch (XmlException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
        }
    }

    /// <summary>A set of loaded assets (here: the prefab of an asset-bundle layout file).</summary>
    public class AssetBundle : Object
    {
        private List<Object> _assets;

        internal AssetBundle(IEnumerable<GameObject> assets)
        {
            _assets = new List<Object>();
            if (assets != null)
                foreach (GameObject go in assets) _assets.Add(go);
        }

        /// <summary>All assets of the bundle (empty once unloaded).</summary>
        public Object[] LoadAllAssets()
        {
            return _assets.ToArray();
        }

        /// <summary>
        /// Frees the bundle: its assets can no longer be loaded from it. Objects already made from them stay;
        /// with unloadAllLoadedObjects the loaded assets themselves are destroyed too.
        /// </summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object asset in _assets)
                    if (asset != null) Object.Destroy(asset);
            }
            _assets = new List<Object>();
        }
    }
}
