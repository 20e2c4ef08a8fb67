/*
 * Parses NTRIP request text. SplitServLinkData stores the request line and the upper-cased header
 * fields in a dictionary. GetItemInfo upper-cases the name it looks up, so lookups match those
 * keys whatever case the caller uses, and splits the value on spaces. GetUserPassInfo builds on
 * GetItemInfo to decode Basic credentials.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace NtripCaster
{
    /// <summary>
    /// NTRIP请求的解析：请求行和各个头部字段
    /// </summary>
    public static class NtripUtils
    {
        /// <summary>
        /// 把请求拆成请求行(键REQUEST)和头部行(键为大写的字段名)，遇到空行结束
        /// </summary>
        public static void SplitServLinkData(IDictionary<string, string> dicData, string strData)
        {
            // Accepts both CRLF and bare LF line endings.
            string[] lines = strData.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            dicData["REQUEST"] = lines[0].Trim();
            // Header parsing stops at the first blank line, so anything after the header block is
            // ignored. A header that appears twice keeps its last value.
            for (int i = 1; i < lines.Length && lines[i].Trim().Length > 0; i++)
            {
                int index = lines[i].IndexOf(':');
                // index > 0 skips lines with no colon and lines that start with one, which would
                // give an empty name. Only the first colon splits, so "Host: a:2101" keeps
                // "a:2101" as the value.
                if (index > 0)
                {
                    dicData[lines[i].Substring(0, index).Trim().ToUpper()] = lines[i].Substring(index + 1).Trim();
                }
            }
        }

        /// <summary>
        /// 返回字段值按空格拆开的各项，没有该字段时返回null
        /// </summary>
        public static string[] GetItemInfo(IDictionary<string, string> dicData, string name)
        {
            string value;
            if (!dicData.TryGetValue(name.ToUpper(), out value))
            {
                return null;
            }
            return value.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// 从Authorization: Basic字段取出"用户名:密码"，没有时返回null
        /// </summary>
        public static string GetUserPassInfo(IDictionary<string, string> dicData)
        {
            string[] auth = GetItemInfo(dicData, "Authorization");
            // Needs at least a scheme and a token. The scheme matches "Basic" in any letter case,
            // and words after the token are ignored.
            if (auth == null || auth.Length < 2 || !auth[0].Equals("Basic", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }
            // The token is decoded with the system default code page. A malformed Base64 token
            // throws FormatException instead of returning null.
            return Encoding.Default.GetString(Convert.FromBase64String(auth[1]));
        }
    }
}
