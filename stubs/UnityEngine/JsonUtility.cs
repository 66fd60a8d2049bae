// Stand-in for UnityEngine.JsonUtility (Unity engine) with Unity's rules: the serialized fields of
// [Serializable] classes, null strings written as "", null nested objects written as defaults,
// missing keys keep their initial values and nested objects are never null after reading. The
// JSON text itself is read and written by System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public static class JsonUtility
    {
        public static string ToJson(object obj) { return ToJson(obj, false); }

        public static string ToJson(object obj, bool prettyPrint)
        {
            if (obj == null) return "";
            using (MemoryStream ms = new MemoryStream())
            {
                using (Utf8JsonWriter w = new Utf8JsonWriter(ms, new JsonWriterOptions { Indented = prettyPrint }))
                    WriteObject(w, obj, obj.GetType());
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }

        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) return null;
            if (type.IsPrimitive || type == typeof(string) || type.IsArray || typeof(Object).IsAssignableFrom(type))
                throw new ArgumentException("Cannot deserialize JSON to new instances of type '" + type.Name + ".'");
            object obj = Activator.CreateInstance(type, true);
            Overwrite(json, obj);
            return obj;
        }

        public static void FromJsonOverwrite(string json, object objectToOverwrite) { Overwrite(json, objectToOverwrite); }

        private static void Overwrite(string json, object obj)
        {
            using (JsonDocument doc = JsonDocument.Parse(json))
            {
                if (doc.RootElement.ValueKind != JsonValueKind.Object) throw new ArgumentException("JSON must represent an object type.");
                ReadInto(doc.RootElement, obj);
            }
        }

        private static void WriteObject(Utf8JsonWriter w, object obj, Type type)
        {
            w.WriteStartObject();
            foreach (FieldInfo f in Serialization.SerializedFields(type))
            {
                w.WritePropertyName(f.Name);
                WriteValue(w, f.GetValue(obj), f.FieldType);
            }
            w.WriteEndObject();
        }

        private static void WriteValue(Utf8JsonWriter w, object v, Type t)
        {
            if (t == typeof(string)) w.WriteStringValue((string)v ?? "");
            else if (t == typeof(bool)) w.WriteBooleanValue((bool)v);
            else if (t.IsEnum) w.WriteNumberValue(Convert.ToInt64(v));
            else if (t == typeof(float)) w.WriteNumberValue((float)v);
            else if (t == typeof(double)) w.WriteNumberValue((double)v);
            else if (t == typeof(ulong)) w.WriteNumberValue((ulong)v);
            else if (t == typeof(char)) w.WriteNumberValue((char)v);
            else if (t.IsPrimitive) w.WriteNumberValue(Convert.ToInt64(v));
            else if (typeof(Object).IsAssignableFrom(t))
            {
                w.WriteStartObject();
                w.WriteNumber("instanceID", v == null ? 0 : ((Object)v).GetInstanceID());
                w.WriteEndObject();
            }
            else if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type elem = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                w.WriteStartArray();
                if (v != null) foreach (object item in (IEnumerable)v) WriteValue(w, item, elem);
                w.WriteEndArray();
            }
            else WriteObject(w, v ?? Activator.CreateInstance(t, true), t);
        }

        private static void ReadInto(JsonElement e, object obj)
        {
            foreach (FieldInfo f in Serialization.SerializedFields(obj.GetType()))
            {
                JsonElement value;
                object current = f.GetValue(obj);
                if (e.TryGetProperty(f.Name, out value)) f.SetValue(obj, ReadValue(value, f.FieldType, current));
                else if (current == null && IsNested(f.FieldType)) f.SetValue(obj, ReadValue(default(JsonElement), f.FieldType, null));
            }
        }

        private static bool IsNested(Type t)
        {
            return t.IsClass && t != typeof(string) && !t.IsArray && !t.IsGenericType && !typeof(Object).IsAssignableFrom(t);
        }

        private static object ReadValue(JsonElement e, Type t, object current)
        {
            JsonValueKind k = e.ValueKind;
            if (t == typeof(string)) return k == JsonValueKind.String ? e.GetString() : k == JsonValueKind.Null ? null : e.GetRawText();
            if (t == typeof(bool)) return k == JsonValueKind.True || (k == JsonValueKind.Number && e.GetDouble() != 0);
            if (t.IsEnum) return Enum.ToObject(t, k == JsonValueKind.Number ? e.GetInt64() : 0L);
            if (t.IsPrimitive)
            {
                if (k == JsonValueKind.True || k == JsonValueKind.False) return Convert.ChangeType(k == JsonValueKind.True ? 1 : 0, t);
                if (k != JsonValueKind.Number) return Activator.CreateInstance(t);
                if (t == typeof(float) || t == typeof(double)) return Convert.ChangeType(e.GetDouble(), t);
                long l;
                return Convert.ChangeType(e.TryGetInt64(out l) ? l : (long)e.GetDouble(), t);
            }
            if (typeof(Object).IsAssignableFrom(t)) return current;
            if (t.IsArray || (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type elem = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                IList list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elem));
                if (k == JsonValueKind.Array) foreach (JsonElement item in e.EnumerateArray()) list.Add(ReadValue(item, elem, null));
                if (!t.IsArray) return list;
                Array arr = Array.CreateInstance(elem, list.Count);
                list.CopyTo(arr, 0);
                return arr;
            }
            object obj = current ?? Activator.CreateInstance(t, true);
            if (k == JsonValueKind.Object) ReadInto(e, obj);
            else ReadInto(EmptyObject(), obj);
            return obj;
        }

        private static JsonElement EmptyObject()
        {
            using (JsonDocument doc = JsonDocument.Parse("{}")) return doc.RootElement.Clone();
        }
    }
}
