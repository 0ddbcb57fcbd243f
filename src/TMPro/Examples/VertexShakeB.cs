using UnityEngine;
using System.Collections;


namespace TMPro.Examples
{

    /// <summary>
    /// Every 0.1 s each line of text gets one small random tilt about the line's middle, and each
    /// visible character gets its own random scale about its centre.
    /// </summary>
    public class VertexShakeB : MonoBehaviour
    {

        private TMP_Text m_TextComponent;
        private bool hasTextChanged;

        public float AngleMultiplier = 1.0f;
        public float SpeedMultiplier = 1.0f;
        public float CurveScale = 1.0f;


        void Awake()
        {
            m_TextComponent = GetComponent<TMP_Text>();
        }

        void OnEnable()
        {
            TMPro_EventManager.TEXT_CHANGED_EVENT.Add(ON_TEXT_CHANGED);
        }

        void OnDisable()
        {
            TMPro_EventManager.TEXT_CHANGED_EVENT.Remove(ON_TEXT_CHANGED);
        }

        void Start()
        {
            StartCoroutine(AnimateVertexColors());
        }

        void ON_TEXT_CHANGED(Object obj)
        {
            // The changed object is not compared with this component, so a change to any TMP text
            // sets the flag and the buffers are rebuilt.
            if (m_TextComponent)
                hasTextChanged = true;
        }

