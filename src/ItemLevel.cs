/// <summary>
/// ItemOne marks a cell already picked while hiding cells; ItemTwo is the default.
/// </summary>
public enum ItemLevel
{
    ItemTwo,
    ItemOne,
}
