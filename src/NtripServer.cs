/*
 * Holds one received connection request as a dictionary of its fields. The dictionary is filled
 * once, at construction, by NtripUtils.SplitServLinkData.
 */
using System;
using System.Collections.Generic;

namespace NtripCaster
{
    /// <summary>
    /// 基站(数据源)连接请求的基类，保存解析后的请求字段
    /// </summary>
    public class NtripServer
    {
        public IDictionary<string, string> strIDicdata { get; set; }

        /// <summary>
        /// 基站发送数据所用的UDP端口
        /// </summary>
        public int UdpPort { get; set; }

        public NtripServer(String strRecvLinkData)
        {
            // A fresh dictionary per request. Its keys are REQUEST plus the upper-cased header
            // names.
            strIDicdata = new Dictionary<string, string>();
            NtripUtils.SplitServLinkData(strIDicdata, strRecvLinkData);
        }
    }
}
