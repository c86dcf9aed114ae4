// Stand-in for the Unity engine, not the engine: just the members that the game's scripts, the
// example and the tests call. It keeps the scene's objects and runs their frames (messages, box
// physics, coroutines, scene loads), records the IMGUI calls instead of drawing them, and reads
// resources, input axes and prefs from plain files. Nothing is rendered, played or fetched for
// show. Engine is the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

public class Object {

	public string name;

	public static void Destroy (Object o) {
		Engine.destroyed.Add(o);
	}

	/// <summary>
	/// Only a GameObject original works here, unlike Unity, which clones any Object; each component
	/// is a shallow MemberwiseClone, so reference fields stay shared with the prefab, where Unity
	/// copies the serialized data.
	/// </summary>
	public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
		GameObject prefab = (GameObject)original;
		GameObject go = new GameObject(prefab.name+"(Clone)");
		go.tag = prefab.tag;
		go.transform.position = position;
		go.transform.rotation = rotation;
		foreach (Component c in prefab.components){
			Component copy = (Component)c.MemberwiseClone();
			copy.gameObject = go;
			go.components.Add(copy);
		}
		foreach (Component c in go.components.ToArray()){
			Engine.Send(c,"Awake");
		}
		return go;
	}

	/// <summary>
	/// Only a GameObject is accepted here; Unity also takes a component and keeps that component's
	/// GameObject.
	/// </summary>
	public static void DontDestroyOnLoad (Object o) {
		((GameObject)o).kept = true;
	}
}

public class GameObject : Object {

	public string tag = "Untagged";
	public Transform transform = new Transform();
	public bool activeSelf = true;
	public List<Component> components = new List<Component>();
	internal bool kept;

	/// <summary>
	/// The transform is not in components, so GetComponent&lt;Transform&gt;() gives null here,
	/// unlike Unity.
	/// </summary>
	public GameObject (string name) {
		this.name = name;
		transform.gameObject = this;
		Engine.objects.Add(this);
	}

	public void SetActive (bool value) {
		activeSelf = value;
	}

	public T AddComponent<T> () where T : Component, new() {
		T c = new T();
		c.gameObject = this;
		components.Add(c);
		Engine.Send(c,"Awake");
		return c;
	}

	public T GetComponent<T> () where T : Component {
		return components.OfType<T>().FirstOrDefault();
	}

	public static GameObject Find (string name) {
		return Engine.objects.FirstOrDefault(o => o.activeSelf && o.name == name);
	}

	/// <summary>
	/// A tag that is not defined just finds nothing here, unlike Unity, which throws.
	/// </summary>
	public static GameObject FindGameObjectWithTag (string tag) {
		return FindGameObjectsWithTag(tag).FirstOrDefault();
	}

	public static GameObject[] FindGameObjectsWithTag (string tag) {
		return Engine.objects.Where(o => o.activeSelf && o.tag == tag).ToArray();
	}
}

public class Component : Object {

	public GameObject gameObject;
	internal bool started;
	internal bool gone;

	public Transform transform {
		get { return gameObject.transform; }
	}
}

public class Transform : Component {

	public Vector3 position;
	public Quaternion rotation = Quaternion.identity;

	public Vector3 forward {
		get { return rotation*Vector3.forward; }
	}

	public Vector3 right {
		get { return rotation*Vector3.right; }
	}

	public void Rotate (float x, float y, float z) {
		rotation = rotation*Quaternion.Euler(x,y,z);
	}
}

public class Behaviour : Component {

	public bool enabled = true;
}

public class MonoBehaviour : Behaviour {

	public void StartCoroutine (string methodName) {
		Engine.StartCoroutine(this,(IEnumerator)Engine.Send(this,methodName));
	}
}

public class Collider : Component {

	public bool isTrigger;
}

public class BoxCollider : Collider {

	public Vector3 size;
}

public enum RigidbodyConstraints { None }

public class Rigidbody : Component {

	public Vector3 velocity;
	public bool useGravity = true;
	public RigidbodyConstraints constraints;
}

public class Collision {

	public GameObject gameObject;
}

public struct Vector2 {

	public float x;
	public float y;
}

public struct Vector3 {

