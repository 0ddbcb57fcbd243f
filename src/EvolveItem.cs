/*
 * Mirrors a CommonItem on screen. SetData copies its icon sprite, destroys the stars under
 * starRoot and instantiates one starPrefab for each child of the source's starRoot, keeping the
 * star Images. Every frame, Update copies imgIcon's color onto each star, so the stars track the
 * icon's color.
 */
using UnityEngine;
using UnityEngine.UI;

public class EvolveItem : MonoBehaviour
{

    public Image imgIcon;
    public Transform starRoot;
    public GameObject starPrefab;

    Image[] imgStarArray;

    public void SetData(CommonItem commonItem)
    {
        imgIcon.sprite = commonItem.imgIcon.sprite;

        //Remove stars
        TransformHelper.DestroyChildren(starRoot);

        if (commonItem.starRoot.childCount == 0)
        {
            imgStarArray = null;
            return;
        }

        imgStarArray = new Image[commonItem.starRoot.childCount];
        for (int i = 0; i < commonItem.starRoot.childCount; i++)
        {
            imgStarArray[i] = Instantiate(starPrefab, starRoot).GetComponent<Image>();
        }
    }

    void Update()
    {
        if (imgStarArray == null)
            return;

        foreach (Image star in imgStarArray)
        {
            star.color = imgIcon.color;
        }
    }
}
