// A plain stand-in for the Unity engine (Unity 4 API): the values and components that the project uses.
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Sprite : Object
	{
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public sealed class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public int sortingOrder;
	}

	public class Collider2D : Behaviour
	{
	}

	public sealed class BoxCollider2D : Collider2D
	{
	}

	// The speaker: a sound played is written on standard output as "sound NAME", its object's name.
	public sealed class AudioSource : Behaviour
	{
		public void Play()
		{
			Console.WriteLine("sound " + gameObject.name);
		}
	}

	public sealed class TextMesh : Component
	{
		public string text;
	}
}
