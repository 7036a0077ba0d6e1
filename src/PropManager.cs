using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

/// <summary>
/// The props a player can hold and use (Resources "Config/PropConfig", a list of props), by prop
/// id. It is read after the item table.
/// </summary>
public class PropManager : SingletonBehaviour<PropManager>
{
    private const string propConfigPath = "Config/PropConfig";

    private Dictionary<string, JObject> props;

    /// <summary>Reads the prop table the first time, then calls back; a missing table leaves no props.</summary>
    public void InitData(Action callback)
    {
        if (props == null)
        {
            props = new Dictionary<string, JObject>();
            TextAsset text = ResourceManager.Load<TextAsset>(propConfigPath);
            JArray data = text == null ? null : JArray.Parse(text.text);
            if (data != null)
            {
                foreach (JObject prop in data.OfType<JObject>())
                {
                    props[(string)prop["id"] ?? ""] = prop;
                }
            }
            Debug.Log("[PropManager.InitData] props: " + props.Count);
        }
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>The prop's data, or null when the table has no such prop.</summary>
    public CalteNex.PropData GetPropData(string id)
    {
        JObject prop;
        if (props == null || id == null || !props.TryGetValue(id, out prop))
        {
            return null;
        }
        return prop.ToObject<CalteNex.PropData>();
    }
}
