using UnityEngine.UI;

/// <summary>
/// A toggle of a TabGroup.
/// </summary>
public class Tab : Toggle
{
}
