/*
 * Singleton that counts frames per elapsed second and, when IsShow is set, uses OnGUI to draw that
 * count and a frame-time spread value in red at the screen's top-left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.Mimedor.Unity.Core.Utility
{
    public class DisplayFPS : XSingleton<DisplayFPS>
    {
        public bool IsShow;

        public int showFps;
        public float fpsS2;
        private int fpsRecord = 0;

        private float recordTime = 0f;

        private List<float> deltaTimeList = new List<float>(30);

        private GUIStyle fontStyle;

        protected override void Update()
        {
            base.Update();
            recordTime += Time.deltaTime;
            fpsRecord++;
            deltaTimeList.Add(Time.deltaTime);
            // showFps is at least 1 here because fpsRecord is incremented before this check, so
            // 1/showFps is finite.
            if (recordTime >= 1)
            {
                showFps = fpsRecord;
                recordTime = 0f;
                fpsRecord = 0;
                float fRec = 1.0f / showFps;
                double sumS2 = 0;
                for (int i = 0; i < deltaTimeList.Count; i++)
                {
                    sumS2 += Math.Pow(deltaTimeList[i] - fRec, 2);
                }

                // Mean squared deviation of each frame's delta from the ideal 1/showFps. Sixty
                // frames of exactly 1/60 s give 0, while uneven frames raise it; the result is
                // rounded to five decimals.
                fpsS2 = (float)Math.Round(sumS2 / showFps, 5);
                deltaTimeList.Clear();
            }
        }

        void Start()
        {
            fontStyle = new GUIStyle();
            fontStyle.normal.background = null;
            fontStyle.normal.textColor = new Color(1.0f, 0.0f, 0.0f, 1.0f);
            fontStyle.alignment = TextAnchor.MiddleLeft;
            fontStyle.fontSize = 30;
        }

        void OnGUI()
        {
            if (IsShow)
            {
                GUI.Label(new Rect(0.0f, 0.0f, 300, 300), string.Format("FPS:{0},{1}", showFps, fpsS2), fontStyle);
            }
        }
    }
}
