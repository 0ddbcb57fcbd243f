/*
 * Spawns NumberOfNPC yellow "@" labels when the scene starts, to compare text components.
 * SpawnType 0 builds TextMeshPro objects, and any other value builds legacy TextMesh objects using
 * TheFont. Each label gets its own new GameObject at the origin, so all copies overlap at (0,0,0).
 */
using UnityEngine;

namespace TMPro.Examples
{
    public class Benchmark03 : MonoBehaviour
    {

        public int SpawnType;
        public int NumberOfNPC = 12;

        public Font TheFont;


        void Awake()
        {

        }

        void Start()
        {
            for (int i = 0; i < NumberOfNPC; i++)
            {
                if (SpawnType == 0)
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    TextMeshPro text = go.AddComponent<TextMeshPro>();
                    text.alignment = TextAlignmentOptions.Center;

                    text.fontSize = 96;
                    text.text = "@";
                    text.color = new Color32(255, 255, 0, 255);
                }
                else
                {
                    GameObject go = new GameObject();
                    go.transform.position = new Vector3(0, 0, 0);

                    // Add a Text Component
                    TextMesh textMesh = go.AddComponent<TextMesh>();
                    // The legacy TextMesh draws with its Renderer's material, so the font material
                    // is set there as well as on textMesh.font; TheFont must be assigned for this
                    // branch.
                    textMesh.GetComponent<Renderer>().sharedMaterial = TheFont.material;
                    textMesh.font = TheFont;
                    textMesh.anchor = TextAnchor.MiddleCenter;
                    textMesh.fontSize = 96;
                    textMesh.color = new Color32(255, 255, 0, 255);
                    textMesh.text = "@";

                }


            }
        }
    }
}
