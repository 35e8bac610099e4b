/*
 * Shows a snow flake from a pooled queue. Init creates the queue if needed and starts
 * SnowFlakeDown. One second later, that coroutine takes a flake from the queue, first creating one
 * with a random 0.3 to 1 scale if the queue is empty. It then activates the flake at x 50 and a
 * random height between 1500 and 1900.
 */
using System.Collections;
using System.Collections.Generic; 
using UnityEngine;
using InputUtil;
using UnityEngine.UI;

public class Game6SnowFlake : MonoBehaviour
{
    public Queue<GameObject> GameQueue;//GameMod对象池
    public GameObject SnowGame;//prefabs
    public Transform SnowParent;
    public void Init()
    {
        if (GameQueue == null)
        {
            GameQueue = new Queue<GameObject>();
        }
        StartCoroutine(SnowFlakeDown());
    }

    IEnumerator SnowFlakeDown()
    {
        yield return WaitForUtils.WaitForSecond(1);
        if (GameQueue.Count <= 0)
        {
            GameObject flake = Instantiate(SnowGame, SnowParent);
            var scale = Random.Range(0.3f, 1f);
            flake.transform.localScale = new Vector3(scale, scale, 1);
            GameQueue.Enqueue(flake);
      
        }
        //用对象池找到雪的物体的图 然后到你的随机点生成
        GameObject snow = GameQueue.Dequeue();
        snow.SetActive(true);
          snow.transform.position = new Vector3(50,Random.Range(1500f, 1900f),0);
    }
}
