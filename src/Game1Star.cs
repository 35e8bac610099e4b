/*
 * Randomizes the first alpha animation's play time between 1.5 and 2 per instance.
 */
using UnityEngine;

public class Game1Star:MonoBehaviour
{
    private CommonAnimationNew _ca;
	// Use this for initialization
	void Awake ()
	{
        _ca = GetComponent<CommonAnimationNew>();
        _ca.alphaAnimationList[0].playTime = Random.Range(1.5f,2f);
    }
}
