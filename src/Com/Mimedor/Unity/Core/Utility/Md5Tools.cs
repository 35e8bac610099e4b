/*
 * Produces MD5 digests as lowercase hex text and compares them with expected strings. The string
 * overload encodes as UTF-8 and the byte overload wraps the bytes in a MemoryStream. Both end in
 * the Stream overload, which does the hashing.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Com.Mimedor.Unity.Core.Utility
{
    public class Md5Tools
    {
        public static string ProcessMd5(Stream input)
        {
            using (var md5 = MD5.Create())
            {
                // Hashes from the stream's current position to its end; the 16 bytes become 32 hex
                // characters, two per byte via "x2".
                var hash = md5.ComputeHash(input);
                var sb = new StringBuilder();
                foreach (var b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// 将字符串转成md5值
        /// </summary>
        public static string ProcessMd5(string str)
        {
            return ProcessMd5(Encoding.UTF8.GetBytes(str));
        }

        /// <summary>
        /// 将bytes转成md5值
        /// </summary>
        public static string ProcessMd5(byte[] bytes)
        {
            using (var ms = new MemoryStream(bytes))
            {
                return ProcessMd5(ms);
            }
        }

        /// <summary>
        /// 检查读写的Md5值是否一致
        /// </summary>
        public static bool CheckMd5(Stream input, string md5)
        {
            // A null or empty expected value returns false without hashing. The comparison is
            // ordinal and case-sensitive, so an uppercase digest that contains letters won't
            // match.
            if (string.IsNullOrEmpty(md5))
                return false;
            return md5.Equals(ProcessMd5(input));
        }

        /// <summary>
        /// 检查读写的Md5值是否一致
        /// </summary>
        public static bool CheckMd5(string input, string md5)
        {
            if (string.IsNullOrEmpty(md5))
                return false;
            return md5.Equals(ProcessMd5(input));
        }

        /// <summary>
        /// 检查读写的Md5值是否一致
        /// </summary>
        public static bool CheckMd5(byte[] input, string md5)
        {
            if (string.IsNullOrEmpty(md5))
                return false;
            return md5.Equals(ProcessMd5(input));
        }
    }
}
