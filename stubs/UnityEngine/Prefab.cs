// Engine stand-in: a prefab is a JSON description of its objects, read by Resources.Load<GameObject>:
// {"name":"X","active":true,"components":[{"type":"UnityEngine.UI.Text","fields":{"text":"Hi"}}],"children":[...]}.
// A field value "@Child/Path" refers to the object at that path under the prefab's root.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
    static class Prefab
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        internal static GameObject Build(string json, string name)
        {
            var desc = JObject.Parse(json);
            var root = new GameObject(name);
            root.SetActive(false);
            var fields = new List<Tuple<Component, JObject>>();
            Fill(root, desc, fields);
            foreach (var f in fields) Assign(root, f.Item1, f.Item2);
            root.asset = true;
            root.assetActive = desc.Value<bool?>("active") ?? true;
            GameObject.all.Remove(root);
            return root;
        }

        static void Fill(GameObject go, JObject desc, List<Tuple<Component, JObject>> fields)
        {
            if (desc["name"] != null && go.transform.parent != null) go.name = (string)desc["name"];
            if (desc["tag"] != null) go.tag = (string)desc["tag"];
            foreach (JObject c in desc["components"] ?? new JArray())
            {
                var type = FindType((string)c["type"]);
                if (type == null) { Debug.LogWarning("Prefab: unknown component type " + c["type"]); continue; }
                var comp = go.AddComponent(type);
                if (c["fields"] is JObject f) fields.Add(Tuple.Create(comp, f));
            }
            foreach (JObject child in desc["children"] ?? new JArray())
            {
                var g = new GameObject((string)child["name"] ?? "GameObject");
                g.transform.SetParent(go.transform, false);
                if (child.Value<bool?>("active") == false) g.SetActive(false);
                Fill(g, child, fields);
            }
        }

        static void Assign(GameObject root, Component comp, JObject values)
        {
            foreach (var p in values.Properties())
            {
                var type = comp.GetType();
                var field = FindField(type, p.Name);
                var prop = field == null ? type.GetProperty(p.Name, Members) : null;
                var target = field?.FieldType ?? prop?.PropertyType;
                if (target == null) { Debug.LogWarning("Prefab: " + type.Name + " has no member " + p.Name); continue; }
                object value = Convert(root, p.Value, target);
                if (field != null) field.SetValue(comp, value); else prop.SetValue(comp, value);
            }
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Members | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            return null;
        }

        static object Convert(GameObject root, JToken value, Type target)
        {
            if (value.Type == JTokenType.String && ((string)value).StartsWith("@") && typeof(Object).IsAssignableFrom(target))
            {
                string path = ((string)value).Substring(1);
                var t = path == "" ? root.transform : root.transform.Find(path);
                if (t == null) return null;
                if (target == typeof(GameObject)) return t.gameObject;
                if (target == typeof(RectTransform)) UI.RectTransformSwap.Of(t.gameObject);
                if (target.IsInstanceOfType(t.gameObject.transform)) return t.gameObject.transform;
                return t.gameObject.GetComponent(target);
            }
            if (value is JArray arr && target.IsArray)
            {
                var e = target.GetElementType();
                var a = Array.CreateInstance(e, arr.Count);
                for (int i = 0; i < arr.Count; i++) a.SetValue(Convert(root, arr[i], e), i);
                return a;
            }
            if (value is JArray list && target.IsGenericType && target.GetGenericTypeDefinition() == typeof(List<>))
            {
                var l = (System.Collections.IList)Activator.CreateInstance(target);
                foreach (var item in list) l.Add(Convert(root, item, target.GetGenericArguments()[0]));
                return l;
            }
            if (typeof(Object).IsAssignableFrom(target))
            {
                return Resources.Load((string)value, target);
            }
            return value.ToObject(target);
        }

        internal static Type FindType(string name)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(name, false);
                if (t != null) return t;
            }
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type[] types;
                try { types = asm.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(x => x != null).ToArray(); }
                var t = types.FirstOrDefault(x => x.Name == name);
                if (t != null) return t;
            }
            return null;
        }
    }
}
