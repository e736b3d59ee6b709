// Stand-in for the Unity engine: bodies and colliders with no physics simulated. Velocity and gravity
// move nothing; AddForce only changes velocity, and the host tells which colliders touch.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
        public float mass = 1;

        /// <summary>The transform's position.</summary>
        public Vector2 position
        {
            get => new Vector2(transform.position.x, transform.position.y);
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void AddForce(Vector2 force) => velocity = velocity + force * (Time.fixedDeltaTime / mass);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;

        public void AddForce(float x, float y, float z) => velocity = velocity + new Vector3(x, y, z) * (Time.fixedDeltaTime / mass);
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider) => this.collider = collider;

        /// <summary>The other object's collider.</summary>
        public Collider2D collider { get; }
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2) => ignored.Add((collider1, collider2));

        public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) =>
            ignored.Contains((collider1, collider2)) || ignored.Contains((collider2, collider1));
    }
}
