// Plain stand-in for the Unity engine: only the members that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        internal Vector2 force;

        /// <summary>Acts over the next physics step.</summary>
        public void AddForce(Vector2 f) => force += f;
    }

    /// <summary>A box of the given size centred on its transform.</summary>
    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
        public bool isTrigger;

        /// <summary>Whether a box overlaps this one by more than margin on both axes.</summary>
        internal bool Meets(Vector2 center, Vector2 extent, float margin)
        {
            Vector2 here = transform.position;
            return Math.Abs(center.x - here.x) < (extent.x + size.x) / 2 - margin
                && Math.Abs(center.y - here.y) < (extent.y + size.y) / 2 - margin;
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator LayerMask(int bits) => new LayerMask { value = bits };
    }

    public static class Physics2D
    {
        static readonly Vector2 gravity = new Vector2(0, -9.81f);
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        /// <summary>An active collider on a layer of the mask that meets the box between the two corners.</summary>
        public static Collider2D OverlapArea(Vector2 pointA, Vector2 pointB, LayerMask layerMask) =>
            PlayerLoop.Active<Collider2D>().FirstOrDefault(c => (layerMask.value & 1 << c.gameObject.layer) != 0
                && c.Meets((pointA + pointB) * 0.5f, new Vector2(Math.Abs(pointA.x - pointB.x), Math.Abs(pointA.y - pointB.y)), 0));

        /// <summary>Moves the bodies, stopping them at solid colliders, then sends the trigger contacts that begin.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            var colliders = PlayerLoop.Active<Collider2D>();
            foreach (var body in PlayerLoop.Active<Rigidbody2D>())
            {
                body.velocity += (gravity * body.gravityScale + body.force * (1 / body.mass)) * dt;
                body.force = new Vector2(0, 0);
                Move(body, new Vector2(body.velocity.x * dt, 0), colliders);
                Move(body, new Vector2(0, body.velocity.y * dt), colliders);
            }
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if ((a.isTrigger || b.isTrigger) && a.gameObject != b.gameObject && a.Meets(b.transform.position, b.size, 0)
                        && touching.Add((a, b)) && !contacts.Contains((a, b)))
                    {
                        Enter(a, b);
                        Enter(b, a);
                    }
                }
            contacts = touching;
        }

        static void Enter(Collider2D collider, Collider2D other)
        {
            foreach (var behaviour in collider.gameObject.components.OfType<MonoBehaviour>().ToList())
                PlayerLoop.Send(behaviour, "OnTriggerEnter2D", other);
        }

        /// <summary>Moves a body along one axis; a solid collider it then overlaps stops it flush, that axis' velocity zeroed.</summary>
        static void Move(Rigidbody2D body, Vector2 step, List<Collider2D> colliders)
        {
            var box = body.GetComponent<Collider2D>();
            body.transform.position += (Vector3)step;
            if (box == null || (step.x == 0 && step.y == 0)) return;
            foreach (var wall in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject
                && c.Meets(body.transform.position, box.size, 1e-4f)))
            {
                Vector3 p = body.transform.position, w = wall.transform.position;
                if (step.x != 0)
                {
                    p.x = w.x - Math.Sign(step.x) * (box.size.x + wall.size.x) / 2;
                    body.velocity.x = 0;
                }
                else
                {
                    p.y = w.y - Math.Sign(step.y) * (box.size.y + wall.size.y) / 2;
                    body.velocity.y = 0;
                }
                body.transform.position = p;
            }
        }
    }
}
