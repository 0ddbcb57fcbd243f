/*
 * Singleton that turns a language id into text from the simplified Chinese table, formatted with
 * the caller's arguments.
 */
using UnityEngine;

public class LanguageHelper : Singleton<LanguageHelper>
{
    public SystemLanguage Lang = SystemLanguage.ChineseSimplified;
    public string DEBUG_NULL = "NULL";
    public string EMPTY = string.Empty;

    /// <summary>
    /// 获取本地化后的文本
    /// </summary>
    public string GetText(int id, params object[] args)
    {
        var language = Lang;
        switch (language)
        {
            case SystemLanguage.ChineseSimplified:
                // A missing id yields a visible "id (NULL)" marker in debug builds and an empty
                // string otherwise.
                if (!MConfig.Config.language_cn.ContansKey(id))
                {
                    if (Debug.isDebugBuild)
                    {
                        return string.Format("{0} ({1})", id, DEBUG_NULL);
                    }
                    else
                        return EMPTY;
                }
                return string.Format(MConfig.Config.language_cn[id].text, args);
        }
        // Any other Lang value returns null.
        return null;
    }
}
