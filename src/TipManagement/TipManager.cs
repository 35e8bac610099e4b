using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace TipManagement
{
    /// <summary>
    /// Shows a message above everything on the page canvas. A tip with a time closes after
    /// it; an alert with time 0 stays until it is tapped. callback runs when the tip closes.
    /// </summary>
    public class TipManager : MonoBehaviour
    {
        private static TipManager instance;

        public static TipManager Instance
        {
            get
            {
                if (!instance)
                {
                    GameObject obj = new GameObject(typeof(TipManager).Name);
                    instance = obj.AddComponent<TipManager>();
                    DontDestroyOnLoad(obj);
                }
                return instance;
            }
        }

        /// <summary>
        /// Seconds a simple tip stays when no time is given.
        /// </summary>
        public const float SimpleTipTime = 2f;

        public void OpenTip(TipType type, string message, float time = SimpleTipTime, Action callback = null)
        {
            Debug.Log($"{type}: {message}");
            Transform parent = PageManager.Instance ? PageManager.Instance.transform : transform;
            GameObject tip = new GameObject(type.ToString(), typeof(RectTransform));
            tip.transform.SetParent(parent, false);
            tip.AddComponent<Image>().color = new Color(0, 0, 0, 0.6f);
            GameObject label = new GameObject("Text", typeof(RectTransform));
            label.transform.SetParent(tip.transform, false);
            label.AddComponent<Text>().text = message;
            tip.transform.SetAsLastSibling();

            void Close()
            {
                if (!tip) return;
                Destroy(tip);
                callback?.Invoke();
            }
            if (time > 0)
                StartCoroutine(CloseLater(time, Close));
            else
                UGUIEventListener.Get(tip).onClick = go => Close();
        }

        private IEnumerator CloseLater(float time, Action close)
        {
            yield return WaitForUtils.WaitForSecond(time);
            close();
        }
    }
}
