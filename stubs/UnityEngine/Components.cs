// Stand-in for the engine's components and assets: sound, animation, rendering, physics and
// IMGUI. Sound and animation print a line for each call; the rest only hold what is set.
namespace UnityEngine
{
    public class AudioClip : Object { }
    public class Font : Object { }
    public class Mesh : Object { }
    public class Material : Object { }
    public class Texture : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play()
        {
            PlayerLoop.Print(name + ": AudioSource plays " + (clip == null ? "nothing" : clip.name) + " at volume " + volume);
        }
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
            PlayerLoop.Print(this.name + ": Animator trigger " + name);
        }
    }

    public class Animation : Behaviour
    {
        public bool Play(string animation)
        {
            PlayerLoop.Print(name + ": Animation plays " + animation);
            return true;
        }
    }

    public class Renderer : Behaviour { }
    public class MeshRenderer : Renderer { public Material material; }
    public class MeshFilter : Component { public Mesh mesh; }
    public class Light : Behaviour { }
    public class Rigidbody : Component { }
    public class Collider : Behaviour { }
    public class BoxCollider : Collider { }
    public class MeshCollider : Collider { public bool convex; }
    public class Collision { public GameObject gameObject; }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyle
    {
        public Font font;
        public TextAnchor alignment;
    }

    public class GUISkin
    {
        public GUIStyle box = new GUIStyle();
    }

    // Keeps each draw of the frame as a line for the host to print.
    public static class GUI
    {
        public static GUISkin skin = new GUISkin();

        public static void Box(Rect position, string text) { Box(position, text, skin.box); }

        public static void Box(Rect position, string text, GUIStyle style) { PlayerLoop.draws.Add("Box " + position + ": " + text); }

        public static string TextArea(Rect position, string text)
        {
            PlayerLoop.draws.Add("TextArea " + position + ": " + text);
            return text;
        }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public static class Gizmos
    {
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
