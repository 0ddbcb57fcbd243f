// Stand-in for the Unity engine (UI): TextMesh Pro (namespace TMPro) — TMP_Text/TextMeshPro with the
// text info the examples read. Nothing is drawn: generating the mesh lays the text out plainly, every
// character a fontSize/2 x fontSize quad on its line, and raises TEXT_CHANGED_EVENT as TMP does.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257,
        Center = 514
    }

    public struct TMP_CharacterInfo
    {
        public bool isVisible;
        public int materialReferenceIndex;
        public int vertexIndex;
        public Vector3 bottomLeft;
        public Vector3 topRight;
    }

    public struct TMP_LineInfo
    {
        public int firstCharacterIndex;
        public int lastCharacterIndex;
    }

    public struct TMP_MeshInfo
    {
        public Mesh mesh;
        public Vector3[] vertices;
    }

    public class TMP_TextInfo
    {
        public int characterCount;
        public int lineCount;
        public TMP_CharacterInfo[] characterInfo = new TMP_CharacterInfo[0];
        public TMP_LineInfo[] lineInfo = new TMP_LineInfo[0];
        public TMP_MeshInfo[] meshInfo = new TMP_MeshInfo[0];
    }

    public class FastAction<A>
    {
        private readonly List<Action<A>> delegates = new List<Action<A>>();

        public void Add(Action<A> rhs)
        {
            if (!delegates.Contains(rhs))
                delegates.Add(rhs);
        }

        public void Remove(Action<A> rhs)
        {
            delegates.Remove(rhs);
        }

        public void Call(A param)
        {
            foreach (Action<A> d in delegates.ToArray())
                d(param);
        }
    }

    public static class TMPro_EventManager
    {
        public static readonly FastAction<UnityEngine.Object> TEXT_CHANGED_EVENT = new FastAction<UnityEngine.Object>();
    }

    public abstract class TMP_Text : MaskableGraphic
    {
        private string m_text = string.Empty;
        private readonly TMP_TextInfo m_textInfo = new TMP_TextInfo();

        public string text
        {
            get { return m_text; }
            // Lays the text out at once on every assignment; TMP only marks the text dirty and
            // rebuilds later (or on ForceMeshUpdate), so textInfo and TEXT_CHANGED_EVENT are
            // current earlier here.
            set { m_text = value ?? string.Empty; ForceMeshUpdate(); }
        }

        public float fontSize { get; set; } = 36f;

        /// <summary>
        /// Stored only: the stub's layout ignores it and neither aligns nor wraps, unlike TMP.
        /// </summary>
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;

        // The same instance throughout; ForceMeshUpdate refills it.
        public TMP_TextInfo textInfo
        {
            get { return m_textInfo; }
        }

        public void ForceMeshUpdate()
        {
            TMP_TextInfo info = m_textInfo;
            int count = m_text.Length;
            float w = fontSize * 0.5f, h = fontSize;
            info.characterCount = count;
            info.characterInfo = new TMP_CharacterInfo[count];
            var lines = new List<TMP_LineInfo>();
            var vertices = new Vector3[count * 4];
            int lineStart = 0, column = 0;
            for (int i = 0; i < count; i++)
            {
                // Quad corners in TMP's order: bottom-left, top-left, top-right, bottom-right.
                Vector3 bl = new Vector3(column * w, -(lines.Count + 1) * h, 0), tr = new Vector3((column + 1) * w, -lines.Count * h, 0);
                vertices[i * 4] = bl;
                vertices[i * 4 + 1] = new Vector3(bl.x, tr.y, 0);
                vertices[i * 4 + 2] = tr;
                vertices[i * 4 + 3] = new Vector3(tr.x, bl.y, 0);
                info.characterInfo[i] = new TMP_CharacterInfo { isVisible = !char.IsWhiteSpace(m_text[i]), materialReferenceIndex = 0, vertexIndex = i * 4, bottomLeft = bl, topRight = tr };
                column++;
                if (m_text[i] == '\n' || i == count - 1)
                {
                    lines.Add(new TMP_LineInfo { firstCharacterIndex = lineStart, lastCharacterIndex = i });
                    lineStart = i + 1;
                    column = 0;
                }
            }
            info.lineCount = lines.Count;
            info.lineInfo = lines.ToArray();
            // A single mesh, since materialReferenceIndex is always 0; TMP keeps one meshInfo per
            // material in use.
            if (info.meshInfo.Length == 0)
                info.meshInfo = new[] { new TMP_MeshInfo { mesh = new Mesh() } };
            info.meshInfo[0].vertices = vertices;
            info.meshInfo[0].mesh.vertices = vertices;
            TMPro_EventManager.TEXT_CHANGED_EVENT.Call(this);
        }

        // Unity hands the mesh to the renderer here; nothing is drawn.
        public void UpdateGeometry(Mesh mesh, int index)
        {
        }
    }

    public class TextMeshPro : TMP_Text
    {
    }
}
