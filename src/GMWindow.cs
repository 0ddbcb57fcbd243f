/*
 * Builds a panel of command rows from a hidden template and sends integer command parameters to
 * the server. Start locates the template and layout and then adds the "item" row. Each row's input
 * field is stored by command name. Pressing the item button parses the field's comma-separated
 * integers and keeps those that exist as item ids. It sends them with the command name through
 * MPtGMCmd, and an empty result is logged and not sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GMWindow : UIWindowBase
{
    GameObject funcObj;
    Transform tfLayout;

   /// <summary>
   /// Maps a command name to its row's input field; adding the same name again replaces the earlier
   /// entry.
   /// </summary>
   Dictionary<string, InputField> dicInput = new Dictionary<string, InputField>();
    // Use this for initialization
    void Start()
    {
        funcObj = transform.Find("funcObj").gameObject;
        tfLayout = transform.Find("layout");
        transform.Find("btnClose").GetComponent<Button> ().onClick.AddListener (OnClose);
        AddCmd ("item", CmdAddItem, true);
    }

    void CmdAddItem()
    {
        Debug.Log ("CmdEquip");
        string cmd = "item";
        Func<int, bool> hw = (i) => {
            if (!MConfig.Config.item.ContansKey(i)) {
                Debug.LogError("物品不存在：" + i);                
                return false;
            }
            return true;
        };
        var listParam = GetListParam(cmd, hw);
        if(listParam.Count == 0){
            Debug.LogError ("参数不能为空");
            return;
        }
        SendCmd (cmd, listParam);
    }

    bool checkNone(int i){
        return true;
    }

    List<int> GetListParam(string cmd, Func<int, bool> f){
        List<int> list = new List<int>();
        string sText = dicInput [cmd].text;
        int val = 0;
        // For example, "101, x,202" gives tokens "101", " x" and "202". The " x" token fails to
        // parse and is skipped, and empty text yields no values.
        String[] arry = sText.Split(',');
        for(int i = 0; i < arry.Length; i++){
            if (!int.TryParse (arry [i], out val)) {
                continue;
            }
            // The filter decides what is kept; in CmdAddItem it also logs each unknown id before
            // that id is dropped.
            if (f (val)) {
                list.Add (val);  
            }
        }
        return list;
    }
        
        void SendCmd(string cmd, List<int> listParam){
        MPtGMCmd.Send(new FlatBufferBuilder(256), cmd, listParam);
    }

    delegate bool CheckParamHandle(int i);

    void  AddCmd(string name,UnityEngine.Events.UnityAction btnAction, bool bInput){
        // funcObj and tfLayout must already be found, which is why Start looks them up before
        // calling AddCmd.
        GameObject go = Instantiate (funcObj, tfLayout) as GameObject;        
        Button btn = go.transform.Find ("btn").GetComponent<Button> ();       
        InputField input = go.transform.Find ("input").GetComponent<InputField> ();
        dicInput [name] = input;
        // With bInput false the field is hidden but still registered in dicInput.
        input.gameObject.SetActive (bInput);
        btn.onClick.AddListener (btnAction);
        go.SetActive (true);

    }

    void  OnClose()
    {
        UIMixedManager.CloseUIWindow<GMWindow>(true);
    }
}
