/*
 * Shows an integer as a row of digit sprites. Awake, and Init when called again, destroy all
 * children and create numberCountMax fresh Image children. SetData then splits the number into
 * zero-padded digits and gives each child the sprite numberSpriteArray[digit], hiding leading
 * zeros when fixZero is off.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PicNumber : MonoBehaviour
{
    public int number;
    public int numberCountMax;
    [ReadOnly]
    public int[] numberArray;
    [ReadOnly]
    public Image[] numberImageArray;
    [ReadOnly]
    public int numberCount;
    public bool fixZero = true;
    public Sprite[] numberSpriteArray = new Sprite[10];
    void Awake()
    {
        if (transform.childCount > 0)
        {
            // ToList takes a snapshot of the children before any of them are destroyed.
            foreach (Transform tran in transform.Cast<Transform>().ToList())
            {
                Destroy(tran.gameObject);
            }
        }
        numberImageArray = new Image[numberCountMax];
        for (int i = 0; i < numberCountMax; i++)
        {
            GameObject imageObj = new GameObject("number" + i, typeof(Image));
            GameObject template = imageObj;
            // The Image object is created at the scene root, cloned under this transform, and the
            // root original is then destroyed.
            imageObj = Instantiate(imageObj, transform);
            Destroy(template);
            numberImageArray[i] = imageObj.GetComponent<Image>();
        }
    }
    /// <summary>
    /// 初始化图集
    /// </summary>
    public void Init()
    {
        if (transform.childCount > 0)
        {
            foreach (Transform tran in transform.Cast<Transform>().ToList())
            {
                Destroy(tran.gameObject);
            }
        }
        numberImageArray = new Image[numberCountMax];
        for (int i = 0; i < numberCountMax; i++)
        {
            GameObject imageObj = new GameObject("number" + i, typeof(Image));
            GameObject template = imageObj;
            imageObj = Instantiate(imageObj, transform);
            Destroy(template);
            numberImageArray[i] = imageObj.GetComponent<Image>();
        }
    }

    /// <summary>
    /// 更改图集
    /// </summary>
    public void SetData(int number, bool enableFixZero)
    {
        fixZero = enableFixZero;
        // With numberCountMax 4, the number 42 formats as "0042", giving numberArray {0,0,4,2}.
        // The array length equals numberCountMax only when the number has at most that many
        // digits.
        string formatstring = "D" + numberCountMax;
        numberArray = number.ToString(formatstring).ToList().ConvertAll(new System.Converter<char, int>(input => { return (int)char.GetNumericValue(input); })).ToArray();
        // first turns true at the first non-zero digit. Before that, with fixZero off, zeros are
        // hidden, so 0042 shows just 4 and 2, and 0 hides every image.
        bool first = false;
        for (int i = 0; i < numberArray.Length; i++)
        {
            int value = numberArray[i];
            if (!fixZero)
            {
                if (value == 0 && !first)
                {
                    numberImageArray[i].gameObject.SetActive(false);
                    continue;
                }
                else if (value != 0)
                {
                    first = true;
                }
            }
            numberImageArray[i].gameObject.SetActive(true);
            numberImageArray[i].sprite = numberSpriteArray[value];
            numberImageArray[i].SetNativeSize();
        }


    }
}
