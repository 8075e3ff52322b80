// Stand-in for the Unity engine (UnityEngine, Unity 4 API): the object model, the transform
// hierarchy and the math types, with only the members that the game calls. Engine.cs holds the
// frame loop, the scenes and the host's part.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string _name;
		internal bool destroyed;

		public virtual string name { get { return _name; } set { _name = value; } }

		/// <summary>
		/// As in Unity, the object goes at the end of the frame.
		/// </summary>
		public static void Destroy( Object obj )
		{
			if( obj )
				Engine.doomed.Add( obj );
		}

		/// <summary>
		/// Only prefabs from Resources can be copied: the copy is built again by the host's builder.
		/// </summary>
		public static Object Instantiate( Object original )
		{
			GameObject prefab = original as GameObject;
			if( prefab == null || prefab.source == null )
				throw new NotSupportedException( "only prefabs from Resources can be instantiated" );
			// The copy comes from running the builder again, so changes made to the loaded prefab
			// since then do not carry over, unlike Unity, which copies the object as it stands.
			GameObject copy = (GameObject)Engine.Build( prefab.source );
			copy.name = prefab.name + "(Clone)";
			return copy;
		}

		public static void DontDestroyOnLoad( Object target )
		{
			GameObject go = target as GameObject ?? ( (Component)target ).gameObject;
			go.transform.root.gameObject.keep = true;
		}

		internal virtual void destroy()
		{
			destroyed = true;
		}

		private static bool alive( Object o )
		{
			return !ReferenceEquals( o, null ) && !o.destroyed;
		}

		public static implicit operator bool( Object exists )
		{
			return alive( exists );
		}

		public static bool operator ==( Object x, Object y )
		{
			if( !alive( x ) || !alive( y ) )
				return !alive( x ) && !alive( y );
			return ReferenceEquals( x, y );
		}

		public static bool operator !=( Object x, Object y )
		{
			return !( x == y );
		}

		public override string ToString()
		{
			return name + " (" + GetType().Name + ")";
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Func<Object> source;
		internal bool asset;
		internal bool keep;
		private bool activeSelf = true;

		public int layer { get; set; }
		public string tag { get; set; }
		public Transform transform { get; private set; }

		public GameObject( string name = "New Game Object" )
		{
			this.name = name;
			asset = Engine.buildingAsset > 0;
			if( !asset )
				Engine.objects.Add( this );
			transform = AddComponent<Transform>();
		}

		public bool activeInHierarchy
		{
			get { return activeSelf && !destroyed && ( transform.parent == null || transform.parent.gameObject.activeInHierarchy ); }
		}

		public void SetActive( bool value )
		{
			activeSelf = value;
			if( value )
				Engine.AwakePending();
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent( typeof( T ) );
		}

		public Component AddComponent( Type type )
		{
			foreach( RequireComponent req in type.GetCustomAttributes( typeof( RequireComponent ), true ) )
				if( GetComponent( req.type ) == null )
					AddComponent( req.type );
			Component c = (Component)Activator.CreateInstance( type );
			c.go = this;
			components.Add( c );
			if( c is MonoBehaviour && !asset )
			{
				Engine.behaviours.Add( (MonoBehaviour)c );
				Engine.pendingAwake.Add( (MonoBehaviour)c );
				Engine.AwakePending();
			}
			return c;
		}

		public Component GetComponent( Type type )
		{
			return components.FirstOrDefault( c => c && type.IsInstanceOfType( c ) );
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent( typeof( T ) );
		}

		public T[] GetComponents<T>() where T : Component
		{
			return components.Where( c => c ).OfType<T>().ToArray();
		}

		/// <summary>
		/// This object and its children, depth first; inactive ones only when asked, as in Unity.
		/// </summary>
		public T[] GetComponentsInChildren<T>( bool includeInactive = false ) where T : Component
		{
			List<T> found = new List<T>();
			if( includeInactive || activeInHierarchy )
				found.AddRange( GetComponents<T>() );
			foreach( Transform child in transform.children )
				found.AddRange( child.gameObject.GetComponentsInChildren<T>( includeInactive ) );
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>().FirstOrDefault();
		}

		/// <summary>
		/// Calls the method of that name, private ones too, on every component; inactive objects get
		/// nothing, as in Unity.
		/// </summary>
		public void SendMessage( string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver )
		{
			bool received = false;
			if( activeInHierarchy )
				foreach( Component c in components.ToArray() )
					received |= Engine.Invoke( c, methodName, value );
			if( !received && options == SendMessageOptions.RequireReceiver )
				Debug.LogError( "SendMessage " + methodName + " has no receiver on " + name );
		}

		/// <summary>
		/// By name, or by a path such as "a/b", among the active objects of the scene.
		/// </summary>
		public static GameObject Find( string name )
		{
			// A leading '/' gives an empty first name, which matches no named object, so "/Root"
			// finds nothing here, where Unity reads it as a search among root objects.
			string[] path = name.Split( '/' );
			foreach( GameObject go in Engine.objects.ToArray() )
			{
				if( go.destroyed || !go.activeInHierarchy || go.name != path[0] )
					continue;
				Transform found = path.Length == 1 ? go.transform : go.transform.FindChild( string.Join( "/", path.Skip( 1 ) ) );
				if( found != null && found.gameObject.activeInHierarchy )
					return found.gameObject;
			}
			return null;
		}

		internal override void destroy()
		{
			foreach( Transform child in transform.children.ToArray() )
				child.gameObject.destroy();
			foreach( Component c in components )
			{
				if( c is MonoBehaviour && ( (MonoBehaviour)c ).awoken )
					Engine.Invoke( c, "OnDestroy", null );
				c.destroyed = true;
			}
			if( transform.parent != null )
				transform.parent.children.Remove( transform );
			Engine.objects.Remove( this );
			base.destroy();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public override string name { get { return go.name; } set { go.name = value; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component
		{
			return go.GetComponent<T>();
		}

		public T[] GetComponents<T>() where T : Component
		{
			return go.GetComponents<T>();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return go.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>( bool includeInactive = false ) where T : Component
		{
			return go.GetComponentsInChildren<T>( includeInactive );
		}

		public void SendMessage( string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver )
		{
			go.SendMessage( methodName, value, options );
		}

		internal override void destroy()
		{
			go.components.Remove( this );
			base.destroy();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting it runs no OnEnable or OnDisable here, as it would in Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;
	}

	public class Transform : Component
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3( 1, 1, 1 );

		public Transform root { get { return _parent == null ? this : _parent.root; } }

		/// <summary>
		/// As in Unity, a new parent keeps the world position and rotation.
		/// </summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				if( _parent != null )
					_parent.children.Remove( this );
				_parent = value;
				if( value != null )
					value.children.Add( this );
				// World scale is not kept: localScale stays as it was, so under a scaled parent
				// the object's size changes, where Unity adjusts localScale to keep it.
				position = pos;
				rotation = rot;
			}
		}

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint( localPosition ); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint( value ); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse( _parent.rotation ) * value; }
		}

		public Vector3 TransformPoint( Vector3 point )
		{
			Vector3 local = localPosition + localRotation * Vector3.Scale( localScale, point );
			return _parent == null ? local : _parent.TransformPoint( local );
		}

		public Vector3 InverseTransformPoint( Vector3 point )
		{
			Vector3 p = ( _parent == null ? point : _parent.InverseTransformPoint( point ) ) - localPosition;
			p = Quaternion.Inverse( localRotation ) * p;
			return new Vector3( p.x / localScale.x, p.y / localScale.y, p.z / localScale.z );
		}

		/// <summary>
		/// A direct child by name, or a path of names such as "newItem/pic"; inactive ones too.
		/// </summary>
		public Transform FindChild( string name )
		{
			Transform found = this;
			foreach( string part in name.Split( '/' ) )
			{
				found = found.children.FirstOrDefault( c => !c.destroyed && c.name == part );
				if( found == null )
					return null;
			}
			return found;
		}

		public void Translate( float x, float y, float z )
		{
			Translate( new Vector3( x, y, z ) );
		}

		/// <summary>
		/// Along this transform's own axes, as Unity's default Space.Self.
		/// </summary>
		public void Translate( Vector3 translation )
		{
			position = position + rotation * translation;
		}

		/// <summary>
		/// Along the axes of relativeTo, or of the world when it is null.
		/// </summary>
		public void Translate( float x, float y, float z, Transform relativeTo )
		{
			Vector3 move = new Vector3( x, y, z );
			position = position + ( relativeTo == null ? move : relativeTo.rotation * move );
		}

		public void Rotate( float xAngle, float yAngle, float zAngle )
		{
			Rotate( new Vector3( xAngle, yAngle, zAngle ) );
		}

		public void Rotate( Vector3 eulerAngles )
		{
			localRotation = localRotation * Quaternion.Euler( eulerAngles );
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		/// <summary>
		/// Stand-in: the size of what is drawn, set by the sprite and text stand-ins.
		/// </summary>
		public Vector3 size;

		/// <summary>
		/// Centred on the transform's position with the raw size, so the transform's scale and
		/// rotation do not change it, unlike Unity's world-space bounds.
		/// </summary>
		public Bounds bounds { get { return new Bounds( transform.position, size ); } }
	}

	public class Collider : Component
	{
		/// <summary>
		/// Stand-in: the size of the collision volume.
		/// </summary>
		public Vector3 size;

		/// <summary>
		/// Likewise the raw size, ignoring the transform's scale and rotation, unlike Unity's
		/// world-space collider bounds.
		/// </summary>
		public Bounds bounds { get { return new Bounds( transform.position, size ); } }
	}

	public class SphereCollider : Collider
	{
		public float radius
		{
			get { return size.x / 2; }
			set { size = new Vector3( value * 2, value * 2, value * 2 ); }
		}
	}

	/// <summary>
	/// An orthographic camera, one unit a pixel, centred on its position.
	/// </summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// Fixed at 1280 by 720 and writable here; in Unity they are read-only and come from the
		/// camera's pixel rectangle on screen.
		/// </summary>
		public float pixelWidth = 1280;
		public float pixelHeight = 720;

		public Vector3 WorldToScreenPoint( Vector3 position )
		{
			Vector3 p = position - transform.position;
			return new Vector3( p.x + pixelWidth / 2, p.y + pixelHeight / 2, p.z );
		}
	}

	/// <summary>
	/// Plays nothing; its time runs with the frames while it plays.
	/// </summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public float time;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			// No clip is loaded or heard, and isPlaying stays true until Pause or Stop, since
			// nothing reaches an end as a clip would in Unity.
			isPlaying = true;
		}

		public void Pause()
		{
			isPlaying = false;
		}

		public void Stop()
		{
			isPlaying = false;
			time = 0;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset( string text )
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public class AsyncOperation
	{
		internal Action activate;
		public bool allowSceneActivation { get; set; } = true;
		public bool isDone { get; internal set; }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(); } }
		public float magnitude { get { return (float)Math.Sqrt( x * x + y * y + z * z ); } }

		public void Set( float new_x, float new_y, float new_z )
		{
			x = new_x;
			y = new_y;
			z = new_z;
		}

		public static Vector3 Scale( Vector3 a, Vector3 b )
		{
			return new Vector3( a.x * b.x, a.y * b.y, a.z * b.z );
		}

		public static Vector3 operator +( Vector3 a, Vector3 b ) { return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z ); }
		public static Vector3 operator -( Vector3 a, Vector3 b ) { return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z ); }
		public static Vector3 operator *( Vector3 a, float d ) { return new Vector3( a.x * d, a.y * d, a.z * d ); }

		public override string ToString()
		{
			return string.Format( System.Globalization.CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z );
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2( float x, float y )
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion( float x, float y, float z, float w )
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion( 0, 0, 0, 1 ); } }

		/// <summary>
		/// Degrees, applied in Unity's order: z, then x, then y.
		/// </summary>
		public static Quaternion Euler( Vector3 euler )
		{
			Func<float, float> half = a => a * (float)Math.PI / 360f;
			Quaternion qx = new Quaternion( (float)Math.Sin( half( euler.x ) ), 0, 0, (float)Math.Cos( half( euler.x ) ) );
			Quaternion qy = new Quaternion( 0, (float)Math.Sin( half( euler.y ) ), 0, (float)Math.Cos( half( euler.y ) ) );
			Quaternion qz = new Quaternion( 0, 0, (float)Math.Sin( half( euler.z ) ), (float)Math.Cos( half( euler.z ) ) );
			return qy * qx * qz;
		}

		public static Quaternion Inverse( Quaternion q )
		{
			return new Quaternion( -q.x, -q.y, -q.z, q.w );
		}

		public static Quaternion operator *( Quaternion a, Quaternion b )
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z );
		}

		public static Vector3 operator *( Quaternion q, Vector3 v )
		{
			Quaternion r = q * new Quaternion( v.x, v.y, v.z, 0 ) * Inverse( q );
			return new Vector3( r.x, r.y, r.z );
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color( float r, float g, float b, float a )
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color( 0, 0, 0, 1 ); } }
		public static Color white { get { return new Color( 1, 1, 1, 1 ); } }
	}

	public struct Bounds
	{
		public Bounds( Vector3 center, Vector3 size ) : this()
		{
			this.center = center;
			extents = size * .5f;
		}

		public Vector3 center { get; set; }
		public Vector3 extents { get; set; }
	}

	public struct LayerMask
	{
		/// <summary>
		/// Stand-in: the layer names of the project's settings, which the host fills.
		/// </summary>
		public static string[] names = new string[32];

		public static string LayerToName( int layer )
		{
			return layer == 0 ? "Default" : names[layer] ?? string.Empty;
		}
	}

	public struct Mathf
	{
		public static float Abs( float f ) { return Math.Abs( f ); }
		public static float Clamp( float value, float min, float max ) { return Math.Max( min, Math.Min( max, value ) ); }
		public static int Max( int a, int b ) { return Math.Max( a, b ); }
		public static float Max( float a, float b ) { return Math.Max( a, b ); }
		public static int Min( int a, int b ) { return Math.Min( a, b ); }
		public static float Min( float a, float b ) { return Math.Min( a, b ); }
		public static int RoundToInt( float f ) { return (int)Math.Round( f, MidpointRounding.ToEven ); }
		public static float Sqrt( float f ) { return (float)Math.Sqrt( f ); }
	}

	public sealed class Random
	{
		private static System.Random rng = new System.Random();

		/// <summary>
		/// Never 1 here, as NextDouble stops short of it; Unity's value can be 0 or 1.
		/// </summary>
		public static float value { get { return (float)rng.NextDouble(); } }

		public static int Range( int min, int max )
		{
			return max <= min ? min : rng.Next( min, max );
		}

		public static float Range( float min, float max )
		{
			// Likewise never max here, where Unity's float Range can return max.
			return min + (float)rng.NextDouble() * ( max - min );
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum SystemLanguage { Chinese, English, French, German, Italian, Portuguese, Spanish, Unknown }

	[AttributeUsage( AttributeTargets.Field )]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent( Type requiredComponent )
		{
			type = requiredComponent;
		}
	}

	[AttributeUsage( AttributeTargets.Class )]
	public sealed class ExecuteInEditMode : Attribute { }
}
