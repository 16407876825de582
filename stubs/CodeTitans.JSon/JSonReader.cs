// Stands in for CodeTitans' JSON reader, written over System.Text.Json for this project's packet code.
using System;
using System.Text.Json;

namespace CodeTitans.JSon
{
    public class JSonReader
    {
        public IJSonObject ReadAsJSonObject(string text)
        {
            if (string.IsNullOrEmpty(text))
                throw new FormatException("JSonReader: empty text");
            try
            {
                using (JsonDocument doc = JsonDocument.Parse(text))
                    return new JSonObject(doc.RootElement.Clone());
            }
            catch (JsonException e)
            {
                throw new FormatException("JSonReader: " + e.Message, e);
            }
        }
    }
}
