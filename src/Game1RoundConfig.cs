/*
 * Reads one round's settings from a JSON row. Each value is read as a string defaulting to "0" and
 * parsed to an integer, so a missing key yields 0. IsRefresh is what Game1Item checks after a
 * wrong pick.
 */
using System.Linq;
using LitJson;

public class Game1RoundConfig : GameRoundConfig
{
    public int RoundId { get; set; }

    public int ColorCount { get; set; }
    public int TextureCount { get; set; }
    public int ItemCount { get; set; }

    public int ClockwiseItemCount { get; set; }
    public int CounterclockwiseItemCount { get; set; }

    public int[] DifferentType { get; set; }
    
    public bool IsRefresh { get; private set; }

    public override void DecodeJsonData(JsonData json, int roundID)
    {
        base.DecodeJsonData(json, roundID);
        
        curRoundTargetCount = int.Parse(json.TryGetString("TargetNumber", "0"));

        RoundId = int.Parse(json.TryGetString("RoundId","0"));
        
        ColorCount = int.Parse(json.TryGetString("ColorCount","0"));
        TextureCount  = int.Parse(json.TryGetString("TextureCount","0"));
        ItemCount  = int.Parse(json.TryGetString("ItemCount","0"));
        ClockwiseItemCount  = int.Parse(json.TryGetString("ClockwiseItemCount","0"));
        CounterclockwiseItemCount  = int.Parse(json.TryGetString("CounterclockwiseItemCount","0"));
        // A comma list such as "2,5" becomes [2, 5]; a missing key gives [0].
        DifferentType  = json.TryGetString("DifferentType","0").Split(',').Select(int.Parse).ToArray();
        
        // Only the value 1 turns refresh on; 0 or any other number leaves it off.
        IsRefresh = int.Parse(json.TryGetString("IsRefresh", "0")) == 1;
    }



}
