// Stands in for the bl_HUDText asset (floating text over a character: damage, heals, gold, exp). It is in
// the game assembly because NewText takes the game's bl_Guidance. Nothing is drawn here, so size, speed,
// acceleration and direction have no use: each text goes to the log and is kept in texts until textLife
// seconds have passed.
using System.Collections.Generic;
using UnityEngine;

public class bl_HUDText : MonoBehaviour
{
    public class HUDText
    {
        public string text;
        public Transform target;
        public Color color;
        public float life;
    }

    private static bl_HUDText instance;

    public Color hurt = new Color(1f, 0f, 0f, 1f);
    public Color monsterHit = new Color(1f, 1f, 1f, 1f);
    public Color monsterCritical = new Color(1f, 0.5f, 0f, 1f);
    public Color addHp = new Color(0f, 1f, 0f, 1f);
    public Color exp = new Color(0.5f, 0.5f, 1f, 1f);
    public Color gold = new Color(1f, 0.9f, 0f, 1f);
    public Color lvUp = new Color(1f, 1f, 0f, 1f);
    /// <summary>
    /// Seconds a text stays.
    /// </summary>
    public float textLife = 1f;
    public List<HUDText> texts = new List<HUDText>();

    /// <summary>
    /// Made on first use, and again once the engine has destroyed it.
    /// </summary>
    public static bl_HUDText Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("bl_HUDText").AddComponent<bl_HUDText>();
            }
            return instance;
        }
    }

    public void NewText(string text, Transform trans, Color color, int size, float speed, float yAcceleration, float yAccelerationScaleFactor, bl_Guidance guidance)
    {
        texts.Add(new HUDText { text = text, target = trans, color = color, life = textLife });
        // With no screen, the text shows in the log.
        Debug.Log(trans.name + " \"" + text + "\"");
    }

    /// <summary>
    /// A text goes when its time is up or its target is gone.
    /// </summary>
    private void Update()
    {
        for (int i = texts.Count - 1; i >= 0; i--)
        {
            texts[i].life -= Time.deltaTime;
            if (texts[i].life <= 0f || texts[i].target == null)
            {
                texts.RemoveAt(i);
            }
        }
    }
}
