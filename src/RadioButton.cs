/*
 * One flag keeps two objects in opposite active states. Awake applies the serialized value, and
 * every set through isTrue applies it again, even when the value has not changed.
 */
using UnityEngine;

/// <summary>
/// Shows trueObject when on and falseObject when off.
/// </summary>
public class RadioButton : MonoBehaviour
{
    public GameObject trueObject;
    public GameObject falseObject;
    [SerializeField]
    private bool _isTrue;

    public bool isTrue
    {
        get { return _isTrue; }
        set
        {
            _isTrue = value;
            Refresh();
        }
    }

    private void Awake()
    {
        Refresh();
    }

    private void Refresh()
    {
        // Either object may be left unassigned.
        if (trueObject) trueObject.SetActive(_isTrue);
        if (falseObject) falseObject.SetActive(!_isTrue);
    }
}
