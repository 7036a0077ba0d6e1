// Engine stand-in: JsonUtility over Newtonsoft.Json (public fields and properties).
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return JsonConvert.DeserializeObject<T>(json); }
        public static object FromJson(string json, System.Type type) { return JsonConvert.DeserializeObject(json, type); }
        public static void FromJsonOverwrite(string json, object target) { JsonConvert.PopulateObject(json, target); }
        public static string ToJson(object obj, bool prettyPrint = false) { return JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None); }
    }
}
