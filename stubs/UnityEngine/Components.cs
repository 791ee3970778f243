// Stand-in for the Unity engine (UnityEngine), not the engine: the physics, sound and mesh
// components the game uses, holding their state; nothing is simulated, played or drawn.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;

		/// <summary>A force over this frame on a body of mass one.</summary>
		public void AddForce(Vector3 force)
		{
			velocity = velocity + force * Time.deltaTime;
		}
	}

	public class Collider : Component { }

	public class AudioSource : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public class Mesh : Object
	{
		Vector3[] points = new Vector3[0];

		/// <summary>A copy, as the engine hands out; set to change the mesh.</summary>
		public Vector3[] vertices { get { return (Vector3[])points.Clone(); } set { points = (Vector3[])value.Clone(); } }
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}
}
