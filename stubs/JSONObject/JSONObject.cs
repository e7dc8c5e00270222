// Stand-in for the "JSONObject" Unity asset (global namespace): a JSON tree; parsing hands on to Newtonsoft.Json.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject {
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    // Children of OBJECT and ARRAY nodes; keys runs parallel to list for OBJECT nodes.
    public List<JSONObject> list;
    public List<string> keys;
    // Only set for STRING nodes (null for numbers and bools).
    public string str;
    public float n;
    public bool b;

    // Whole numbers keep their exact value so they print without float rounding.
    bool isInteger;
    long integer;

    public JSONObject() {
    }

    public JSONObject(Type t) {
        type = t;
        if (t == Type.OBJECT || t == Type.ARRAY)
            list = new List<JSONObject>();
        if (t == Type.OBJECT)
            keys = new List<string>();
    }

    // maxDepth, storeExcessLevels and strict are accepted for the callers' signature; the whole text is parsed.
    public JSONObject(string json, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false) {
        if (string.IsNullOrWhiteSpace(json))
            return;
        JToken token;
        try {
            using (JsonTextReader reader = new JsonTextReader(new StringReader(json))) {
                reader.DateParseHandling = DateParseHandling.None;
                reader.FloatParseHandling = FloatParseHandling.Double;
                token = JToken.ReadFrom(reader);
                while (reader.Read()) {
                    if (reader.TokenType != JsonToken.Comment)
                        throw new JsonReaderException("Additional text after the JSON value.");
                }
            }
        } catch (JsonException ex) {
            UnityEngine.Debug.LogWarning("JSONObject: improper JSON: " + ex.Message);
            return;
        }
        Fill(this, token);
    }

    static void Fill(JSONObject node, JToken token) {
        switch (token.Type) {
        case JTokenType.Object:
            node.type = Type.OBJECT;
            node.list = new List<JSONObject>();
            node.keys = new List<string>();
            foreach (JProperty p in ((JObject)token).Properties()) {
                JSONObject child = new JSONObject();
                Fill(child, p.Value);
                node.keys.Add(p.Name);
                node.list.Add(child);
            }
            break;
        case JTokenType.Array:
            node.type = Type.ARRAY;
            node.list = new List<JSONObject>();
            foreach (JToken item in (JArray)token) {
                JSONObject child = new JSONObject();
                Fill(child, item);
                node.list.Add(child);
            }
            break;
        case JTokenType.Integer:
            node.type = Type.NUMBER;
            if (((JValue)token).Value is long l)
                node.SetInteger(l);
            else
                node.n = (float)token;
            break;
        case JTokenType.Float:
            node.type = Type.NUMBER;
            node.n = (float)token;
            break;
        case JTokenType.Boolean:
            node.type = Type.BOOL;
            node.b = (bool)((JValue)token).Value;
            break;
        case JTokenType.Null:
        case JTokenType.Undefined:
            node.type = Type.NULL;
            break;
        default:
            node.type = Type.STRING;
            node.str = (string)token;
            break;
        }
    }

    void SetInteger(long value) {
        isInteger = true;
        integer = value;
        n = value;
    }

    /// <summary>
    /// Only a NULL node becomes an OBJECT here, and a node of any other type, ARRAY included, keeps
    /// its type and just gains keys. The asset's AddField turns such a node into an OBJECT, giving
    /// an ARRAY's existing children their indices as keys.
    /// </summary>
    void AddChild(string name, JSONObject child) {
        if (type == Type.NULL) {
            type = Type.OBJECT;
        }
        if (list == null)
            list = new List<JSONObject>();
        if (keys == null)
            keys = new List<string>();
        keys.Add(name);
        list.Add(child);
    }

    public void AddField(string name, string value) {
        JSONObject child = new JSONObject(value == null ? Type.NULL : Type.STRING);
        child.str = value;
        AddChild(name, child);
    }

    public void AddField(string name, int value) {
        JSONObject child = new JSONObject(Type.NUMBER);
        child.SetInteger(value);
        AddChild(name, child);
    }

    public void AddField(string name, bool value) {
        JSONObject child = new JSONObject(Type.BOOL);
        child.b = value;
        AddChild(name, child);
    }

    /// <summary>
    /// A null value is stored here as a NULL child under the name, while the asset's AddField adds
    /// nothing when the value is null.
    /// </summary>
    public void AddField(string name, JSONObject value) {
        AddChild(name, value ?? new JSONObject());
    }

    public JSONObject GetField(string name) {
        if (keys == null || list == null)
            return null;
        int index = keys.IndexOf(name);
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    public bool HasField(string name) {
        return GetField(name) != null;
    }

    // Null when the index is out of range or the node has no children.
    public JSONObject this[int index] {
        get {
            if (list == null || index < 0 || index >= list.Count)
                return null;
            return list[index];
        }
    }

    public string Print(bool pretty = false) {
        StringWriter sw = new StringWriter(CultureInfo.InvariantCulture);
        using (JsonTextWriter writer = new JsonTextWriter(sw)) {
            writer.Formatting = pretty ? Formatting.Indented : Formatting.None;
            Write(writer);
        }
        return sw.ToString();
    }

    void Write(JsonTextWriter writer) {
        switch (type) {
        case Type.OBJECT:
            writer.WriteStartObject();
            if (list != null) {
                for (int i = 0; i < list.Count; i++) {
                    writer.WritePropertyName(keys != null && i < keys.Count ? keys[i] : i.ToString(CultureInfo.InvariantCulture));
                    WriteChild(writer, list[i]);
                }
            }
            writer.WriteEndObject();
            break;
        case Type.ARRAY:
            writer.WriteStartArray();
            if (list != null) {
                foreach (JSONObject child in list)
                    WriteChild(writer, child);
            }
            writer.WriteEndArray();
            break;
        case Type.STRING:
            writer.WriteValue(str);
            break;
        case Type.NUMBER:
            if (isInteger)
                writer.WriteValue(integer);
            else if (float.IsNaN(n) || float.IsInfinity(n))
                writer.WriteNull();
            else
                writer.WriteValue(n);
            break;
        case Type.BOOL:
            writer.WriteValue(b);
            break;
        default:
            writer.WriteNull();
            break;
        }
    }

    static void WriteChild(JsonTextWriter writer, JSONObject child) {
        if (child == null)
            writer.WriteNull();
        else
            child.Write(writer);
    }

    public override string ToString() {
        return Print();
    }
}
