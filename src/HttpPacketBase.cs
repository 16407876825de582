using System;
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
    /// The request body: a JSON object of the public instance fields (texts and numbers) declared
    /// below this class (error_code belongs to answers and is left out).
    /// </summary>
    public virtual string GetRequire()
    {
        StringBuilder sb = new StringBuilder("{");
        foreach (FieldInfo field in GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            if (field.DeclaringType == typeof(HttpPacketBase))
                continue;
            if (sb.Length > 1)
                sb.Append(',');
            WriteString(sb, field.Name);
            sb.Append(':');
            object value = field.GetValue(this);
            if (value == null)
                sb.Append("null");
            else if (value is string)
                WriteString(sb, (string)value);
            else
                sb.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
        }
        return sb.Append('}').ToString();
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
