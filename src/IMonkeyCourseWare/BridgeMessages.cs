/*
 * Defines the serializable messages that JsonUtility turns into JSON for the native bridge; Index
 * pairs each reply with its request.
 */
using System;

namespace IMonkeyCourseWare
{
    [Serializable]
    public class Request
    {
        public string API;
        public string Data;
        public int Index;
    }

    [Serializable]
    public class Response
    {
        public string API;
        public string Result;
        public int Index;
    }
}
