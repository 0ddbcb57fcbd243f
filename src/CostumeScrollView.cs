/*
 * Lists every non-weapon costume as a CostumeItem in a scrolling view. Only items of the current
 * preview type are shown, and their selected and locked marks are kept in step with
 * DataMgr.costumeData. SetData runs once: it stores the part-preview manager and player preview,
 * registers the event handlers in Init, then calls RefreshDisplay. A coroutine builds the items
 * one by one, adding each to itemList and, when its type matches, to currentItemList. Tab, item,
 * clear and reset events then filter the list or move the selected marks.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CostumeScrollView : ScrollView
{
    public GameObject costumeIconPrefab;
    public COSTUME_PART_PREVIEW_TYPE currentPreviewType;
    public List<ClickItem> currentItemList;
    public ContentSizeFitter scf;
    /// <summary>
    /// Guards SetData so handlers are registered and items built only once.
    /// </summary>
    bool initialized = false;
    CostumePartPreviewManager partPreviewManager;
    CostumePlayerPreview playerPreview;

    public void SetData(CostumePartPreviewManager partPreviewManager, CostumePlayerPreview playerPreview)
    {
        if (initialized)
        {
            return;
        }

        this.partPreviewManager = partPreviewManager;
        this.playerPreview = playerPreview;

        Init();
        RefreshDisplay();

        initialized = true;
    }

    bool isInited;
    /// <summary>
    /// The empty override keeps the base ScrollView Start from running, so setup happens only
    /// through SetData.
    /// </summary>
    protected override void Start()
    {

    }

    public override void Init()
    {
        currentPreviewType = COSTUME_PART_PREVIEW_TYPE.HAT;
        currentItemList = new List<ClickItem>();
        EventManager.RegisterEvent(EventID.CostumeTabSelected, OnTabSelected);
        EventManager.RegisterEvent(EventID.CostumeItemSelected, OnItemSelected);
        EventManager.RegisterEvent(EventID.CostumePartClear, OnPartClear);
        EventManager.RegisterEvent(EventID.CostumePartReset, OnPartReset);
    }

    protected override void OnGetItems()
    {
        StartCoroutine(OnGetItemsCoroutine(partPreviewManager, playerPreview));
    }

    IEnumerator OnGetItemsCoroutine(CostumePartPreviewManager partPreviewManager, CostumePlayerPreview playerPreview)
    {
        // Takes a copy of the config keys, so the loop walks a fixed list.
        List<int> _ids = MConfig.Config.costume.dic.Keys.ToList();
        for (int i = 0; i < _ids.Count; i++)
        {
            int id = _ids[i];
            MConfig.conf_costume _costumeData = MConfig.Config.costume[id];

            if(_costumeData.part == (int)COSTUME_PART_TYPE.WEAPON)
            {
                continue;
            }

            GameObject _object = GameObject.Instantiate<GameObject>(costumeIconPrefab, contentRoot);
            CostumeIconBase _base = _object.GetComponent<CostumeIconBase>();
            _base.Init(id);
            _base.SetIconData(id);

            // An item is marked selected when its id is in the worn costume list.
            List<int> _idList = DataMgr.costumeData.currentCostumeList;
            foreach (int selectedID in _idList)
            {
                if (selectedID == id)
                {
                    _base.SetSelect(true);
                }
            }

            _idList = DataMgr.costumeData.unlockedCostumeList;
            bool _unlocked = _idList.Any(unlockedID =>
            {
                return unlockedID == id;
            });

            // Relies on the prefab's component being a CostumeItem, because the as cast gives null
            // otherwise.
            CostumeItem _costumeItem = _base as CostumeItem;
            _costumeItem.lockedImage.enabled = !_unlocked;
            // Links the item to the preview slot of its own type, so a click fills that slot.
            _costumeItem.SetOnClick(partPreviewManager.PartTypeMapToPart[_costumeItem.info.previewType], playerPreview);

            if (_base.info.previewType == currentPreviewType)
            {
                currentItemList.Add(_base);
                _base.gameObject.SetActive(true);
            }
            else
            {
                _base.gameObject.SetActive(false);
            }

            itemList.Add(_base);
            // Turning the ContentSizeFitter off and on and calling SetLayoutVertical resizes the
            // content to the new item count.
            scf.enabled = false;
            scf.enabled = true;
            scf.SetLayoutVertical();

            // Pauses while this view's GameObject is inactive, so items are created only while the
            // view is shown.
            yield return new WaitWhile(() =>
            {
                return !gameObject.activeSelf;
            });
        }
    }

    /// <summary>
    /// Rebuilds currentItemList from every item of the given type, shows only those, then forces a
    /// layout pass. For example, switching to EYES hides the hat items and shows the eyes items.
    /// </summary>
    public void Filter(COSTUME_PART_PREVIEW_TYPE costumePreviewType)
    {
        currentItemList.Clear();
        itemList.ForEach(item =>
        {
            CostumeIconBase _item = item as CostumeIconBase;
            if (_item.info.previewType == costumePreviewType)
            {
                currentItemList.Add(item);
                item.gameObject.SetActive(true);
            }
            else
            {
                item.gameObject.SetActive(false);
            }
        });

        scf.enabled = false;
        scf.enabled = true;
        scf.SetLayoutVertical();
        currentPreviewType = costumePreviewType;
    }

    /// <summary>
    /// Links every item to the slot for its own preview type in the given manager.
    /// </summary>
    public void InitOnClick(CostumePartPreviewManager partPreviewManager, CostumePlayerPreview playerPreview)
    {
        itemList.ForEach(item =>
        {
            CostumeItem _item = item as CostumeItem;
            _item.SetOnClick(partPreviewManager.PartTypeMapToPart[_item.info.previewType], playerPreview);
        });
    }

    /// <summary>
    /// Clears every mark first, then marks each item whose cfgID is in the worn list, so marks from
    /// earlier selections are removed.
    /// </summary>
    public void RefreshSelect()
    {
        itemList.ForEach(item =>
        {
            CostumeIconBase _item = item as CostumeIconBase;
            _item.SetSelect(false);

        });

        itemList.ForEach(item =>
        {
            CostumeIconBase _item = item as CostumeIconBase;
            List<int> _idList = DataMgr.costumeData.currentCostumeList;

            foreach (int selectedID in _idList)
            {
                if (selectedID == _item.info.cfgID)
                {
                    _item.SetSelect(true);
                }
            }
        });
    }

    /// <summary>
    /// An item is locked whenever its cfgID is missing from unlockedCostumeList.
    /// </summary>
    public void RefreshLockState()
    {
        itemList.ForEach(_item =>
        {
            CostumeIconBase _partData = _item as CostumeIconBase;

            List<int> _idList = DataMgr.costumeData.unlockedCostumeList;
            bool _unlocked = _idList.Any(unlockedID =>
            {
                return unlockedID == _partData.info.cfgID;
            });

            CostumeItem _costumeItem = _item as CostumeItem;
            _costumeItem.lockedImage.enabled = !_unlocked;
        });
    }

    void OnTabSelected(params object[] args)
    {
        CostumeTab tab = (CostumeTab)args[1];
        Filter(tab.currentPreviewType);
    }

    void OnItemSelected(params object[] args)
    {
        // args hold the costume id and the TabBase sent by CostumeItemTab. The CostumeItem is on
        // the same GameObject as that tab.
        int _cfgId = (int)args[0];
        TabBase _tab = (TabBase)args[1];
        CostumeItem _tabBase = _tab.gameObject.GetComponent<CostumeItem>();
        
        // A locked item can't be selected, so its mark is turned off and the other items keep
        // theirs.
        if (_tabBase.lockedImage.enabled)
        {
            _tab.selectedImage.enabled = false;
            return;
        }
        _tab.selectedImage.enabled = true;

        CostumePartInfo _info = _tabBase.info;
        MConfig.conf_costume _costume_cfg = MConfig.Config.costume[_cfgId];
        // Unmarks every other item of the same preview type, leaving the clicked one marked.
        itemList.ForEach(item =>
        {
            CostumeIconBase _part = item as CostumeIconBase;
            if (_info.previewType != _part.info.previewType)
            {
                return;
            }

            if (_part.info.cfgID != _cfgId)
            {
                _part.SetSelect(false);
            }
            
        });
    }

    /// <summary>
    /// If no item in that category is marked, Find returns null and nothing is cleared.
    /// </summary>
    void OnPartClear(params object[] args)
    {
        COSTUME_PART_PREVIEW_TYPE part = (COSTUME_PART_PREVIEW_TYPE)args[0];
        // Only the first marked item of the given type is found.
        ClickItem item = itemList.Find(_item =>
        {
            CostumeIconBase _part = _item as CostumeIconBase;
            return _part.info.previewType == part && _part.GetSelectState();
        });
        if (item != null)
        {
            (item as CostumeIconBase).SetSelect(false);
        }
    }

    void OnPartReset(params object[] args)
    {
        int id = (int)args[0];
        // args[1] is the preview type from the slot's tab. Only items of that type are compared:
        // the one with the reset id is marked and the rest are unmarked.
        COSTUME_PART_PREVIEW_TYPE part = (COSTUME_PART_PREVIEW_TYPE)args[1];

        var _list = itemList.FindAll(_item =>
        {
            CostumeIconBase _part = _item as CostumeIconBase;
            return _part.info.previewType == part;
        });

        _list.ForEach(item =>
        {
            CostumeIconBase _part = item as CostumeIconBase;
            if (_part.info.cfgID == id)
            {
                _part.SetSelect(true);
            }
            else
            {
                _part.SetSelect(false);
            }
        });
    }
}
