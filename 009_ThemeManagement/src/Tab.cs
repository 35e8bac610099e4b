using UnityEngine.UI;

/// <summary>
/// Tab栏的一项: a toggle of a TabGroup.
/// </summary>
public class Tab : Toggle
{
}
