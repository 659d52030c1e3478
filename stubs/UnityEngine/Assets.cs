// Stand-in for the Unity engine (host program, not rebuilt): assets and render/audio components as
// plain property bags (no renderer, no sound device), Resources over the Resources/ folder, WWW over
// real HTTP and files, and Physics over the active objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	public static class Resources
	{
		static readonly string[] textKinds = { ".txt", ".xml" };
		// A loaded placeholder stays the same asset for its path, as Unity's loaded assets do (the host may fill
		// it in as the prefab); it lies under a hidden root, in no scene, so only its clones wake.
		static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>();
		static GameObject assets;

		// The file's kind under Resources/ (matched without its extension) gives the asset: text is a
		// TextAsset, a sound file a blank AudioClip; a missing asset (art and prefabs) is a blank
		// placeholder object.
		public static Object Load(string path)
		{
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			var kind = file == null ? "" : Path.GetExtension(file).ToLowerInvariant();
			var name = Path.GetFileName(path);
			if (textKinds.Contains(kind)) return new TextAsset { name = name, bytes = File.ReadAllBytes(file) };
			if (kind == ".wav") return new AudioClip { name = name };
			if (placeholders.TryGetValue(path, out var loaded) && loaded) return loaded;
			if (!assets) { assets = new GameObject("Assets"); Engine.objects.Remove(assets); assets.SetActive(false); }
			var placeholder = new GameObject(name);
			Engine.objects.Remove(placeholder);
			placeholder.transform.SetParentRaw(assets.transform);
			return placeholders[path] = placeholder;
		}
		// Unloads the loaded placeholders, which a new world no longer uses: the next Load gives a blank one.
		public static void UnloadUnusedAssets()
		{
			foreach (var p in placeholders.Values) Object.DestroyImmediate(p);
			placeholders.Clear();
		}
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	// Runs the request when made; the coroutine that yields it goes on at the next frame.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string url { get; private set; }
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, WWWForm form) : this(url, form.data) { }
		public WWW(string url, byte[] postData)
		{
			this.url = url;
			try {
				if (url.StartsWith("file://")) bytes = File.ReadAllBytes(url.Substring(7));
				else {
					var response = postData == null ? client.GetAsync(url).Result
						: client.PostAsync(url, new ByteArrayContent(postData) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } }).Result;
					bytes = response.Content.ReadAsByteArrayAsync().Result;
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e) { error = (e.InnerException ?? e).Message; }
			isDone = true;
		}
		public AudioClip audioClip { get { return new AudioClip { name = Path.GetFileNameWithoutExtension(url) }; } }
	}

	public class WWWForm
	{
		readonly List<string> fields = new List<string>();
		public void AddField(string fieldName, string value) { fields.Add(Uri.EscapeDataString(fieldName) + "=" + Uri.EscapeDataString(value)); }
		public byte[] data { get { return System.Text.Encoding.UTF8.GetBytes(string.Join("&", fields)); } }
	}

	public class Texture : Object { }
	public enum TextureFormat { RGB24, ARGB32 }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void ReadPixels(Rect source, int destX, int destY) { }
		public void Apply() { }
	}
	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureScale { get; set; } = new Vector2(1, 1);
		T Get<T>(string key) { return values.TryGetValue(key, out var v) ? (T)v : default(T); }
		public Color GetColor(string name) { return values.ContainsKey(name) ? Get<Color>(name) : Color.white; }
		public void SetColor(string name, Color value) { values[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetFloat(string name, float value) { values[name] = value; }
		public Texture GetTexture(string name) { return Get<Texture>(name); }
		public void SetTexture(string name, Texture value) { values[name] = value; }
		public Vector2 GetTextureOffset(string name) { return Get<Vector2>(name + "@offset"); }
		public void SetTextureOffset(string name, Vector2 value) { values[name + "@offset"] = value; }
	}

	public class Renderer : Component
	{
		Material materialValue;
		public Material material { get { return materialValue ?? (materialValue = new Material()); } set { materialValue = value; } }
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}
	public class LineRenderer : Renderer
	{
		Vector3[] positions = new Vector3[0];
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}
	public class TrailRenderer : Renderer
	{
		public float startWidth { get; set; }
		public float endWidth { get; set; }
		public float time { get; set; }
	}

	public class Mesh : Object { public Vector3[] normals { get; set; } = new Vector3[0]; }
	public class MeshFilter : Component { public Mesh mesh { get; set; } = new Mesh(); }

	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
		public RenderTexture targetTexture { get; set; }
		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(transform.position, transform.rotation * new Vector3(position.x / Screen.width - 0.5f, position.y / Screen.height - 0.5f, 1f));
		}
	}

	public class Light : Behaviour { public float intensity { get; set; } = 1f; }

	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}

	public class AnimationState { public float speed { get; set; } = 1f; }

	// Plays no frames: it keeps which clip was asked for.
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public string clip { get; private set; }
		public bool isPlaying { get { return clip != null; } }
		public AnimationState this[string name]
		{
			get { return states.TryGetValue(name, out var s) ? s : states[name] = new AnimationState(); }
		}
		public bool Play() { clip = clip ?? "default"; return true; }
		public bool Play(string animation) { clip = animation; return true; }
		public void PlayQueued(string animation) { clip = clip ?? animation; }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static Color ambientLight { get; set; }
	}

	public class AudioClip : Object { }

	// No sound device: it keeps the clip, volume and playing state.
	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class Collider : Component { }
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public static class LayerMask
	{
		// The built-in layers and the project's layer 10, "Collider" (the run's pickups and triggers).
		static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "Collider" };
		public static int NameToLayer(string layerName) { return Array.IndexOf(names, layerName); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < names.Length ? names[layer] : ""; }
	}

	// Hits are the active objects of the masked layers whose box (its BoxCollider's, else a unit cube, scaled and
	// turned with the object) holds the ray's point nearest the object; an object scaled to nothing has no
	// collider left to hit.
	public static class Physics
	{
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			var ray = new Ray(origin, direction);
			var hits = new List<RaycastHit>();
			foreach (var go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0 || go.transform.lossyScale == Vector3.zero) continue;
				var p = go.transform.position;
				float along = Vector3.Dot(p - ray.origin, ray.direction);
				if (along < 0f || along > distance) continue;
				var box = go.GetComponent<BoxCollider>();
				var local = go.transform.InverseTransformPoint(ray.GetPoint(along)) - (box ? box.center : Vector3.zero);
				var half = (box ? box.size : Vector3.one) * 0.5f;
				if (Mathf.Abs(local.x) > half.x || Mathf.Abs(local.y) > half.y || Mathf.Abs(local.z) > half.z) continue;
				hits.Add(new RaycastHit { distance = along, transform = go.transform });
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			var hits = RaycastAll(ray.origin, ray.direction, distance, layerMask);
			hit = hits.FirstOrDefault();
			return hits.Length > 0;
		}
	}
}
