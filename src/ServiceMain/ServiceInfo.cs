/*
 * Data carriers that TCPCommunication passes to its event subscribers: log entries, node-online
 * details for the list and tree views, byte-count changes, GGA updates and a no-GGA notice.
 * DelayOverData goes the other way, into ClearServOffLine, to close timed-out nodes.
 */
using System;
using System.Net;

namespace NtripCaster.ServiceMain
{
    /// <summary>
    /// 日志条目：用户名和事件描述(调试数据时为收到的数据)
    /// </summary>
    public class LogDesc
    {
        public string userName;
        public string desc;

        public LogDesc(string userName, string desc)
        {
            this.userName = userName;
            this.desc = desc;
        }
    }

    /// <summary>
    /// 上线结点在列表中的信息
    /// </summary>
    public class ListViewItemInfo
    {
        public string userName;
        public RemoteNodeType flagType;
        /// <summary>
        /// Holds the node's mount point. For a base station this is also its name.
        /// </summary>
        public string owerServer;
        public IPEndPoint point;
        public DateTime dtime;
        /// <summary>
        /// NodeOnline does not set recvDataCount, IPPosition or ggaInfo, so they start at 0, empty
        /// and Unknow.
        /// </summary>
        public int recvDataCount;
        public string IPPosition = "";
        public string ComProt;
        public string ggaInfo = "";
        public PosState posState = PosState.Unknow;
    }

    /// <summary>
    /// 上线结点在树中的信息
    /// </summary>
    public class TreeNodeTypeInfo
    {
        public string userName;
        public RemoteNodeType flagType;
        public string mountPoint;
    }

    /// <summary>
    /// 收发数据量的变化
    /// </summary>
    public class DataCountChange
    {
        public string userName;
        /// <summary>
        /// RelayServData sets this to true for bytes received from a base station and false for
        /// bytes forwarded to a rover.
        /// </summary>
        public bool bIsRecv;
        /// <summary>
        /// The size of one read or one write, not a running total.
        /// </summary>
        public int dataCount;

        public DataCountChange(string userName, bool bIsRecv, int dataCount)
        {
            this.userName = userName;
            this.bIsRecv = bIsRecv;
            this.dataCount = dataCount;
        }
    }

    /// <summary>
    /// 移动站发来GGA时更新视图
    /// </summary>
    public class GGAChangeUpdateView
    {
        public string username;
        /// <summary>
        /// The size of the whole read that contained the GGA sentence, not the length of the
        /// sentence.
        /// </summary>
        public int dataCount;
        public string ggaData;
        public PosState posState;
    }

    /// <summary>
    /// 移动站数据中没有GGA
    /// </summary>
    public class GGAStateChange
    {
        public string username;
    }

    /// <summary>
    /// 超时的结点：kind 1为基站，2为移动站
    /// </summary>
    public class DelayOverData
    {
        public string userName;
        public string mountPoint;
        /// <summary>
        /// ClearServOffLine treats any value other than 1 as a rover.
        /// </summary>
        public int kind;

        public DelayOverData(string userName, string mountPoint, int kind)
        {
            this.userName = userName;
            this.mountPoint = mountPoint;
            this.kind = kind;
        }
    }
}
