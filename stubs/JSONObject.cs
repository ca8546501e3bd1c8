// Stand-in for the JSONObject plug-in: a small lenient JSON parser and writer with only the members the scripts call.

using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type;

    // Value of a STRING (unescaped). Callers read and assign it directly.
    public string str;

    // Elements of an ARRAY, or values of an OBJECT (paired with keys, in order).
    private readonly List<JSONObject> list = new List<JSONObject>();
    private readonly List<string> keys = new List<string>();

    // Text of a NUMBER, or "true"/"false" for a BOOL, written back as read.
    private string literal;

    public JSONObject()
    {
        type = Type.NULL;
    }

    public JSONObject(Type t)
    {
        type = t;
    }

    // maxDepth, storeExcessLevels and strict are accepted for compatibility and ignored.
    public JSONObject(string str, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
    {
        type = Type.NULL;
        int pos = 0;
        ParseValue(this, str ?? "", ref pos);
    }

    public int Count => list.Count;

    // Element of an ARRAY, or the index-th value of an OBJECT; null when out of range.
    public JSONObject this[int index] => index >= 0 && index < list.Count ? list[index] : null;

    public JSONObject GetField(string name)
    {
        if (type != Type.OBJECT)
        {
            return null;
        }
        int i = keys.IndexOf(name);
        return i >= 0 ? list[i] : null;
    }

    public void SetField(string name, JSONObject obj)
    {
        if (type == Type.NULL)
        {
            type = Type.OBJECT;
        }
        obj = obj ?? new JSONObject();
        int i = keys.IndexOf(name);
        if (i >= 0)
        {
            list[i] = obj;
        }
        else
        {
            keys.Add(name);
            list.Add(obj);
        }
    }

    public void Add(string s)
    {
        JSONObject item = new JSONObject(Type.STRING);
        item.str = s;
        Add(item);
    }

    public void Add(JSONObject obj)
    {
        if (type == Type.NULL)
        {
            type = Type.ARRAY;
        }
        list.Add(obj ?? new JSONObject());
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        Write(sb);
        return sb.ToString();
    }

    private void Write(StringBuilder sb)
    {
        switch (type)
        {
            case Type.STRING:
                WriteString(sb, str ?? "");
                break;
            case Type.NUMBER:
            case Type.BOOL:
                sb.Append(literal);
                break;
            case Type.ARRAY:
            case Type.OBJECT:
                sb.Append(type == Type.ARRAY ? '[' : '{');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0)
                    {
                        sb.Append(',');
                    }
                    if (type == Type.OBJECT)
                    {
                        WriteString(sb, keys[i]);
                        sb.Append(':');
                    }
                    list[i].Write(sb);
                }
                sb.Append(type == Type.ARRAY ? ']' : '}');
                break;
            default:
                sb.Append("null");
                break;
        }
    }

    private static void WriteString(StringBuilder sb, string s)
    {
        sb.Append('"');
        foreach (char c in s)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                case '\b': sb.Append("\\b"); break;
                case '\f': sb.Append("\\f"); break;
                default: sb.Append(c < ' ' ? "\\u" + ((int)c).ToString("x4") : c.ToString()); break;
            }
        }
        sb.Append('"');
    }

    // Fills target from the value starting at pos. Lenient: skips whitespace, extra commas
    // and stray closing brackets where a key or element is expected.
    private static void ParseValue(JSONObject target, string s, ref int pos)
    {
        SkipWhitespace(s, ref pos);
        if (pos >= s.Length)
        {
            return;
        }
        char c = s[pos];
        if (c == '"')
        {
            target.type = Type.STRING;
            target.str = ReadString(s, ref pos);
        }
        else if (c == '[' || c == '{')
        {
            bool isObject = c == '{';
            char close = isObject ? '}' : ']';
            target.type = isObject ? Type.OBJECT : Type.ARRAY;
            pos++;
            while (true)
            {
                SkipWhitespace(s, ref pos);
                if (pos >= s.Length || s[pos] == close)
                {
                    pos++;
                    return;
                }
                if (s[pos] == ',' || s[pos] == ']' || s[pos] == '}' || (isObject && s[pos] != '"'))
                {
                    pos++; // extra comma, stray bracket, or anything else where a key belongs
                    continue;
                }
                if (isObject)
                {
                    string key = ReadString(s, ref pos);
                    SkipWhitespace(s, ref pos);
                    if (pos < s.Length && s[pos] == ':')
                    {
                        pos++;
                    }
                    target.keys.Add(key);
                }
                JSONObject item = new JSONObject();
                ParseValue(item, s, ref pos);
                target.list.Add(item);
            }
        }
        else
        {
            // "null" and unreadable words leave the target NULL.
            string word = ReadLiteral(s, ref pos);
            bool isBool = word == "true" || word == "false";
            if (isBool || double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
            {
                target.type = isBool ? Type.BOOL : Type.NUMBER;
                target.literal = word;
            }
        }
    }

    // Reads a quoted string starting at the opening quote and returns it unescaped.
    private static string ReadString(string s, ref int pos)
    {
        StringBuilder sb = new StringBuilder();
        pos++;
        while (pos < s.Length && s[pos] != '"')
        {
            char c = s[pos++];
            if (c != '\\' || pos >= s.Length)
            {
                sb.Append(c);
                continue;
            }
            char e = s[pos++];
            switch (e)
            {
                case 'n': sb.Append('\n'); break;
                case 't': sb.Append('\t'); break;
                case 'r': sb.Append('\r'); break;
                case 'b': sb.Append('\b'); break;
                case 'f': sb.Append('\f'); break;
                case 'u':
                    if (pos + 4 <= s.Length && int.TryParse(s.Substring(pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out int code))
                    {
                        sb.Append((char)code);
                        pos += 4;
                    }
                    break;
                default: sb.Append(e); break; // \" \\ \/ and unknown escapes
            }
        }
        pos++; // closing quote
        return sb.ToString();
    }

    // Reads an unquoted word (number, true, false, null) up to whitespace, a bracket or a comma.
    private static string ReadLiteral(string s, ref int pos)
    {
        int start = pos;
        while (pos < s.Length && !char.IsWhiteSpace(s[pos]) && "[]{},".IndexOf(s[pos]) < 0)
        {
            pos++;
        }
        return s.Substring(start, pos - start);
    }

    private static void SkipWhitespace(string s, ref int pos)
    {
        while (pos < s.Length && char.IsWhiteSpace(s[pos]))
        {
            pos++;
        }
    }
}
