// Stands in for CodeTitans' JSON value: one parsed System.Text.Json element behind IJSonObject.
using System.Collections.Generic;
using System.Text.Json;

namespace CodeTitans.JSon
{
    internal class JSonObject : IJSonObject
    {
        private readonly JsonElement e;

        public JSonObject(JsonElement element) { e = element; }

        public IJSonObject this[string name]
        {
            get
            {
                JsonElement v;
                return e.ValueKind == JsonValueKind.Object && e.TryGetProperty(name, out v) ? new JSonObject(v) : null;
            }
        }

        public IEnumerable<IJSonObject> ArrayItems
        {
            get
            {
                foreach (JsonElement v in e.EnumerateArray()) yield return new JSonObject(v);
            }
        }

        public int Int32Value { get { return e.GetInt32(); } }
    }
}
