/*
 * Fills the scroll content with one ChatItem per chat config entry, each showing its localized
 * text and holding the config key it sends when clicked.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BarrageScrollView : ScrollView
{
    public GameObject itemPrefab;
    public override void Init()
    {
        base.Init();
        List<int> chatKeys = MConfig.Config.chat.dic.Keys.ToList();
        for (int i = 0; i < chatKeys.Count; i++)
        {
            GameObject gObj = Instantiate(itemPrefab, contentRoot);
            ChatItem chatItem = gObj.GetComponent<ChatItem>();
            int key = chatKeys[i];
            chatItem.chatMsgId = key;
            gObj.GetComponent<UnityEngine.UI.Text>().text = Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.chat.dic[chatKeys[i]]._text);
        }
    }
}
