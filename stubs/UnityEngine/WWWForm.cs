// Stand-in for UnityEngine.WWWForm (Unity engine): holds the fields and binary parts of a form.
using System.Collections.Generic;

namespace UnityEngine
{
    public class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        private readonly List<KeyValuePair<string, byte[]>> binaries = new List<KeyValuePair<string, byte[]>>();

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

        public void AddBinaryData(string fieldName, byte[] contents) { binaries.Add(new KeyValuePair<string, byte[]>(fieldName, contents)); }

        /// <summary>The value of a text field, or null.</summary>
        public string Field(string fieldName)
        {
            foreach (KeyValuePair<string, string> f in fields) if (f.Key == fieldName) return f.Value;
            return null;
        }

        /// <summary>
        /// Unity's WWWForm keeps object's ToString; this stub shows fields as name=value and
        /// binaries as byte counts, joined by &amp;.
        /// </summary>
        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (KeyValuePair<string, string> f in fields) parts.Add(f.Key + "=" + f.Value);
            foreach (KeyValuePair<string, byte[]> b in binaries) parts.Add(b.Key + "=<" + b.Value.Length + " bytes>");
            return string.Join("&", parts);
        }
    }
}
