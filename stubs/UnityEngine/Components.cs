// Stand-in for the Unity 4 engine, not the engine: the components the game's scripts use, keeping
// only the state that the scripts read and write. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Vector2 mainTextureScale = new Vector2(1, 1);
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class GUIElement : Component
    {
        /// <summary>The element's rectangle on the screen, in pixels.</summary>
        public Rect pixelInset;
        public bool HitTest(Vector3 screenPosition) => pixelInset.Contains(screenPosition);
    }

    public class GUIText : GUIElement
    {
        public string text;
        public Material material = new Material();
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
    }

    /// <summary>A box of the given size around the transform's position.</summary>
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(Collider other)
        {
            Vector3 gap = transform.position - other.transform.position;
            return Math.Abs(gap.x) * 2 < size.x + other.size.x && Math.Abs(gap.y) * 2 < size.y + other.size.y
                && Math.Abs(gap.z) * 2 < size.z + other.size.z;
        }
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// This stub adds the motion straight to the position and returns nothing, while Unity's
        /// CharacterController.Move is stopped by other colliders and returns CollisionFlags.
        /// </summary>
        public void Move(Vector3 motion) { transform.position += motion; }
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
            ignored.Remove((collider1, collider2));
            ignored.Remove((collider2, collider1));
            if (ignore)
                ignored.Add((collider1, collider2));
        }

        public static bool GetIgnoreCollision(Collider collider1, Collider collider2)
            => ignored.Contains((collider1, collider2)) || ignored.Contains((collider2, collider1));
    }

    public class Camera : Component
    {
        public float orthographicSize = 5;
        /// <summary>
        /// This stub gives the first Camera in the scene whatever its tag, while Unity's
        /// Camera.main gives the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main => (Camera)Object.FindSceneObjectsOfType(typeof(Camera)).FirstOrDefault();
    }

    public class AudioClip : Object
    {
        public float length;
    }

    /// <summary>Plays for the clip's length of game time.</summary>
    public class AudioSource : Component
    {
        public float volume = 1;
        public AudioClip clip;
        internal float timeLeft;
        public bool isPlaying => clip != null && timeLeft > 0;
        public void Play() { timeLeft = clip != null ? clip.length : 0; }
    }

    public class ParticleSystem : Component
    {
        public float gravityModifier;
        public int particleCount { get; private set; }
        public bool isPlaying { get; private set; } = true;
        public bool isPaused { get; private set; }
        public bool isStopped => !isPlaying && !isPaused;

        public void Play() { isPlaying = true; isPaused = false; }
        public void Pause() { isPlaying = false; isPaused = true; }
        public void Stop() { isPlaying = isPaused = false; }
        public void Emit(int count) { particleCount += count; }
    }
}
