/// <summary>
/// 数独方格等级: ItemOne marks a cell already picked while hiding cells; ItemTwo is the default.
/// </summary>
public enum ItemLevel
{
    ItemTwo,
    ItemOne,
}
