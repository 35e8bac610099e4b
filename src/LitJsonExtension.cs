using LitJson;

/// <summary>
/// Reads config table fields. Table values may be strings or numbers; a missing row (null) or field gives the
/// default.
/// </summary>
public static class LitJsonExtension
{
    public static string TryGetString(this JsonData json, string key, string defaultValue = "")
    {
        if (json == null || !json.IsObject || !json.ContainsKey(key) || json[key] == null)
            return defaultValue;
        return json[key].ToString();
    }

    public static int TryGetInt(this JsonData json, string key, int defaultValue = 0)
    {
        return int.TryParse(json.TryGetString(key, null), out int value) ? value : defaultValue;
    }

    /// <summary>
    /// "1" is true and "0" false; anything else gives the default.
    /// </summary>
    public static bool TryGetBoolBy_1_0(this JsonData json, string key, bool defaultValue = false)
    {
        switch (json.TryGetString(key, null))
        {
            case "1":
            case "True":
                return true;
            case "0":
            case "False":
                return false;
            default:
                return defaultValue;
        }
    }
}
