// Stand-in for the Unity engine, which is not rebuilt here: Unity's names for the members that the
// project's scripts and the host call, doing the work those rest on. The class Simulacao is the
// stand-in's own: what Unity does inside the engine and the host drives (a frame, the phone's devices).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) => Vector3.Distance(a, b);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float this[int i] => i == 0 ? x : i == 1 ? y : z;
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(sqrMagnitude);
		/// <summary>
		/// A zero vector normalises to NaN components here, since it divides by a magnitude of 0;
		/// Unity returns the zero vector.
		/// </summary>
		public Vector3 normalized => this / magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
		public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
		public override bool Equals(object o) => o is Vector3 v && this == v;
		public override int GetHashCode() => 0;
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
			return v + t * q.w + Vector3.Cross(u, t);
		}
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			double r = angle * Math.PI / 360;
			Vector3 a = axis.normalized * (float)Math.Sin(r);
			return new Quaternion(a.x, a.y, a.z, (float)Math.Cos(r));
		}
		// Unity's order: z, then x, then y
		public static Quaternion Euler(Vector3 e) => AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			return Euler(new Vector3((float)(-Math.Asin(f.y) * 180 / Math.PI), (float)(Math.Atan2(f.x, f.z) * 180 / Math.PI), 0));
		}
		public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2}, {w:F2})");
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0);
		public static Color green => new Color(0, 1, 0);
		public static Color blue => new Color(0, 0, 1);
		public static Color yellow => new Color(1, 0.92156863f, 0.015686275f);
		public static Color black => new Color(0, 0, 0);
		public static Color white => new Color(1, 1, 1);
		public static void RGBToHSV(Color c, out float H, out float S, out float V)
		{
			V = Math.Max(c.r, Math.Max(c.g, c.b));
			float d = V - Math.Min(c.r, Math.Min(c.g, c.b));
			S = V > 0 ? d / V : 0;
			H = d == 0 ? 0 : V == c.r ? (c.g - c.b) / d : V == c.g ? 2 + (c.b - c.r) / d : 4 + (c.r - c.g) / d;
			H = (H / 6 + 1) % 1;
		}
		public static Color HSVToRGB(float H, float S, float V)
		{
			Func<float, float> canal = n => { float k = (n + H * 6) % 6; return V - V * S * Math.Max(0, Math.Min(k, Math.Min(4 - k, 1))); };
			return new Color(canal(5), canal(3), canal(1));
		}
		public override string ToString() => FormattableString.Invariant($"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})");
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public class Object
	{
		string nome;
		public virtual string name { get => nome; set => nome = value; }
		public static T Instantiate<T>(T original) where T : Object => (T)(Object)GameObject.Copiar((GameObject)(Object)original);
		public static T[] FindObjectsOfType<T>() where T : Object => Simulacao.Componentes().OfType<T>().ToArray();
	}

	public class GameObject : Object
	{
		internal static List<GameObject> todos = new List<GameObject>();
		internal List<Component> componentes = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		public GameObject(string name)
		{
			this.name = name;
			componentes.Add(transform = new Transform { gameObject = this });
			todos.Add(this);
		}
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => componentes.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (!componentes.Any(r.m_Type0.IsInstanceOfType))
					AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			componentes.Add(c);
			return c;
		}
		public static GameObject Find(string name) => todos.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		// Instantiate: a copy at the original's place, at the root, with copies of its components
		internal static GameObject Copiar(GameObject o)
		{
			// Only the object itself is copied, not its children; Unity's Instantiate copies the
			// whole hierarchy.
			var g = new GameObject(o.name + "(Clone)") { tag = o.tag, layer = o.layer, activeSelf = o.activeSelf };
			g.transform.localPosition = o.transform.position;
			g.transform.localRotation = o.transform.rotation;
			g.transform.localScale = o.transform.localScale;
			foreach (var c in o.componentes.Skip(1))
				g.componentes.Add(c.Clonar(g));
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		internal Component Clonar(GameObject dono)
		{
			// MemberwiseClone is shallow: reference fields such as lists and UnityEvents stay
			// shared between original and copy, whereas Unity gives the copy its own serialized
			// values.
			var c = (Component)MemberwiseClone();
			c.gameObject = dono;
			if (c is MonoBehaviour m)
				m.iniciado = false;
			return c;
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localScale = Vector3.one;
		public Quaternion localRotation = Quaternion.identity;
		public Transform parent { get; private set; }
		public Vector3 position
		{
			// Parent scale is ignored when composing positions, unlike Unity, where a child's
			// world position includes the parent's scale; the two agree only when parents have
			// scale 1.
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}
		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}
		public Vector3 forward => rotation * Vector3.forward;
		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			parent = p;
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
			}
		}
		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class Coroutine
	{
		internal IEnumerator rotina;
		internal double acorda;
		internal int quadro;
	}

	/// <summary>
	/// Only Start, FixedUpdate, OnTriggerEnter, Update and OnGUI are sent as messages in this stub;
	/// Unity also calls Awake when a component is added and OnEnable or OnDisable on activation.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool iniciado;
		public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Simulacao.Chamar(this, methodName));
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { rotina = routine };
			Simulacao.Avancar(c);
			return c;
		}
	}

	public class WaitForSeconds
	{
		internal float segundos;
		public WaitForSeconds(float seconds) => segundos = seconds;
	}

	public class Camera : Behaviour
	{
		public int cullingMask = -1;
		public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
	}

	public class Material : Object
	{
		public Color color = Color.white;
		internal Material() { }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material atual;
		bool instancia;
		// as in Unity, reading material makes the renderer its own copy, named "<name> (Instance)"
		public Material material
		{
			get
			{
				if (!instancia && atual != null)
					atual = new Material(atual) { name = atual.name + " (Instance)" };
				instancia = true;
				return atual;
			}
			set { atual = value; instancia = false; }
		}
		public Material sharedMaterial => atual;
	}

	public class Sprite : Object { }

	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal Vector3[] Cantos() => Enumerable.Range(0, 8).Select(i => transform.position + transform.rotation *
			Vector3.Scale(center + Vector3.Scale(size, new Vector3((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f)), transform.localScale)).ToArray();
	}

	public struct RaycastHit
	{
		public Collider collider;
		public float distance;
	}

	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (var c in Simulacao.Componentes().OfType<BoxCollider>().Where(c => c.enabled && (layerMask & 1 << c.gameObject.layer) != 0))
			{
				Quaternion inversa = Quaternion.Inverse(c.transform.rotation);
				Vector3 o = inversa * (origin - c.transform.position), d = inversa * direction.normalized;
				Vector3 min = Vector3.Scale(c.center - c.size / 2, c.transform.localScale), max = Vector3.Scale(c.center + c.size / 2, c.transform.localScale);
				// perto starts at 0, so an origin inside a box hits it at distance 0; Unity's
				// raycast does not detect a collider its origin is inside.
				float perto = 0, longe = maxDistance;
				for (int i = 0; i < 3; i++)
				{
					float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
					perto = Math.Max(perto, Math.Min(t1, t2));
					longe = Math.Min(longe, Math.Max(t1, t2));
				}
				if (perto <= longe && perto < hitInfo.distance)
					hitInfo = new RaycastHit { collider = c, distance = perto };
			}
			return hitInfo.collider != null;
		}

		// two boxes overlap unless one of their 15 axes separates them
		internal static bool Sobrepoem(BoxCollider a, BoxCollider b)
		{
			Vector3[] ca = a.Cantos(), cb = b.Cantos();
			Vector3[] ea = { ca[1] - ca[0], ca[2] - ca[0], ca[4] - ca[0] }, eb = { cb[1] - cb[0], cb[2] - cb[0], cb[4] - cb[0] };
			return ea.Concat(eb).Concat(ea.SelectMany(x => eb.Select(y => Vector3.Cross(x, y)))).All(e =>
				ca.Max(p => Vector3.Dot(p, e)) >= cb.Min(p => Vector3.Dot(p, e)) && cb.Max(p => Vector3.Dot(p, e)) >= ca.Min(p => Vector3.Dot(p, e)));
		}
	}

	public enum ParticleSystemGradientMode { Color, Gradient, TwoColors }

	public struct GradientColorKey
	{
		public Color color;
		public float time;
		public GradientColorKey(Color col, float time) { color = col; this.time = time; }
	}

	public struct GradientAlphaKey
	{
		public float alpha, time;
		public GradientAlphaKey(float alpha, float time) { this.alpha = alpha; this.time = time; }
	}

	public class Gradient
	{
		public GradientColorKey[] colorKeys = { new GradientColorKey(Color.white, 0), new GradientColorKey(Color.white, 1) };
		public GradientAlphaKey[] alphaKeys = { new GradientAlphaKey(1, 0), new GradientAlphaKey(1, 1) };
		public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys)
		{
			this.colorKeys = colorKeys;
			this.alphaKeys = alphaKeys;
		}
	}

	public class ParticleSystem : Component
	{
		MinMaxGradient corInicial = Color.white, corNaVida = new Gradient();
		MinMaxCurve gravidade;
		float raio = 1;
		public MainModule main => new MainModule { s = this };
		public ShapeModule shape => new ShapeModule { s = this };
		public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule { s = this };

		public struct MainModule
		{
			internal ParticleSystem s;
			public MinMaxGradient startColor { get => s.corInicial; set => s.corInicial = value; }
			public MinMaxCurve gravityModifier { get => s.gravidade; set => s.gravidade = value; }
		}
		public struct ShapeModule
		{
			internal ParticleSystem s;
			public float radius { get => s.raio; set => s.raio = value; }
		}
		public struct ColorOverLifetimeModule
		{
			internal ParticleSystem s;
			public MinMaxGradient color { get => s.corNaVida; set => s.corNaVida = value; }
		}
		public struct MinMaxCurve
		{
			public float constant;
			public MinMaxCurve(float constant) => this.constant = constant;
			public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
		}
		public struct MinMaxGradient
		{
			public ParticleSystemGradientMode mode;
			public Color colorMin, colorMax;
			public Gradient gradient;
			public Color color { get => colorMax; set => colorMax = value; }
			public MinMaxGradient(Color color) : this() { mode = ParticleSystemGradientMode.Color; colorMax = color; }
			public MinMaxGradient(Color min, Color max) : this() { mode = ParticleSystemGradientMode.TwoColors; colorMin = min; colorMax = max; }
			public MinMaxGradient(Gradient gradient) : this() { mode = ParticleSystemGradientMode.Gradient; this.gradient = gradient; }
			public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
			public static implicit operator MinMaxGradient(Gradient gradient) => new MinMaxGradient(gradient);
		}
	}

	public static class Resources
	{
		static Dictionary<string, Material> carregados = new Dictionary<string, Material>();

		// reads src/Assets/Resources/<path>.mat, Unity's material asset text: its m_Name and _Color
		public static Object Load(string path)
		{
			string arquivo = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources", path + ".mat");
			if (!carregados.ContainsKey(path) && File.Exists(arquivo))
			{
				string texto = File.ReadAllText(arquivo);
				var c = Regex.Match(texto, @"_Color: \{r: ([^,]+), g: ([^,]+), b: ([^,]+), a: ([^}]+)\}").Groups;
				Func<int, float> canal = i => float.Parse(c[i].Value, CultureInfo.InvariantCulture);
				carregados[path] = new Material { name = Regex.Match(texto, @"m_Name: (.*)").Groups[1].Value.Trim(), color = new Color(canal(1), canal(2), canal(3), canal(4)) };
			}
			return carregados.GetValueOrDefault(path);
		}

		// inactive objects too, in an array of the asked element type
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			Object[] achados = GameObject.todos.Concat<Object>(GameObject.todos.SelectMany(g => g.componentes)).Where(type.IsInstanceOfType).ToArray();
			var resultado = Array.CreateInstance(type, achados.Length);
			Array.Copy(achados, resultado, achados.Length);
			return (Object[])resultado;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, K = 107 }

	public static class Input
	{
		public static int touchCount => Simulacao.toques.Count;
		public static Touch GetTouch(int index) => Simulacao.toques[index];
		public static Vector3 acceleration => Simulacao.aceleracao;
		public static bool GetKeyDown(KeyCode key) => Simulacao.teclas.Contains(key);
	}

	public static class Time
	{
		public static float time => (float)Simulacao.tempo;
		/// <summary>
		/// Simulated time, not wall-clock time as in Unity.
		/// </summary>
		public static float realtimeSinceStartup => (float)Simulacao.tempo;
		public static int frameCount { get; internal set; }
	}

	public static class Application
	{
		public static bool isMobilePlatform => Simulacao.celular;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed width, while Unity reports the device's screen width.
		/// </summary>
		public static int width = 800;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine(message);
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawLine(Vector3 start, Vector3 end) { }
	}

	// drawn only in Unity's editor: nothing here
	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public static class GUI
	{
		public static void Label(Rect position, string text) => Simulacao.rotulos.Add(text);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
	}

	public class ExecuteInEditMode : Attribute { }

	// The stand-in's own: Unity's frame loop and the phone's devices, as the host drives them.
	public static class Simulacao
	{
		public static List<Touch> toques = new List<Touch>();
		public static Vector3 aceleracao;
		public static HashSet<KeyCode> teclas = new HashSet<KeyCode>();
		public static bool celular;
		public static List<string> rotulos = new List<string>();
		internal static double tempo;
		static List<Coroutine> rotinas = new List<Coroutine>();
		static HashSet<(Collider, Collider)> contatos = new HashSet<(Collider, Collider)>();

		// a new, empty scene
		public static void Reiniciar()
		{
			GameObject.todos.Clear();
			rotinas.Clear();
			contatos.Clear();
			toques.Clear();
			teclas.Clear();
			tempo = Time.frameCount = 0;
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}

		// one frame of Unity's loop, lasting that many seconds
		public static void Quadro(float segundos)
		{
			tempo += segundos;
			Time.frameCount++;
			foreach (var b in Ativos().Where(b => !b.iniciado))
			{
				b.iniciado = true;
				Chamar(b, "Start");
			}
			Mandar("FixedUpdate");
			var caixas = Componentes().OfType<BoxCollider>().Where(c => c.enabled).ToList();
			var agora = new HashSet<(Collider, Collider)>();
			// Trigger contacts need no Rigidbody here; Unity sends OnTriggerEnter only when at
			// least one of the two objects has a Rigidbody.
			foreach (var a in caixas)
				foreach (var b in caixas.Where(b => b != a && (a.isTrigger || b.isTrigger) && Physics.Sobrepoem(a, b)))
					if (agora.Add((a, b)) && !contatos.Contains((a, b)))
						foreach (var m in a.gameObject.componentes.OfType<MonoBehaviour>())
							Chamar(m, "OnTriggerEnter", b);
			contatos = agora;
			Mandar("Update");
			foreach (var c in rotinas.ToList())
				if (c.quadro < Time.frameCount && tempo >= c.acorda)
					Avancar(c);
			rotulos.Clear();
			Mandar("OnGUI");
			teclas.Clear();
		}

		internal static IEnumerable<Component> Componentes() => GameObject.todos.Where(g => g.activeInHierarchy).SelectMany(g => g.componentes).ToList();
		static List<MonoBehaviour> Ativos() => Componentes().OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		static void Mandar(string mensagem)
		{
			foreach (var b in Ativos().Where(b => b.iniciado))
				Chamar(b, mensagem);
		}

		internal static void Avancar(Coroutine c)
		{
			c.quadro = Time.frameCount;
			rotinas.Remove(c);
			if (!c.rotina.MoveNext())
				return;
			c.acorda = tempo + ((c.rotina.Current as WaitForSeconds)?.segundos ?? 0);
			rotinas.Add(c);
		}

		// as Unity does, an exception in a script's message is logged and the frame goes on
		internal static object Chamar(object alvo, string metodo, params object[] args)
		{
			try
			{
				return alvo.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(alvo, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		UnityAction ouvintes;
		public void AddListener(UnityAction call) => ouvintes += call;
		public void Invoke() => ouvintes?.Invoke();
	}

	public class UnityEvent<T0>
	{
		UnityAction<T0> ouvintes;
		public void AddListener(UnityAction<T0> call) => ouvintes += call;
		public void Invoke(T0 arg0) => ouvintes?.Invoke(arg0);
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.Events;

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new UnityEvent();
		public bool IsActive() => isActiveAndEnabled;
	}

	public class Slider : MonoBehaviour
	{
		float valor;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();
		public float value
		{
			get => valor;
			// The value is not clamped here; Unity's Slider keeps it between minValue and
			// maxValue, 0 and 1 by default, so setting 5 would read 1 there.
			set
			{
				if (valor != value)
				{
					valor = value;
					onValueChanged.Invoke(value);
				}
			}
		}
	}
}
