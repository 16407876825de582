// Stands in for CodeTitans' JSON value: one parsed System.Text.Json element behind IJSonObject.
using System.Collections.Generic;
using System.Text.Json;

namespace CodeTitans.JSon
{
    internal class JSonObject : IJSonObject
    {
        private readonly JsonElement m_element;

        public JSonObject(JsonElement element) { m_element = element; }

        public IJSonObject this[string name]
        {
            get
            {
                JsonElement v;
                return m_element.ValueKind == JsonValueKind.Object && m_element.TryGetProperty(name, out v) ? new JSonObject(v) : null;
            }
        }

        public IEnumerable<IJSonObject> ArrayItems
        {
            get
            {
                foreach (JsonElement v in m_element.EnumerateArray()) yield return new JSonObject(v);
            }
        }

        public int Int32Value { get { return m_element.GetInt32(); } }
    }
}
