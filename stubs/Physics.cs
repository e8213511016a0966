// The engine's stand-in (not Unity): 2D physics components whose values are stored and read back.
// No solver runs: forces change velocities, and the host moves transforms.

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float drag { get; set; }
        public float mass { get; set; } = 1;
        public float gravityScale { get; set; } = 1;
        public RigidbodyType2D bodyType { get; set; }
        public bool freezeRotation { get; set; }

        static float Step(ForceMode2D mode) { return mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1; }

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Kinematic bodies take forces here as well, while in Unity only dynamic bodies
            // respond to AddForce.
            if (bodyType != RigidbodyType2D.Static) velocity += force / mass * Step(mode);
        }

        public void AddRelativeForce(Vector2 relativeForce, ForceMode2D mode = ForceMode2D.Force)
        {
            Quaternion turn = Quaternion.Euler(0, 0, transform.eulerAngles.z);
            System.Numerics.Vector2 world = System.Numerics.Vector2.Transform(new System.Numerics.Vector2(relativeForce.x, relativeForce.y), turn.q);
            AddForce(new Vector2(world.X, world.Y), mode);
        }

        public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force)
        {
            // Divides by mass, where Unity divides torque by the body's rotational inertia;
            // kinematic bodies are not excluded here either.
            if (bodyType != RigidbodyType2D.Static && !freezeRotation) angularVelocity += torque / mass * Step(mode);
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public class Collision2D
    {
        // stand-in: the host makes one to deliver a collision.
        public Collision2D(GameObject other, Vector2 relativeVelocity)
        {
            gameObject = other;
            this.relativeVelocity = relativeVelocity;
        }

        public GameObject gameObject { get; }
        public Vector2 relativeVelocity { get; }
    }

    public static class Physics2D
    {
        // Layer collisions are a solver's matter; nothing collides here, so nothing is kept.
        public static void IgnoreLayerCollision(int layer1, int layer2)
        {
        }
    }

    public struct JointMotor2D
    {
        public float motorSpeed { get; set; }
    }

    public struct JointAngleLimits2D
    {
        public float min { get; set; }
        public float max { get; set; }
    }

    public class Joint2D : Behaviour
    {
    }

    public class HingeJoint2D : Joint2D
    {
        public JointMotor2D motor { get; set; }
        public bool useMotor { get; set; }
        public JointAngleLimits2D limits { get; set; }
        public bool useLimits { get; set; }
    }

    public class SpringJoint2D : Joint2D
    {
    }

    public class DistanceJoint2D : Joint2D
    {
        public float distance { get; set; }
    }

    public class SliderJoint2D : Joint2D
    {
    }
}