        /// <summary>
        /// Method to shake the vertices of a TMP Text object.
        /// </summary>
        IEnumerator AnimateVertexColors()
        {
            m_TextComponent.ForceMeshUpdate();
            TMP_TextInfo textInfo = m_TextComponent.textInfo;

            // Starts empty so the first pass always allocates.
            Vector3[][] copyOfVertices = new Vector3[0][];

            // Need to force the text object to be generated so we have valid data to work with right from the start.
            hasTextChanged = true;

            while (true)
            {
                // Allocate new vertices
                if (hasTextChanged)
                {
                    // The outer array only grows, never shrinks. Slots past meshInfo.Length are
                    // never uploaded.
                    if (copyOfVertices.Length < textInfo.meshInfo.Length)
                    {
                        copyOfVertices = new Vector3[textInfo.meshInfo.Length][];
                    }

                    for (int i = 0; i < textInfo.meshInfo.Length; i++)
                    {
                        int length = textInfo.meshInfo[i].vertices.Length;

                        // Fresh zeroed buffers sized to the current vertex counts. Only visible
                        // characters inside a line get written below.
                        copyOfVertices[i] = new Vector3[length];
                    }

                    hasTextChanged = false;
                }

                // Checked before any characterInfo or lineInfo indexing, which would fail on empty
                // text.
                int characterCount = textInfo.characterCount;

                // If No Characters then just yield and wait for some text to be added
                if (characterCount == 0)
                {
                    // With no text, poll four times a second instead of every frame.
                    yield return new WaitForSeconds(0.25f);
                    continue;
                }

                int lineCount = textInfo.lineCount;

                for (int i = 0; i < lineCount; i++)
                {
                    int firstCharacterIndex = textInfo.lineInfo[i].firstCharacterIndex;
                    int lastCharacterIndex = textInfo.lineInfo[i].lastCharacterIndex;

                    // Centre of the line's box, from the first character's bottom-left and the
                    // last character's top-right. For example, (0,0) and (10,2) give (5,1).
                    Vector3 localGeometricCenter = (textInfo.characterInfo[firstCharacterIndex].bottomLeft + textInfo.characterInfo[lastCharacterIndex].topRight) / 2;

                    // Drawn once per line, so every character on the line tilts by the same angle,
                    // at most a quarter degree either way about Z.
                    Quaternion rotation = Quaternion.Euler(0, 0, Random.Range(-0.25f, 0.25f));

                    for (int j = firstCharacterIndex; j <= lastCharacterIndex; j++)
                    {
                        // Skip characters that are not visible
                        if (!textInfo.characterInfo[j].isVisible)
                            continue;

                        // Get the index of the material / sub text object used by this character.
                        int meshIndex = textInfo.characterInfo[j].materialReferenceIndex;

                        // Get the index of the first vertex of this character.
                        int vertexIndex = textInfo.characterInfo[j].vertexIndex;

                        // Get a reference to the vertices
                        Vector3[] vertices = textInfo.meshInfo[meshIndex].vertices;

                        // Determine the Local Geometry Center of the Character (Mid point between BL & TR.
                        Vector3 localGeometricCenterOfCharacter = (vertices[vertexIndex + 0] + vertices[vertexIndex + 2]) / 2;




                        // Need to translate the character to the local geometric center before applying the multiple transform operations.
                        copyOfVertices[meshIndex][vertexIndex + 0] = vertices[vertexIndex + 0] - localGeometricCenterOfCharacter;
                        copyOfVertices[meshIndex][vertexIndex + 1] = vertices[vertexIndex + 1] - localGeometricCenterOfCharacter;
                        copyOfVertices[meshIndex][vertexIndex + 2] = vertices[vertexIndex + 2] - localGeometricCenterOfCharacter;
                        copyOfVertices[meshIndex][vertexIndex + 3] = vertices[vertexIndex + 3] - localGeometricCenterOfCharacter;


                        // *** Apply an additional scale change to each character ***
                        float t = Random.Range(0.95f, 1.05f);
                        // A new factor from 0.95 to 1.05 for every character on every pass. The
                        // quad was moved to its own centre first, so it grows or shrinks in place.
                        Matrix4x4 matrix = Matrix4x4.TRS(Vector3.one, Quaternion.identity, Vector3.one * t);
                        copyOfVertices[meshIndex][vertexIndex + 0] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 0]);
                        copyOfVertices[meshIndex][vertexIndex + 1] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 1]);
                        copyOfVertices[meshIndex][vertexIndex + 2] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 2]);
                        copyOfVertices[meshIndex][vertexIndex + 3] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 3]);

                        // Translate the character back to it's original position
                        copyOfVertices[meshIndex][vertexIndex + 0] = copyOfVertices[meshIndex][vertexIndex + 0] + localGeometricCenterOfCharacter;
                        copyOfVertices[meshIndex][vertexIndex + 1] = copyOfVertices[meshIndex][vertexIndex + 1] + localGeometricCenterOfCharacter;
                        copyOfVertices[meshIndex][vertexIndex + 2] = copyOfVertices[meshIndex][vertexIndex + 2] + localGeometricCenterOfCharacter;
                        copyOfVertices[meshIndex][vertexIndex + 3] = copyOfVertices[meshIndex][vertexIndex + 3] + localGeometricCenterOfCharacter;




                        // Need to translate all 4 vertices of the character to aligned with the middle of the line.

                        copyOfVertices[meshIndex][vertexIndex + 0] = copyOfVertices[meshIndex][vertexIndex + 0] - localGeometricCenter;
                        // Pivot on the line's centre rather than the character's, so the whole
                        // line turns as one piece.
                        copyOfVertices[meshIndex][vertexIndex + 1] = copyOfVertices[meshIndex][vertexIndex + 1] - localGeometricCenter;
                        copyOfVertices[meshIndex][vertexIndex + 2] = copyOfVertices[meshIndex][vertexIndex + 2] - localGeometricCenter;
                        copyOfVertices[meshIndex][vertexIndex + 3] = copyOfVertices[meshIndex][vertexIndex + 3] - localGeometricCenter;



                        // Setup the Matrix for the rotation
                        matrix = Matrix4x4.TRS(Vector3.one, rotation, Vector3.one);

                        // Apply Matrix operation on the given character
                        copyOfVertices[meshIndex][vertexIndex + 0] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 0]);
                        copyOfVertices[meshIndex][vertexIndex + 1] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 1]);
                        copyOfVertices[meshIndex][vertexIndex + 2] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 2]);
                        copyOfVertices[meshIndex][vertexIndex + 3] = matrix.MultiplyPoint3x4(copyOfVertices[meshIndex][vertexIndex + 3]);


                        // Translate Character back to original position.
                        copyOfVertices[meshIndex][vertexIndex + 0] = copyOfVertices[meshIndex][vertexIndex + 0] + localGeometricCenter;
                        copyOfVertices[meshIndex][vertexIndex + 1] = copyOfVertices[meshIndex][vertexIndex + 1] + localGeometricCenter;
                        copyOfVertices[meshIndex][vertexIndex + 2] = copyOfVertices[meshIndex][vertexIndex + 2] + localGeometricCenter;
                        copyOfVertices[meshIndex][vertexIndex + 3] = copyOfVertices[meshIndex][vertexIndex + 3] + localGeometricCenter;
                    }
                }

                // Upload the mesh with the revised information
                for (int i = 0; i < textInfo.meshInfo.Length; i++)
                {
                    // Only the copies are uploaded. The source vertices in meshInfo are only read,
                    // so each pass starts from the unanimated layout and random changes never
                    // build up.
                    textInfo.meshInfo[i].mesh.vertices = copyOfVertices[i];
                    m_TextComponent.UpdateGeometry(textInfo.meshInfo[i].mesh, i);
                }

                // Sets the shake rate. A new random pose appears every 0.1 s.
                yield return new WaitForSeconds(0.1f);
            }
        }
    }
}
