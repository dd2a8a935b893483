// A plain stand-in for the Unity 4 engine: objects, components and the built-in components the game's scripts call.
// Instantiate clones an object with its children and their components; a MonoBehaviour clone keeps its public fields.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject clone = ((GameObject)original).Clone(null);
			clone.name = original.name + "(Clone)";
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		/// <summary>The object leaves the scene at the end of the frame.</summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject)
			{
				Host.doomed.Add((GameObject)obj);
			}
		}
	}

	public class Font : Object
	{
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();

		public Transform transform { get; private set; }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }

		/// <summary>A new object stands at the root of the scene.</summary>
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.roots.Add(this);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)Add(new T());
		}

		Component Add(Component component)
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject gameObject in Host.All())
			{
				if (gameObject.name == name)
				{
					return gameObject;
				}
			}
			return null;
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject clone = new GameObject(name);
			clone.tag = tag;
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localScale = transform.localScale;
			clone.transform.rotation = transform.rotation;
			foreach (Component component in components)
			{
				if (!(component is Transform))
				{
					clone.Add(component.Clone());
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Clone(clone.transform);
			}
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		/// <summary>This object's component, else the nearest parent's.</summary>
		public T GetComponentInParent<T>() where T : Component
		{
			for (Transform at = transform; at != null; at = at.parent)
			{
				T component = at.GetComponent<T>();
				if (component != null)
				{
					return component;
				}
			}
			return null;
		}

		/// <summary>This object's component, else the first one found depth first among its children.</summary>
		public T GetComponentInChildren<T>() where T : Component
		{
			T component = GetComponent<T>();
			foreach (Transform child in transform.children)
			{
				if (component != null)
				{
					break;
				}
				component = child.GetComponentInChildren<T>();
			}
			return component;
		}

		internal virtual Component Clone()
		{
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>A fresh instance, so private fields start as declared; public fields are copied.</summary>
		internal override Component Clone()
		{
			Component clone = (Component)Activator.CreateInstance(GetType());
			foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				field.SetValue(clone, field.GetValue(this));
			}
			return clone;
		}
	}

	/// <summary>A child's position is its parent's plus its localPosition; rotation and scale are not passed on.</summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);
		public Quaternion rotation { get; set; } = Quaternion.identity;

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Detach();
				parentTransform = value;
				if (value == null)
				{
					Host.roots.Add(gameObject);
				}
				else
				{
					value.children.Add(this);
				}
			}
		}

		internal void Detach()
		{
			if (parentTransform == null)
			{
				Host.roots.Remove(gameObject);
			}
			else
			{
				parentTransform.children.Remove(this);
			}
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform FindChild(string name)
		{
			return children.Find(child => child.gameObject.name == name);
		}
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();

		/// <summary>Each clone gets its own material.</summary>
		internal override Component Clone()
		{
			Renderer clone = (Renderer)base.Clone();
			clone.material = new Material { color = material.color };
			return clone;
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	/// <summary>Keeps the bools the scripts set. Clips that end in an event stand for the animation clips.</summary>
	public class Animator : Behaviour
	{
		class Clip
		{
			public string flag, message;
			public float length, time;
			public bool done;
		}

		Dictionary<string, bool> flags = new Dictionary<string, bool>();
		List<Clip> clips = new List<Clip>();

		public void SetBool(string name, bool value)
		{
			flags[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			flags.TryGetValue(name, out value);
			return value;
		}

		/// <summary>Once the bool flag has been true for length seconds, message goes to the object's components,
		/// once until the bool has been false. The flag "entry" stands for the clip that plays from creation.</summary>
		public void AddClip(string flag, float length, string message)
		{
			clips.Add(new Clip { flag = flag, length = length, message = message });
		}

		internal void Advance(float delta)
		{
			foreach (Clip clip in clips)
			{
				if (clip.flag != "entry" && !GetBool(clip.flag))
				{
					clip.time = 0;
					clip.done = false;
					continue;
				}
				clip.time += delta;
				if (!clip.done && clip.time >= clip.length - 0.0001f)
				{
					clip.done = true;
					Host.Send(gameObject, clip.message);
				}
			}
		}

		internal override Component Clone()
		{
			Animator clone = (Animator)base.Clone();
			clone.flags = new Dictionary<string, bool>(flags);
			clone.clips = clips.ConvertAll(clip => new Clip { flag = clip.flag, length = clip.length, message = clip.message });
			return clone;
		}
	}

	/// <summary>An orthographic camera looking along +z, with the aspect of the Screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		/// <summary>The camera of the object tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject gameObject in Host.All())
				{
					if (gameObject.tag == "MainCamera")
					{
						return gameObject.GetComponent<Camera>();
					}
				}
				return null;
			}
		}

		Vector2 HalfSize
		{
			get { return new Vector2(orthographicSize * Screen.width / Screen.height, orthographicSize); }
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 at = transform.position;
			return new Vector3(at.x + (position.x / Screen.width * 2 - 1) * HalfSize.x, at.y + (position.y / Screen.height * 2 - 1) * HalfSize.y, at.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 at = transform.position;
			return new Vector3(((position.x - at.x) / HalfSize.x + 1) * Screen.width / 2, ((position.y - at.y) / HalfSize.y + 1) * Screen.height / 2, position.z - at.z);
		}
	}
}
