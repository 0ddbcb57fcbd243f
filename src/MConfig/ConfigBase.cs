/*
 * Keeps a static registry of config tables keyed by name and parses or clears every registered
 * table in one call. A table must be added with AddConfig before ParseConfig can load it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MConfig
{
    /// <summary>
    /// 配置表基类
    /// </summary>
    public class ConfigBase
    {
        static Dictionary<string, IConfigData> _dic = new Dictionary<string, IConfigData>();

        //新添配置表时 需要在此注册
        public static void AddConfig(IConfigData cfg)
        {
            // Dictionary.Add throws ArgumentException if two tables report the same name.
            _dic.Add(cfg.GetName(), cfg);
        }

        //解析所有的配置表
        public static void ParseConfig()
        {
            foreach(var item in _dic)
            {
                try
                {
                    // A failure is logged with the table name, and the loop goes on to the next
                    // table.
                    item.Value.Parse();
                }
                catch(Exception e)
                {
                    Debug.LogError(string.Format("Error:{0}   [{1}.json]", e.Message, item.Value.GetName()));
                }

            }
        }
        public static void ClearConfig()
        {
            foreach (var item in _dic)
            {
                item.Value.Clear();
            }
        }
    }
}
