/*
 * Loads one config table from a JSON text asset under Resources/conf and keeps it as a dictionary
 * from TKey to row type T. Parse must run before dic, the indexer, ContansKey or Clear are used,
 * because _dic stays null until then. Each Parse replaces the whole dictionary.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace MConfig
{
    /// <summary>
    /// 配置表
    /// </summary>
    public class ConfigTable<TKey, T> : IConfigData
    {
        protected string _path = "conf";
        protected string _name;
        protected Dictionary<TKey, T> _dic;

        public string name { get { return _name; } }
        public Dictionary<TKey, T> dic { get { return _dic; } }
        public T this[TKey k] {
            get {
                if(!dic.ContainsKey(k))
                {
                    // The call only logs, and the dic[k] lookup below then throws
                    // KeyNotFoundException.
                    Debug.LogError("【"+name+ "】config not found key:" + k);
                }
                return dic[k];
            }
        }

        public bool ContansKey(TKey k)
        {
            return dic.ContainsKey(k);
        }

        public ConfigTable(string tableName = "")
        {
            _name = tableName;
        }

        public string GetName()
        {
            return _name;
        }

        public void Parse()
        {
            // A table named "buff" gives the path "conf/buff", with no extension, as
            // Resources.Load expects.
            string path = Path.Combine(_path, _name);
            UnityEngine.Object obj = Resources.Load(path);
            if (obj == null)
            {
                throw new Exception(string.Format("Resources.Load： not found【{0}.json】", path));
            }

            // This relies on the asset being a TextAsset, whose ToString returns its text.
            string str = obj.ToString();
            //释放
            Resources.UnloadAsset(obj);
            // The JSON must be an object whose property names convert to TKey; for example, "101"
            // becomes 101 when TKey is int.
            _dic = JsonConvert.DeserializeObject<Dictionary<TKey, T>>(str);
        }
        public void Clear()
        {
            _dic.Clear();
        }
    }

}