	public float x;
	public float y;
	public float z;

	public Vector3 (float x, float y, float z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static Vector3 zero { get { return new Vector3(0,0,0); } }
	public static Vector3 up { get { return new Vector3(0,1,0); } }
	public static Vector3 right { get { return new Vector3(1,0,0); } }
	public static Vector3 forward { get { return new Vector3(0,0,1); } }

	public float magnitude {
		get { return (float)Math.Sqrt(x*x+y*y+z*z); }
	}

	public Vector3 normalized {
		get { return magnitude == 0 ? zero : this*(1/magnitude); }
	}

	public static float Distance (Vector3 a, Vector3 b) {
		return (a-b).magnitude;
	}

	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x+b.x,a.y+b.y,a.z+b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x-b.x,a.y-b.y,a.z-b.z); }
	public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x*f,a.y*f,a.z*f); }

	public override string ToString () {
		return "("+x.ToString("0.##")+", "+y.ToString("0.##")+", "+z.ToString("0.##")+")";
	}
}

public struct Quaternion {

	public float x;
	public float y;
	public float z;
	public float w;

	public Quaternion (float x, float y, float z, float w) {
		this.x = x;
		this.y = y;
		this.z = z;
		this.w = w;
	}

	public static Quaternion identity { get { return new Quaternion(0,0,0,1); } }

	// Degrees, turned about z, then x, then y.
	public static Quaternion Euler (float x, float y, float z) {
		return AngleAxis(y,Vector3.up)*AngleAxis(x,Vector3.right)*AngleAxis(z,Vector3.forward);
	}

	static Quaternion AngleAxis (float angle, Vector3 axis) {
		double half = angle*Math.PI/360;
		float s = (float)Math.Sin(half);
		return new Quaternion(axis.x*s,axis.y*s,axis.z*s,(float)Math.Cos(half));
	}

	// Looks along forward with the world's up kept up.
	public static Quaternion LookRotation (Vector3 forward) {
		forward = forward.normalized;
		return Euler((float)(-Math.Asin(forward.y)*180/Math.PI),(float)(Math.Atan2(forward.x,forward.z)*180/Math.PI),0);
	}

	public static Quaternion Slerp (Quaternion a, Quaternion b, float t) {
		t = Math.Clamp(t,0,1);
		float d = a.x*b.x+a.y*b.y+a.z*b.z+a.w*b.w;
		float sign = d < 0 ? -1 : 1;
		double angle = Math.Acos(Math.Min(d*sign,1));
		float wa = 1-t;
		float wb = t*sign;
		if (angle > 0.001){
			wa = (float)(Math.Sin((1-t)*angle)/Math.Sin(angle));
			wb = (float)(Math.Sin(t*angle)/Math.Sin(angle))*sign;
		}
		Quaternion q = new Quaternion(a.x*wa+b.x*wb,a.y*wa+b.y*wb,a.z*wa+b.z*wb,a.w*wa+b.w*wb);
		float m = (float)Math.Sqrt(q.x*q.x+q.y*q.y+q.z*q.z+q.w*q.w);
		return new Quaternion(q.x/m,q.y/m,q.z/m,q.w/m);
	}

	public static Quaternion operator * (Quaternion a, Quaternion b) {
		return new Quaternion(
			a.w*b.x+a.x*b.w+a.y*b.z-a.z*b.y,
			a.w*b.y-a.x*b.z+a.y*b.w+a.z*b.x,
			a.w*b.z+a.x*b.y-a.y*b.x+a.z*b.w,
			a.w*b.w-a.x*b.x-a.y*b.y-a.z*b.z);
	}

	public static Vector3 operator * (Quaternion q, Vector3 v) {
		Vector3 u = new Vector3(q.x,q.y,q.z);
		Vector3 t = Cross(u,v)*2;
		return v+t*q.w+Cross(u,t);
	}

	static Vector3 Cross (Vector3 a, Vector3 b) {
		return new Vector3(a.y*b.z-a.z*b.y,a.z*b.x-a.x*b.z,a.x*b.y-a.y*b.x);
	}
}

public struct Rect {

	public float x;
	public float y;
	public float width;
	public float height;

