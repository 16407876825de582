// Stands in for CodeTitans' JSON value interface: the members this project's packet code reads.
using System.Collections.Generic;

namespace CodeTitans.JSon
{
    public interface IJSonObject
    {
        // Member of an object by name; null when the object has no such member.
        IJSonObject this[string name] { get; }
        // Item of an array by position.
        IJSonObject this[int index] { get; }
        bool Contains(string name);
        bool IsNull { get; }
        bool IsArray { get; }
        // Items of an array, or members of an object.
        int Count { get; }
        IEnumerable<IJSonObject> ArrayItems { get; }
        IEnumerable<string> Names { get; }
        // Numbers given as strings are parsed; a string's text, or the JSON text of any other value.
        string StringValue { get; }
        int Int32Value { get; }
        long Int64Value { get; }
        double DoubleValue { get; }
        bool BooleanValue { get; }
    }
}
