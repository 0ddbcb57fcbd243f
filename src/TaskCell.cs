/*
 * Displays one requirement row of a task. Refresh picks the icon, the label texts and which
 * widgets are visible from the assigned TaskCellData, then overlays a progress count and a
 * finished marker. Assigning the data property calls Refresh, so the Inspector fields must be
 * wired before data is set. The choose button opens TaskItemChooseWindow with the same data
 * object. That window writes the player's picks into the shared task's chosenLocations, which
 * Refresh reads for the count.
 */
using UnityEngine;
using UnityEngine.UI;

public class TaskCell : MonoBehaviour
{
    /// <summary>
    /// Backing store for the data property; in this class it is written only through the setter, so
    /// each assignment redraws the row.
    /// </summary>
    TaskCellData _data;
    public Image icon;
    public Text txtName;
    public Text txtCount;
    public Text txtLevel;
    public Text txtSpecialName;
    public MButton btnChoose;
    public Sprite boss;
    public Sprite monster;
    public Sprite hat;
    public Sprite weapon;
    public Sprite skill;
    public Sprite cloth;
    public Sprite ring;
    public Sprite mantle;
    public GameObject finishObject;

    public TaskCellData data
    {
        set
        {
            // Stored before Refresh runs because Refresh reads _data, not the incoming value.
            _data = value;
            Refresh();
        }
        get
        {
            return _data;
        }
    }

    // Use this for initialization
    void Start()
    {
        btnChoose.onClickUp += BtnChoose_onClickUp;
    }

    private void BtnChoose_onClickUp(GameObject go)
    {
        // Passes this cell's data as the window's first parameter; TaskItemChooseWindow.OnOpen
        // casts param[0] back to TaskCellData.
        UIMixedManager.OpenUIWindow<TaskItemChooseWindow>(null, data);
    }