	public Rect (float x, float y, float width, float height) {
		this.x = x;
		this.y = y;
		this.width = width;
		this.height = height;
	}

	public override string ToString () {
		return "("+x.ToString("0.#")+", "+y.ToString("0.#")+", "+width.ToString("0.#")+", "+height.ToString("0.#")+")";
	}
}

public struct Color {

	public float r;
	public float g;
	public float b;

	public Color (float r, float g, float b) {
		this.r = r;
		this.g = g;
		this.b = b;
	}

	public static Color black { get { return new Color(0,0,0); } }
	public static Color white { get { return new Color(1,1,1); } }
	public static Color yellow { get { return new Color(1,0.92f,0.016f); } }
}

public enum TextAnchor { UpperCenter, MiddleCenter }

public class GUIStyleState {

	public Color textColor;
}

public class GUIStyle {

	public int fontSize;
	public TextAnchor alignment;
	public GUIStyleState normal = new GUIStyleState();
}

public class GUISkin : Object {

	public GUIStyle label = new GUIStyle();
	public GUIStyle button = new GUIStyle();
}

public class Texture2D : Object {
}

// What one GUI call drew: its kind (Label, Button or Texture), where, its text or texture's name.
public class Drawn {

	public string kind;
	public Rect rect;
	public string text;
	public bool enabled;
}

public static class GUI {

	public static GUISkin skin = new GUISkin();
	public static bool enabled = true;

	public static void Label (Rect r, string text) {
		Engine.Draw("Label",r,text);
	}

	public static bool Button (Rect r, string text) {
		Engine.Draw("Button",r,text);
		Vector2? c = Engine.click;
		if (enabled && c != null && c.Value.x >= r.x && c.Value.x < r.x+r.width && c.Value.y >= r.y && c.Value.y < r.y+r.height){
			Engine.click = null;
			return true;
		}
		return false;
	}

	public static void DrawTexture (Rect r, Texture2D image) {
		if (image == null){
			throw new ArgumentNullException("image");
		}
		Engine.Draw("Texture",r,image.name);
	}
}

public static class Resources {

	static Dictionary<string,Object> loaded = new Dictionary<string,Object>();

	/// <summary>
	/// The type argument is ignored here; Unity returns null when the asset is of another type.
	/// </summary>
	public static Object Load (string path, Type systemTypeInstance) {
		if (!loaded.ContainsKey(path)){
			string file = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory,"Resources"),path+".*").FirstOrDefault();
			Object o = null;
			if (file == null){
			}else if (file.EndsWith(".png")){
				o = new Texture2D();
			}else if (file.EndsWith(".guiskin")){
				o = new GUISkin();
			}else if (file.EndsWith(".prefab")){
				// A prefab is kept outside the scene; its components wake once it is instantiated.
				GameObject go = new GameObject(path);
				Engine.objects.Remove(go);
				foreach (string line in File.ReadAllLines(file).Where(l => l.Trim() != "")){
					Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(line.Trim())).First(t => t != null);
					Component c = (Component)Activator.CreateInstance(type);
					c.gameObject = go;
					go.components.Add(c);
				}
				o = go;
			}
			if (o != null){
				o.name = path;
			}
			loaded[path] = o;
		}
		return loaded[path];
	}
}

public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

public static class Application {

	public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
	public static int loadedLevel;

	public static int levelCount {
		get { return Engine.scenes.Count; }
	}

	public static void LoadLevel (int index) {
		Engine.pendingLevel = index;
	}

	/// <summary>
	/// An unknown scene name gives -1, which queues no load; Unity logs an error instead.
	/// </summary>
	public static void LoadLevel (string name) {
		Engine.pendingLevel = Engine.scenes.IndexOf(name);
	}

	public static void OpenURL (string url) {
		Console.WriteLine("open "+url);
		Engine.urls.Add(url);
	}

	public static void Quit () {
		Console.WriteLine("quit");
		Engine.quit = true;
	}
}

public static class PlayerPrefs {

	const string file = "PlayerPrefs.txt";

