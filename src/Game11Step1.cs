/*
 * Plays the map animation and the Game11_1 narration together, then advances to the next step once
 * the clip's length plus half a second has passed in scaled game time.
 */
using System.Collections;
using UnityEngine;

public class Game11Step1 : Game11Step
{
    public  CommonAnimation mapCa;
    private void Start()
    {
        Init(false);
        mapCa.Play();
       AudioSource audio= AudioManager.Instance.PlayTempSound("Game11_1","Prefab/GameTeaching/Game11");
        StartCoroutine(  PlayMusicStop(audio.clip.length+0.5f,()=>
        {
            Next();
        }));

    }
    IEnumerator PlayMusicStop(float time ,UnityEngine.Events.UnityAction callback)
    {
        yield return new WaitForSeconds(time);
        if (callback!=null)
        {
            callback();
        }
    }

} 
