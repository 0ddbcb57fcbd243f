/*
 * One character save slot. SetData shows a locked, filled or empty background for a record ID; a
 * slot counts as filled when DataMgr.playerData.dicRecord holds the ID with a role ID above 0. A
 * filled slot shows the role name, type icon and level, plus a fresh costume preview built from
 * the record's costume IDs. Play asks the server to start the record and destroys the record
 * window. Remove sends a delete only after confirmation, and Create opens the role picker for this
 * slot's ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordItemUI : MonoBehaviour
{
    public int recordId;
    public Text lvText;
    public Text nameText;
    public Transform emptyBg;
    public Transform recordBg;
    public Transform lockBg;
    public Button play;
    public Button remove;
    public Button create;
    public GameObject costumeRoot;
    public GameObject costumePrefab;
    public Image charactorType;

    /// <summary>
    /// Checked first in SetData; a locked slot returns early and keeps its previous recordId.
    /// </summary>
    public bool isLocked = false;

    void Awake()
    {
        play.onClick.AddListener(OnPlay);
        remove.onClick.AddListener(OnRemoveConfirm);
        create.onClick.AddListener(OnCreate);
    }

    public void SetData(int recordId)
    {
        if (isLocked)
        {
            lockBg.gameObject.SetActive(true);
            recordBg.gameObject.SetActive(false);
            emptyBg.gameObject.SetActive(false);
            return;
        }

        // Stored before the lookup so that Play, Remove and Create use this slot's ID even when
        // the slot is empty.
        this.recordId = recordId;

        if (DataMgr.playerData.dicRecord.ContainsKey(recordId))
        {
            MPsRecord record = DataMgr.playerData.dicRecord[recordId];
            // A stored record whose role ID is 0 or less is shown as empty, the same as a missing
            // record.
            if (record.roleId > 0)
            {
                recordBg.gameObject.SetActive(true);
                emptyBg.gameObject.SetActive(false);
                // Role IDs 1 to 5 each get a fixed name and the icon with the same number; any
                // other ID leaves the previous name and icon in place.
                switch (record.roleId)
                {
                    case 1:
                        nameText.text = "战士";
                        charactorType.sprite = ResourceManager.LoadPngFromBundle("icon_player_type", 1) as Sprite;
                        break;
                    case 2:
                        nameText.text = "弓箭手";
                        charactorType.sprite = ResourceManager.LoadPngFromBundle("icon_player_type", 2) as Sprite;
                        break;
                    case 3:
                        nameText.text = "法师";
                        charactorType.sprite = ResourceManager.LoadPngFromBundle("icon_player_type", 3) as Sprite;
                        break;
                    case 4:
                        nameText.text = "牧师";
                        charactorType.sprite = ResourceManager.LoadPngFromBundle("icon_player_type", 4) as Sprite;
                        break;
                    case 5:
                        nameText.text = "忍者";
                        charactorType.sprite = ResourceManager.LoadPngFromBundle("icon_player_type", 5) as Sprite;
                        break;
                    default:
                        break;
                }
                lvText.text = "Lv." + record.lv;
                #region CostumeInstance
                if (record.roleId > 0)
                {
                    if (costumeRoot != null)
                    {
                        // Only the first child is removed, so each call leaves a single new
                        // preview. Destroy takes effect at the end of the frame, so the old child
                        // still exists for the rest of this frame.
                        if (costumeRoot.transform.childCount > 0)
                        {
                            Transform child = costumeRoot.transform.GetChild(0);
                            if (child != null)
                            {
                                Destroy(child.gameObject);
                            }
                        }
                        GameObject playerPreview = Instantiate(costumePrefab, Vector3.zero, Quaternion.identity, costumeRoot.transform);
                        // The Instantiate position is in world space, so the local position is
                        // reset to sit the preview at the root's origin.
                        playerPreview.transform.localPosition = Vector3.zero;
                        CostumeController costumeController = playerPreview.GetComponent<CostumeController>();
                        costumeController.InitCostume(record.costumeIDList);
                    }

                }
                #endregion
            }
            else
            {
                recordBg.gameObject.SetActive(false);
                emptyBg.gameObject.SetActive(true);
            }
        }
        else
        {
            recordBg.gameObject.SetActive(false);
            emptyBg.gameObject.SetActive(true);
        }
    }

    void OnPlay()
    {
        // Does nothing for an empty slot, so Play on a missing or role-0 record sends nothing.
        if (DataMgr.playerData.dicRecord.ContainsKey(recordId) && DataMgr.playerData.dicRecord[recordId].roleId > 0)
        {
            MPtStartRecord.Send(new FlatBufferBuilder(128), recordId);
            UIMixedManager.DestroyUI(UIMixedManager.GetUI<RecordWindow>());
        }
    }

    void OnRemoveConfirm()
    {
        var title = string.Format("<color=#FF0000>{0}</color>", "删除确认！");
        var content = string.Format("<color=#FF0000>{0}</color>", "角色将立即消失！，无法找回！！！");

        var removeAction = new System.Action(OnRemove);
        // Deletion runs only through the dialog's OK action.
        UIMixedManager.OpenUIWindow<ConfirmWindow>(null, new object[] { CONFORM_WINDOW_TYPE.OK_CANCEL, title, content, removeAction });
    }

    void OnRemove()
    {
        // The slot switches to empty at once, before any server reply.
        recordBg.gameObject.SetActive(false);
        emptyBg.gameObject.SetActive(true);
        MPtDeletRecord.Send(MProtocolManager.SendByteBuffer, recordId);
    }

    void OnCreate()
    {
        // Passes this slot's record ID so the role window creates the character in this slot.
        UIMixedManager.OpenUIWindow<RecordRoleWindow>(null, new object[] { recordId });
    }
}
