// Stand-in for the Unity engine: the built-in components that only hold state here (no rendering, no
// audio output, no animation playback but the events at the end of a triggered state): Renderer family,
// TextMesh, Animator, AudioSource, Camera, Canvas, CanvasGroup, ParticleSystem, Rigidbody2D,
// Grid/GridLayout, RectTransformUtility.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material sharedMaterial { get; set; }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public SpriteMaskInteraction maskInteraction { get; set; }
    }

    // Nothing draws the line: SetPositions has nothing to keep.
    public sealed class LineRenderer : Renderer
    {
        public float widthMultiplier { get; set; } = 1f;
        public void SetPositions(Vector3[] positions) { }
    }

    public sealed class MeshRenderer : Renderer { }

    public enum SpriteMaskInteraction { None = 0, VisibleInsideMask = 1 }

    public sealed class TextMesh : Component
    {
        public string text { get; set; }
        public Color color { get; set; } = Color.white;
        public Font font { get; set; }
        public TextAnchor anchor { get; set; }
        public int fontSize { get; set; }
    }

    // Keeps the parameters and the triggers set; no playback.
    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, object> m_Parameters = new Dictionary<string, object>();
        internal readonly HashSet<string> m_Triggers = new HashSet<string>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        // Animation events the editor put at the end of the state a trigger starts ("animationEnd=
        // trigger:Method" in a prefab's layout): with no playback, the state ends at once and the
        // event is sent in the next frame to the behaviours that have the method.
        internal readonly Dictionary<string, string> m_EndEvents = new Dictionary<string, string>();

        public void SetTrigger(string name)
        {
            m_Triggers.Add(name);
            string method;
            if (!m_EndEvents.TryGetValue(name, out method)) return;
            foreach (Component c in m_GameObject.m_Components)
                if (c is MonoBehaviour && c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null)
                    EngineLoop.AddInvoke((MonoBehaviour)c, method, 0f, -1f);
        }
        public void ResetTrigger(string name) { m_Triggers.Remove(name); }
        public void SetBool(string name, bool value) { m_Parameters[name] = value; }
        public void SetFloat(string name, float value) { m_Parameters[name] = value; }
    }

    // Play records that it plays (isPlaying); no sound.
    public sealed class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    // A plain orthographic mapping: the screen centre is the camera position, orthographicSize world
    // units from the centre to the top edge.
    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        float PixelsPerUnit { get { return Screen.height / (2f * orthographicSize); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(Screen.width / 2f + d.x * PixelsPerUnit, Screen.height / 2f + d.y * PixelsPerUnit, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - Screen.width / 2f) / PixelsPerUnit, c.y + (position.y - Screen.height / 2f) / PixelsPerUnit, c.z + position.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
    }

    public sealed class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
    }

    public sealed class CanvasGroup : Behaviour
    {
        public bool blocksRaycasts { get; set; } = true;
    }

    // No particles: Play has nothing to start.
    public sealed class ParticleSystem : Component
    {
        public void Play() { }
    }

    public sealed class Rigidbody2D : Component { }

    public class GridLayout : Behaviour
    {
        public Vector3 cellSize { get; set; } = Vector3.one;

        public Vector3 CellToWorld(Vector3Int cellPosition)
        {
            Vector3 s = cellSize;
            return transform.TransformPoint(new Vector3(cellPosition.x * s.x, cellPosition.y * s.y, cellPosition.z * s.z));
        }
    }

    public sealed class Grid : GridLayout { }

    public static class RectTransformUtility
    {
        // With no camera (an overlay canvas) the screen point is the world point; with one, the camera maps it.
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = cam == null ? new Vector3(screenPoint.x, screenPoint.y, rect.position.z) : cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, 0f));
            worldPoint.z = rect.position.z;
            return true;
        }
    }
}