	static Dictionary<string,int> Read () {
		if (!File.Exists(file)){
			return new Dictionary<string,int>();
		}
		return File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0],p => int.Parse(p[1]));
	}

	public static int GetInt (string key) {
		return Read().GetValueOrDefault(key);
	}

	public static void SetInt (string key, int value) {
		Dictionary<string,int> prefs = Read();
		prefs[key] = value;
		File.WriteAllLines(file,prefs.Select(p => p.Key+"="+p.Value));
	}

	public static void DeleteAll () {
		File.Delete(file);
	}
}

public struct Touch {

	public Vector2 position;
}

public static class Input {

	public static Touch[] touches = new Touch[0];

	// InputManager.txt names each axis and its keys, + for the positive side and - for the negative.
	static string[][] axes = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory,"InputManager.txt")).Select(l => l.Split(' ')).ToArray();

	/// <summary>
	/// The value jumps straight to -1, 0 or 1 with no smoothing, where Unity eases keyboard axes in
	/// and out; holding both keys of one axis sums to 0.
	/// </summary>
	public static float GetAxis (string axisName) {
		string[] axis = axes.First(a => a[0] == axisName);
		return Math.Sign(axis.Skip(1).Where(k => Engine.held.Contains(k.Substring(1))).Sum(k => k[0] == '+' ? 1 : -1));
	}
}

public class WWW {

	public string error;
	public string text;
	public Texture2D texture = new Texture2D();

	public WWW (string url) {
		try {
			// This fetches synchronously inside the constructor and reads any path not starting
			// with "http" as a local file; Unity's WWW downloads in the background.
			text = url.StartsWith("http") ? new System.Net.Http.HttpClient().GetStringAsync(url).Result : File.ReadAllText(url);
		} catch (Exception e){
			error = e.Message;
		}
	}
}

public static class Debug {

	public static void Log (object message) {
		Console.WriteLine(message);
	}
}

public static class Screen {

	public static int width = 1280;
	public static int height = 720;
}

public static class Time {

	public static float timeScale = 1;

	/// <summary>
	/// This is a fixed 0.02 seconds scaled by timeScale, not the measured frame time as in Unity; a
	/// time scale of 0 gives 0, and Frame then skips physics.
	/// </summary>
	public static float deltaTime {
		get { return 0.02f*timeScale; }
	}
}

public static class Random {

	static System.Random random = new System.Random();

	public static int Range (int min, int max) {
		return random.Next(min,max);
	}

	public static float Range (float min, float max) {
		return min+(float)random.NextDouble()*(max-min);
	}
}

// The host's side: the scenes it builds by name, the frame loop, held keys and clicks in, and what
// was drawn, opened or quit out.
public static class Engine {

	public static List<string> scenes = new List<string>();
	public static Action<string> build;
	public static List<GameObject> objects = new List<GameObject>();
	public static HashSet<string> held = new HashSet<string>();
	public static List<Drawn> drawn = new List<Drawn>();
	public static List<string> urls = new List<string>();
	public static bool quit;

	internal static Vector2? click;
	internal static int pendingLevel = -1;
	internal static List<Object> destroyed = new List<Object>();
	static List<KeyValuePair<MonoBehaviour,IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour,IEnumerator>>();
	static HashSet<(Collider,Collider)> touching = new HashSet<(Collider,Collider)>();

	public static void Reset () {
		objects.Clear();
		held.Clear();
		drawn.Clear();
		urls.Clear();
		destroyed.Clear();
		coroutines.Clear();
		touching.Clear();
		quit = false;
		click = null;
		pendingLevel = -1;
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
	}

	public static void Click (float x, float y) {
		click = new Vector2 { x = x, y = y };
	}

	public static void Frame () {
		foreach (MonoBehaviour b in Behaviours()){
			Begin(b);
		}
		if (Time.timeScale > 0){
			Physics();
		}
		foreach (MonoBehaviour b in Behaviours()){
			Send(b,"Update");
		}
		foreach (KeyValuePair<MonoBehaviour,IEnumerator> c in coroutines.ToArray()){
			// A coroutine moves one step each frame whatever it yielded, so a wait it yields is
			// not waited out as it would be in Unity.
			if (c.Key.gone || !c.Value.MoveNext()){
				coroutines.Remove(c);
			}
		}
		drawn.Clear();
		// OnGUI runs once a frame here; Unity calls it once per GUI event, often several times a
		// frame.
		foreach (MonoBehaviour b in Behaviours()){
			Begin(b);
			Send(b,"OnGUI");
		}
		click = null;
		foreach (Object o in destroyed.ToArray()){
			Remove(o);
		}
		destroyed.Clear();
		if (pendingLevel >= 0){
			Load(pendingLevel);
		}
	}

