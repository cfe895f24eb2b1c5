// Replacement (not the original library) for the JSONObject parser that InventoryManager uses:
// only the members it calls, parsed by System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();
    public float n;
    public string str;

    public JSONObject(string json) : this(JsonDocument.Parse(json).RootElement)
    {
    }

    JSONObject(JsonElement element)
    {
        switch (element.ValueKind)
        {
            case JsonValueKind.Array:
                foreach (JsonElement item in element.EnumerateArray())
                {
                    list.Add(new JSONObject(item));
                }
                break;
            case JsonValueKind.Object:
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    keys.Add(property.Name);
                    list.Add(new JSONObject(property.Value));
                }
                break;
            case JsonValueKind.Number:
                n = element.GetSingle();
                break;
            case JsonValueKind.String:
                str = element.GetString();
                break;
        }
    }

    /// <summary>
    /// The value of a key of an object, or null when it has none.
    /// </summary>
    public JSONObject this[string key]
    {
        get
        {
            int index = keys.IndexOf(key);
            return index < 0 ? null : list[index];
        }
    }
}
