/*
 * Runs the same narrate-then-choose pattern with the Game11_3 clip, and here Item2 is the correct
 * item. After the clip length passes, the finger hint appears and the clicks are wired. A correct
 * click shows RightImg for 0.5 s and then moves to the next step. An incorrect click briefly shows
 * the marker under that item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;

public class Game11Step3 : Game11Step
{

    public GameObject Finger;
    public GameObject Item1;
    public GameObject Item2;
    public GameObject Item3;
    public GameObject Item4;
    public GameObject RightImg;
    private void Start()
    {
        Init(false);
        AudioSource audio = AudioManager.Instance.PlayTempSound("Game11_3", "Prefab/GameTeaching/Game11");
        StartCoroutine(Delay(audio.clip.length, () => {
            Finger.SetActive(true);
            // Handlers are attached only here, after the clip's length, so answers count only once
            // the narration has had time to finish.
            UGUIEventListener.Get(Item1).onClick = ItemWrongClick;
            UGUIEventListener.Get(Item2).onClick = ItemRightClick;
            UGUIEventListener.Get(Item3).onClick = ItemWrongClick;
            UGUIEventListener.Get(Item4).onClick = ItemWrongClick;
        }));
    }

    void ItemRightClick(GameObject go)
    {
        StartCoroutine(ShowRight());
    }

    IEnumerator ShowRight()
    {
        RightImg.SetActive(true);
        yield return new WaitForSeconds(.5f);
        RightImg.SetActive(false);
        Next();
    }

    void ItemWrongClick(GameObject go)
    {
        StartCoroutine(ShowResult(go.transform.GetChild(1).gameObject));

    }
    IEnumerator ShowResult(GameObject ResultImg)
    {
        ResultImg.SetActive(true);
        yield return new WaitForSeconds(.5f);
        ResultImg.SetActive(false);
    }
}
