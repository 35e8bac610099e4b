/*
 * Spawns falling snow flakes as pooled copies of caItems. LoopCa calls CreateCaItem after random
 * waits between minTime and maxTime. CreateCaItem gives a flake a random size, alpha, fall time,
 * spin time and start point near startPos, then aims its CommonAnimationNew path at the ground.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game6SnowFlakeItem : MonoBehaviour {

    public Transform caItems;
    public Transform startPos;
    public float wight;
    //大小最大值
    public float sizeMax=1.4f;
    //角度最大值
    public float angleMax=20;
    //最小小角度
    public float angleMin=10;
    //时间最大值
    public float poseMax = 5;
    //时间最小值
    public float poseMin = 3;
     
    //生成最小值
    public float minTime=0.1f;
    //生成最大值
    public float maxTime=0.3f;
    /// <summary>
    /// 计算x
    /// </summary>
    public float k=0;
    private float Height;
     
    //性能优化这个list的大小
    List<Transform> snowItems = new List<Transform>();

    void OnEnable()
    {
    }
    void CreateCaItem()
    {
        Transform child = GetSnowItem();
        CommonAnimationNew ca = child.GetComponent<CommonAnimationNew>();
        float size = Random.Range(0.3f, sizeMax);
        float angleTime = Random.Range(angleMin, angleMax);
        // Color channels run from 0 to 1, so 255 sits at full white; the alpha is a random 0 to 0.99.
        child.GetComponent<Image>().color = new Color(255, 255, 255, Random.Range(0, 100) / 100f);
        float fallTime = Random.Range(poseMin, poseMax);
        child.transform.localScale = new Vector2(size, size);
     
        ca.pointAnimationList[0].playTime = fallTime;
        ca.angleAnimationList[0].playTime = angleTime;
        // The flake starts at startPos's height, shifted by up to wight to either side.
        child.transform.position = startPos.position+ new Vector3(Random.Range(-wight,wight), 0);
        ca.pointAnimationList[0].pointList[0] = child.transform.position;
        var groundPoint = GetPos(child.transform.position);
        // The end point takes its x from GetPos. Its y is the start height negated, minus 100,
        // because GetPos always returns y 0.
        ca.pointAnimationList[0].pointList[1] = new Vector3(groundPoint.x,groundPoint.y-child.transform.position.y-100,child.transform.position.z);
        child.gameObject.SetActive(true);
    }

    IEnumerator LoopCa()
    {
        while (true)
        {
            CreateCaItem();
            yield return WaitForUtils.WaitForSecondsRealtime(Random.Range(minTime, maxTime));
        }
    }

    Transform GetSnowItem()
    {
        Transform child = null;
        // The first inactive flake is reused, so the list grows only when every flake is active.
        for (int i = 0; i < snowItems.Count; i++)
        {
            if (!snowItems[i].gameObject.activeInHierarchy)
            {
                child = snowItems[i];
                break;
            }
        }
        if (child == null)
        {
            child = Instantiate(caItems, transform);
            snowItems.Add(child);
        }
        return child;
    }

    //通过y=kx+b计算
    Vector2 GetPos(Vector2 point)
    {
        // Solves y = kx + b through the point for b and returns where that line meets y = 0. With
        // k 2 at (10, 40), b is 20 and x is -10. With k 0, x is kept and the flake falls straight
        // down.
        float b = point.y - k * point.x;
        if (k==0) return new Vector2(point.x, 0);
        return new Vector2(-b / k, 0);
    }
}
