// Stands in for CodeTitans' JSON value: one parsed System.Text.Json element behind IJSonObject.
using System;
using System.Collections.Generic;
using System.Globalization;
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
                if (e.ValueKind == JsonValueKind.Array)
                    foreach (JsonElement v in e.EnumerateArray()) yield return new JSonObject(v);
                else if (e.ValueKind == JsonValueKind.Object)
                    foreach (JsonProperty p in e.EnumerateObject()) yield return new JSonObject(p.Value);
            }
        }

        public int Int32Value { get { return checked((int)Int64Value); } }

        public long Int64Value
        {
            get
            {
                long l;
                if (e.ValueKind == JsonValueKind.Number && e.TryGetInt64(out l)) return l;
                if (e.ValueKind == JsonValueKind.String
                    && long.TryParse(e.GetString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
                if (e.ValueKind == JsonValueKind.True) return 1;
                if (e.ValueKind == JsonValueKind.False) return 0;
                return checked((long)DoubleValue);
            }
        }

        public double DoubleValue
        {
            get
            {
                switch (e.ValueKind)
                {
                    case JsonValueKind.Number: return e.GetDouble();
                    case JsonValueKind.String: return double.Parse(e.GetString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
                    case JsonValueKind.True: return 1;
                    case JsonValueKind.False: return 0;
                    default: throw new FormatException("JSon value is not a number: " + e.GetRawText());
                }
            }
        }

        public override string ToString() { return e.GetRawText(); }
    }
}
