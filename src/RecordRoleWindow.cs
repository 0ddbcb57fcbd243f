/*
 * Role picker for creating a character in one save slot. OnOpen stores the record ID, selects role
 * 1 and highlights the first card. Start fills the five cards with roles 1 to 5 and wires their
 * clicks. A click updates roleInfo and moves the Select highlight and the title to that card. OK
 * sends a create request for the stored record and role and destroys the window, while close
 * reopens the record window.
 */
using UnityEngine;
using UnityEngine.UI;

[XLua.LuaCallCSharp]
public class RecordRoleWindow : UIWindowBase
{
    public GameObject[] roleObjects = new GameObject[5];
    public GameObject costumePrefab;
    public RoleInfo roleInfo;
    private int recordID;
    private int roleID;
    private const int INIT_ROLE_ID = 1;
    public MButton closeButton;
    public Button okButton;
    public GameObject titleObject;


    public override void OnOpen(params object[] args)
    {
        recordID = (int)args[0];
        roleID = INIT_ROLE_ID;
        roleInfo.SetValues(roleID, costumePrefab);
        // Each card needs a child named Select, which acts as its highlight.
        roleObjects[0].transform.FindInChildren("Select").gameObject.SetActive(true);
        for (int i = 1; i < roleObjects.Length; i++)
        {
            roleObjects[i].transform.FindInChildren("Select").gameObject.SetActive(false);
        }
        RecordRoleItemUI first = roleObjects[0].GetComponent<RecordRoleItemUI>();
        titleObject.GetComponentInChildren<Text>().text = first.RoleName.text;
    }

    void OnRoleClick(GameObject go)
    {
        RecordRoleItemUI ritem = go.GetComponent<RecordRoleItemUI>();
        roleID = ritem.roleId;
        roleInfo.SetValues(roleID, costumePrefab);
        foreach (GameObject item in roleObjects)
        {
            // Only the clicked card's highlight stays on; all others are switched off.
            if (item == ritem.gameObject)
            {
                item.transform.FindInChildren("Select").gameObject.SetActive(true);
            }
            else
            {
                item.transform.FindInChildren("Select").gameObject.SetActive(false);
            }
        }
        titleObject.GetComponentInChildren<Text>().text = ritem.RoleName.text;
    }

    void OnCloseClick(GameObject go)
    {
        UIMixedManager.OpenUIWindow<RecordWindow>();
        UIMixedManager.DestroyUI(this);
    }

    void Start()
    {
        closeButton.onClickUp += OnCloseClick;
        RecordRoleItemUI first = roleObjects[0].GetComponent<RecordRoleItemUI>();
        // The loop is fixed at five cards, so roleObjects needs at least five entries; card i gets
        // role ID i + 1.
        for (int i = 0; i < 5; i++)
        {
            roleObjects[i].GetComponent<RecordRoleItemUI>().SetData(i + 1, costumePrefab);
            // Start runs once per instance, so each card's click handler is added only once.
            roleObjects[i].GetComponent<MButton>().onClickUp += OnRoleClick;
        }
        // Repeats the title copy after the cards have received their names.
        titleObject.GetComponentInChildren<Text>().text = first.RoleName.text;
        okButton.onClick.AddListener(OnOKClick);
    }

    void OnOKClick()
    {
        MPtCreateRecord.Send(new FlatBufferBuilder(128), recordID, roleID);
        UIMixedManager.DestroyUI(this);
    }
}
