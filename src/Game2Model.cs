/// <summary>
/// Builds each round's items for a shape-and-color game: RefreshRoundData stores the round config,
/// then GetCurrentRoundAllItem randomly trims the node's shapes and colors to the configured
/// counts, pairs every kept color with every kept shape, and randomly drops pairs down to
/// elementCount. RefreshRoundData must run before GetCurrentRoundAllItem, which reads
/// currentConfig.
/// </summary>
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
        System.Collections.Generic.List<UnityEngine.Texture> shapes = new System.Collections.Generic.List<UnityEngine.Texture>();
        shapes.AddRange(game2Node.sprites);
        // If the node already has no more sprites than configured, this count is zero or negative
        // and every shape is kept.
        int removeShapeCount = shapes.Count - currentConfig.elementShapeCount;
        for (int i = 0; i < removeShapeCount; i++)
        {
            shapes.RemoveAt(UnityEngine.Random.Range(0, shapes.Count));
        }
        // Stored in a field, so the colors chosen this round stay readable after the call.
        allColors = new System.Collections.Generic.List<UnityEngine.Color>();
        allColors.AddRange(game2Node.colors);
        int removeColorCount = allColors.Count - currentConfig.elementColorCount;
        for (int j = 0; j < removeColorCount; j++)
        {
            allColors.RemoveAt(UnityEngine.Random.Range(0, allColors.Count));
        }

        System.Collections.Generic.List<Game2ItemModel> itemModels = new System.Collections.Generic.List<Game2ItemModel>();
        // For example, 3 colors and 4 shapes give 12 items in color-major order.
        for (int k = 0; k < allColors.Count; k++)
        {
            for (int l = 0; l < shapes.Count; l++)
            {
                Game2ItemModel game2ItemModel = new Game2ItemModel();
                game2ItemModel.texture = shapes[l];
                game2ItemModel.color = allColors[k];
                itemModels.Add(game2ItemModel);
            }
        }
        // With 12 pairs and an elementCount of 8, four random pairs are removed.
        int removeItemCount = itemModels.Count - currentConfig.elementCount;
        for (int m = 0; m < removeItemCount; m++)
        {
            itemModels.RemoveAt(UnityEngine.Random.Range(0, itemModels.Count));
        }
        return itemModels;
    }
}
