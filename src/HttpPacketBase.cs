using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;

/// <summary>
/// A packet of the game server's protocol. action_ is the server's path for the packet
/// (for example "base/currentTime"); a request's body is the JSON of the public fields that its
/// own class declares, and an answer carries error_code (0 means success).
/// </summary>
public class HttpPacketBase
{
    protected string action_;
    public int error_code;

    public string Action { get { return action_; } }

    /// <summary>
    /// The request body: a JSON object of the public instance fields declared below this class
    /// (error_code belongs to answers and is left out).
    /// </summary>
    public virtual string GetRequire()
    {
        StringBuilder sb = new StringBuilder();
        WriteObject(sb, this);
        return sb.ToString();
    }

    private static void WriteObject(StringBuilder sb, object obj)
    {
        sb.Append('{');
        bool first = true;
        foreach (FieldInfo field in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.DeclaringType == typeof(HttpPacketBase))
                continue;
            if (!first)
                sb.Append(',');
            first = false;
            WriteString(sb, field.Name);
            sb.Append(':');
            WriteValue(sb, field.GetValue(obj));
        }
        sb.Append('}');
    }

    private static void WriteValue(StringBuilder sb, object value)
    {
        if (value == null)
            sb.Append("null");
        else if (value is string || value is char || value is Enum)
            WriteString(sb, value.ToString());
        else if (value is bool)
            sb.Append((bool)value ? "true" : "false");
        else if (value is IFormattable)
            sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
        else if (value is IEnumerable)
        {
            sb.Append('[');
            bool first = true;
            foreach (object item in (IEnumerable)value)
            {
                if (!first)
                    sb.Append(',');
                first = false;
                WriteValue(sb, item);
            }
            sb.Append(']');
        }
        else
            WriteObject(sb, value);
    }

    private static void WriteString(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s)
        {
            if (c == '"' || c == '\\')
                sb.Append('\\').Append(c);
            else if (c < ' ')
                sb.Append("\\u").Append(((int)c).ToString("x4"));
            else
                sb.Append(c);
        }
        sb.Append('"');
    }
}
