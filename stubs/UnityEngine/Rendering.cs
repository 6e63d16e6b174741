// Stand-in for the Unity engine's sprites and animation: state only, nothing is drawn and no
// clip plays; the host shows the state.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Behaviour { }

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
		public bool flipX;
		public bool flipY;
		public Material material = new Material();
		public Sprite sprite;
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetBool(string name, bool value) { bools[name] = value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		public bool GetBool(string name) { return bools.TryGetValue(name, out bool value) && value; }
	}

	public class Sprite : Object { }

	public class Material
	{
		public Shader shader;
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}
}