    void Refresh()
    {
        // Looked up before the branches but read only in the monster branch, where the row's index
        // selects an entry of taskConfig.items.
        var taskConfig = MConfig.Config.task[_data.task.taskId];

        // A unitType of 0 takes its display from config ids: type 1 shows the equipment icon and
        // name of the first item id, and any other type shows a monster from the task config with
        // its level.
        if (_data.unitType == 0)
        {
            if(_data.type == 1)
            {
                // Only the first entry of itemIds supplies the icon and name, so this branch needs
                // at least one id.
                icon.sprite = ResourceManager.LoadPngFromBundle("equipment", _data.itemIds[0]) as Sprite;
                txtName.text = LanguageHelper.Instance.GetText(MConfig.Config.item[_data.itemIds[0]].name);
                txtSpecialName.gameObject.SetActive(false);
                txtName.gameObject.SetActive(true);
                txtLevel.gameObject.SetActive(false);
                txtCount.gameObject.SetActive(true);
                btnChoose.gameObject.SetActive(true); 
            }
            else
            {
                txtSpecialName.gameObject.SetActive(false);
                txtName.gameObject.SetActive(true);
                txtLevel.gameObject.SetActive(true);
                txtCount.gameObject.SetActive(true);
                btnChoose.gameObject.SetActive(false);  
                // The monster is the first id in the task config's items entry at this row's
                // index; its model id picks the icon.
                var monsterConfig = MConfig.Config.new_monster[taskConfig.items[_data.index].ids[0]];
                icon.sprite = ResourceManager.LoadPngFromBundle("icon_monster", monsterConfig.model_id) as Sprite;
                txtName.text = LanguageHelper.Instance.GetText(monsterConfig.name);
                txtLevel.text = string.Format("所在难度{0}", monsterConfig.level);
            }
         }
        else if(_data.type == 1)
        {
            //东西的图
            if (_data.unitType == 203 || _data.unitType == 205 || _data.unitType == 206 || _data.unitType == 208 || _data.unitType == 207 || _data.unitType == 204)
            {
                // Example: unitType 210 matches none of the weapon codes and falls through to the
                // hat sprite. A code outside these ranges leaves the icon's current sprite
                // unchanged.
                icon.sprite = weapon;
            }
            else if (_data.unitType == 209 || _data.unitType == 211 || _data.unitType == 210)
            {
                icon.sprite = hat;
            }
            else if (_data.unitType == 212 || _data.unitType == 214 || _data.unitType == 213)
            {
                icon.sprite = cloth;
            }
            else if (_data.unitType == 215)
            {
                icon.sprite = ring;
            }
            else if (_data.unitType == 216)
            {
                icon.sprite = mantle;
            }
            else if (_data.unitType == 217)
            {
                icon.sprite = skill;
            }
             txtSpecialName.gameObject.SetActive(false);
            txtName.gameObject.SetActive(true);
            txtLevel.gameObject.SetActive(false);
            txtCount.gameObject.SetActive(true);
            btnChoose.gameObject.SetActive(true);
             // The numeric unitType itself is passed to GetText to get the name.
             txtName.text = LanguageHelper.Instance.GetText(_data.unitType);
        }
        else
        {
            //关卡的图
            icon.sprite = ResourceManager.LoadPngFromBundle("dungeon", GetDungeonIconId(_data.unitType)) as Sprite;
            // Any other type with a non-zero unitType is drawn as a dungeon row: only the special
            // name label and the dungeon icon are visible.
            txtSpecialName.gameObject.SetActive(true);
            txtName.gameObject.SetActive(false);
            txtLevel.gameObject.SetActive(false);
            txtCount.gameObject.SetActive(false);
            btnChoose.gameObject.SetActive(false);
            txtSpecialName.text = LanguageHelper.Instance.GetText(_data.unitType);
        }


        //计数
        if(_data.type == 1)
        {
            // This runs after the branches and overrides their button visibility. For type 1 the
            // numerator is the number of bag locations currently picked for this row, e.g. 2
            // picked with needCount 5 shows 2/5.
            btnChoose.gameObject.SetActive(true);
            txtCount.text = string.Format("{0}/{1}", data.task.chosenLocations[data.index].Count, _data.needCount);
        }
        else
        {
            btnChoose.gameObject.SetActive(false);
           // Other types show the finished count carried in the data, e.g. 3/10; on dungeon rows
           // the text is set but the label is hidden.
           txtCount.text = string.Format("{0}/{1}", _data.finishedCount, _data.needCount);
        }


        //已完成状态
         finishObject.SetActive(false);
        // The marker is reset first so a redrawn cell does not keep it. For a rewarded task the
        // marker is shown, and the choose button and level label are hidden, overriding the
        // settings above.
        if(_data.task.isRewarded)
        {
            btnChoose.gameObject.SetActive(false);
            txtLevel.gameObject.SetActive(false);

            finishObject.SetActive(true);
        }
    }

    //如果是关卡类型，找到对应的关卡图标
    int GetDungeonIconId(int type)
    {
        // Starts at 1, so a code outside 250–265 gets icon 1. The codes map onto eight icons
        // twice: 250–257 give 1–8 and 258–265 give 1–8 again, e.g. 260 gives 3.
        int _id = 1;
        switch (_data.unitType)
        {
            case 250:
                _id = 1;
                break;
            case 251:
                _id = 2;
                break;
            case 252:
                _id = 3;
                break;
            case 253:
                _id = 4;
                break;
            case 254:
                _id = 5;
                break;
            case 255:
                _id = 6;
                break;
            case 256:
                _id = 7;
                break;
            case 257:
                _id = 8;
                break;
            case 258:
                _id = 1;
                break;
            case 259:
                _id = 2;
                break;
            case 260:
                _id = 3;
                break;
            case 261:
                _id = 4;
                break;
            case 262:
                _id = 5;
                break;
            case 263:
                _id = 6;
                break;
            case 264:
                _id = 7;
                break;
            case 265:
                _id = 8;
                break;
        }
        return _id;
    }
}
