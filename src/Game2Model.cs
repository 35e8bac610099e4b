public class Game2Model : GameModelBase
{
    public Game2RoundConfig currentConfig;

    public System.Collections.Generic.List<UnityEngine.Color> allColors;

    public Game2Model(GameRoundConfig config, LorviVio.SingleGameBase page) : base(config, page)
    {
    }

    public override void RefreshRoundData(GameRoundConfig roundConfig)
    {
        currentConfig = (Game2RoundConfig)roundConfig;
    }

    public System.Collections.Generic.List<Game2ItemModel> GetCurrentRoundAllItem()
    {
        Game2Node game2Node = (Game2Node)currentGame;
        System.Collections.Generic.List<UnityEngine.Texture> list = new System.Collections.Generic.List<UnityEngine.Texture>();
        list.AddRange(game2Node.sprites);
        int removeShapeCount = list.Count - currentConfig.elementShapeCount;
        for (int i = 0; i < removeShapeCount; i++)
        {
            // The integer Random.Range excludes its upper bound, so the index always stays inside
            // the shrinking list.
            list.RemoveAt(UnityEngine.Random.Range(0, list.Count));
        }
        // Kept as a field, so the chosen colours remain readable after this returns.
        allColors = new System.Collections.Generic.List<UnityEngine.Color>();
        allColors.AddRange(game2Node.colors);
        int removeColorCount = allColors.Count - currentConfig.elementColorCount;
        for (int j = 0; j < removeColorCount; j++)
        {
            allColors.RemoveAt(UnityEngine.Random.Range(0, allColors.Count));
        }

        System.Collections.Generic.List<Game2ItemModel> list2 = new System.Collections.Generic.List<Game2ItemModel>();
        // Colours form the outer loop, so items are grouped by colour.
        for (int k = 0; k < allColors.Count; k++)
        {
            for (int l = 0; l < list.Count; l++)
            {
                Game2ItemModel game2ItemModel = new Game2ItemModel();
                game2ItemModel.sprite = list[l];
                game2ItemModel.color = allColors[k];
                list2.Add(game2ItemModel);
            }
        }
        // Colours times shapes gives the pool size, e.g. 3 colours × 4 shapes = 12 items; an
        // elementCount of 8 removes 4 at random. If elementCount is at least the pool size,
        // nothing is removed.
        int num = list2.Count - currentConfig.elementCount;
        for (int m = 0; m < num; m++)
        {
            list2.RemoveAt(UnityEngine.Random.Range(0, list2.Count));
        }
        return list2;
    }
}
