using LitJson;

public static class MiscUtils
{
    /// <summary>
    /// The first row whose column columnName reads as value, or null.
    /// </summary>
    public static JsonData MatchJsonByIndex(this JsonData rows, string value, string columnName, bool logIfMissing = true)
    {
        if (rows != null && rows.IsArray)
            for (int i = 0; i < rows.Count; i++)
                if (rows[i].TryGetString(columnName, null) == value)
                    return rows[i];
        if (logIfMissing)
            LogUtils.LogError($"no row with {columnName} = {value}", false);
        return null;
    }

    /// <summary>
    /// 查找表中第columnIndex列等于value的行
    /// </summary>
    public static JsonData MatchJsonByIndex(this JsonData rows, string value, int columnIndex, bool logIfMissing = true)
    {
        if (rows != null && rows.IsArray)
            for (int i = 0; i < rows.Count; i++)
            {
                JsonData row = rows[i];
                if (row != null && row.IsObject && row.Count > columnIndex && row[columnIndex] != null && row[columnIndex].ToString() == value)
                    return row;
            }
        if (logIfMissing)
            LogUtils.LogError($"no row with column {columnIndex} = {value}", false);
        return null;
    }
}