	// Every object not kept by DontDestroyOnLoad goes, the host builds the scene, and each behaviour
	// hears of it.
	public static void Load (int level) {
		pendingLevel = -1;
		foreach (GameObject go in objects.Where(o => !o.kept).ToArray()){
			Remove(go);
		}
		Application.loadedLevel = level;
		build(scenes[level]);
		foreach (MonoBehaviour b in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray()){
			Send(b,"OnLevelWasLoaded",level);
		}
	}

	// Calls a message by name, looked up from the runtime type down its bases, public or not.
	internal static object Send (Component c, string message, params object[] args) {
		for (Type t = c.GetType(); t != null; t = t.BaseType){
			MethodInfo m = t.GetMethod(message,BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.DeclaredOnly);
			if (m != null){
				return m.Invoke(c,BindingFlags.DoNotWrapExceptions,null,args,null);
			}
		}
		return null;
	}

	internal static void StartCoroutine (MonoBehaviour b, IEnumerator routine) {
		if (routine.MoveNext()){
			coroutines.Add(new KeyValuePair<MonoBehaviour,IEnumerator>(b,routine));
		}
	}

	internal static void Draw (string kind, Rect r, string text) {
		drawn.Add(new Drawn { kind = kind, rect = r, text = text, enabled = GUI.enabled });
	}

	static List<T> Active<T> () {
		return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();
	}

	static List<MonoBehaviour> Behaviours () {
		return Active<MonoBehaviour>().Where(b => b.enabled && !b.gone).ToList();
	}

	static void Begin (MonoBehaviour b) {
		if (!b.started){
			b.started = true;
			IEnumerator routine = Send(b,"Start") as IEnumerator;
			if (routine != null){
				StartCoroutine(b,routine);
			}
		}
	}

	static void Physics () {
		List<BoxCollider> boxes = Active<BoxCollider>();
		foreach (Rigidbody body in Active<Rigidbody>()){
			if (body.useGravity){
				body.velocity.y -= 9.81f*Time.deltaTime;
			}
			// Bodies pass through solid boxes here: contact only sends Enter messages, with no
			// push-back and no stay or exit messages, all of which Unity provides.
			body.transform.position += body.velocity*Time.deltaTime;
			BoxCollider a = body.gameObject.GetComponent<BoxCollider>();
			foreach (BoxCollider b in boxes.Where(b => b != a)){
				if (!Overlap(a,b)){
					touching.Remove((a,b));
				}else if (touching.Add((a,b))){
					Contact(a,b);
					Contact(b,a);
				}
			}
		}
	}

	static bool Overlap (BoxCollider a, BoxCollider b) {
		Vector3 d = a.transform.position-b.transform.position;
		// Boxes stay axis-aligned and ignore rotation, unlike Unity's box colliders: the 1-wide
		// drone and the 1-wide wall at x 10 overlap once the drone's x passes 9.
		return Math.Abs(d.x)*2 < a.size.x+b.size.x && Math.Abs(d.y)*2 < a.size.y+b.size.y && Math.Abs(d.z)*2 < a.size.z+b.size.z;
	}

	static void Contact (Collider self, Collider other) {
		foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToArray()){
			if (self.isTrigger || other.isTrigger){
				Send(b,"OnTriggerEnter",other);
			}else{
				Send(b,"OnCollisionEnter",new Collision { gameObject = other.gameObject });
			}
		}
	}

	static void Remove (Object o) {
		GameObject go = o as GameObject;
		if (go != null){
			objects.Remove(go);
			go.components.ForEach(c => c.gone = true);
		}else{
			Component c = (Component)o;
			c.gameObject.components.Remove(c);
			c.gone = true;
		}
	}
}
}
