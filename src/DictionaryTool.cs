using UnityEngine;
using System.Collections.Generic;

public class DictionaryTool{
	/// <summary>
	/// this function for add info to one dictionary,if it's key is exist,it will cover the origin
	/// </summary>
	/// <param name="dic">Dic.</param>
	/// <param name="key">Key.</param>
	/// <param name="data">Data.</param>
	public static void AddInfoToDic<K,V>(Dictionary<K, V> dic, K key, V data){
        // A null data value is silently ignored, so null is never stored.
        if (dic != null && data != null) {
            if (!dic.ContainsKey (key)) {
                dic.Add (key, data);
            } else {
                dic[key] = data;
            }
        }
	}

	/// <summary>
	/// this function for remove info by some keys in one dic
	/// </summary>
	/// <param name="dic">Dic.</param>
	/// <param name="keyList">Key list.</param>
	public static void RemoveInfoListToDic<K,V>(Dictionary<K,V> dic, List<K> keyList){
		if(dic != null && keyList != null){
			for(int i = 0; i < keyList.Count; ++i){
				RemoveInfoToDic(dic, keyList[i]);
			}
		}
	}

	/// <summary>
	/// this function for remove the info by one key in dic
	/// </summary>
	/// <param name="dic">Dic.</param>
	/// <param name="key">Key.</param>
	public static void RemoveInfoToDic<K, V>(Dictionary<K, V> dic, K key){
		if(dic != null && dic.ContainsKey (key)){
			dic.Remove (key);
		}
	}

	/// <summary>
	/// this is get one data by one key,if it has bug,this will cause dictionary key wrong
	/// </summary>
	/// <returns>The info by dic.</returns>
	/// <param name="data">Data.</param>
	/// <param name="dic">Dic.</param>
	/// <param name="key">Key.</param>
	public static bool GetInfoByDic<K,V>(out V data , Dictionary<K, V> dic, K key){
		// A key stored with a null value counts as missing.
		data = default(V);
		if(dic != null && dic.ContainsKey (key) && dic[key] != null){
			data = dic[key];
			return true;
		}else{
			return false;
		}

	}
}
