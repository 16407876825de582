// Stands in for CodeTitans' JSON value interface: the members this project's packet code reads.
using System.Collections.Generic;

namespace CodeTitans.JSon
{
    public interface IJSonObject
    {
        // Null when the object has no such member.
        IJSonObject this[string name] { get; }
        // Items of an array.
        IEnumerable<IJSonObject> ArrayItems { get; }
        int Int32Value { get; }
    }
}
