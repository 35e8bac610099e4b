/*
 * Log prints to the Unity console only when EternalGameObject.Instance exists and has isDebugLog
 * set. LogError reuses that check, then passes the message text to LogToFile, with a freshly
 * captured stack trace unless the caller opts out.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LogUtils
{
    //日志文件目录
    static string logErrorPath;
    
    //写入日志流
    static StreamWriter logWrite;

    public static void Log(object message)
    {
        // Checking Instance first means nothing prints before that object exists.
        if (EternalGameObject.Instance && EternalGameObject.Instance.isDebugLog) Debug.Log(message);
    }

    public static void LogError(object message,bool containStackTrace=true)
    {
        string content = message.ToString();
        if (EternalGameObject.Instance && EternalGameObject.Instance.isDebugLog) Log(message);
        if (containStackTrace)
            LogToFile(content,new System.Diagnostics.StackTrace().ToString(), LogType.Error);
        else
            LogToFile(content, null, LogType.Error);
    }

    public static void LogToFile(string condition,string stackTrace,LogType type)
    {
        // Empty messages, the listed network-failure phrases and any "HTTP/1.1" text reach the
        // else branch and return.
        if (!string.IsNullOrEmpty(condition) && condition.IndexOf("Request timeout") < 0 && condition.IndexOf("Unknown Error") < 0
            && condition.IndexOf("Cannot resolve destination host") < 0 && condition.IndexOf("Unable to complete SSL connection") < 0
            && condition.IndexOf("No Internet Connection") < 0 && condition.IndexOf("SSL CA certificate error") < 0 && condition.IndexOf("HTTP/1.1") < 0)
        {
            // _ProjectionParams in either the message or the trace also returns early.
            if (condition.IndexOf("_ProjectionParams") >= 0)
                return;
            if (!string.IsNullOrEmpty(stackTrace) && stackTrace.IndexOf("_ProjectionParams")>=0)
            {
                return;
            }
        }
        else
        {
            return;
        }
    }
}
