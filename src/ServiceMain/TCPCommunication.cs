/*
 * Runs the caster. A listener thread accepts TCP connections and starts one thread per connection,
 * and that thread's first read decides whether the peer is a base station or a rover. Base
 * stations register by mount point, and their data, whether from TCP or from UDP datagrams, is
 * copied to every rover on the same mount point. All threads share the nodes list under nodeLock,
 * while rover GGA sentences are buffered under ggaLock and flushed to the database each minute.
 * KeepListen must run before CloseService. Events report state out of the class and are raised on
 * these worker threads.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using NtripCaster.BLL;
using NtripCaster.DBEntitySQLite;
using NtripCaster.Interface;

namespace NtripCaster.ServiceMain
{
    /// <summary>
    /// 差分服务：监听基站和移动站的连接，把基站数据转发给同一挂载点的移动站
    /// </summary>
    public class TCPCommunication
    {
        #region 委托及事件
        public delegate void CasterStateChanged(LogDesc desc);
        public delegate void RemoteNodeStateChanged(object o);
        public delegate void ClearViewData(string userName);
        public delegate void DataChange(object o);
        public delegate void SetPosState(GGAStateChange ggaState);
        public delegate void DebugDataEventHander(object o);

        /// <summary>
        /// 上线、下线、拒绝等事件
        /// </summary>
        public event CasterStateChanged CasterStateChangedHandler;
        /// <summary>
        /// 结点上线(ListViewItemInfo,TreeNodeTypeInfo)、基站收到数据(DataCountChange)、移动站GGA(GGAChangeUpdateView)
        /// </summary>
        public event RemoteNodeStateChanged RemoteNodeStateHandler;
        /// <summary>
        /// 结点下线
        /// </summary>
        public event ClearViewData ClearDataHandler;
        /// <summary>
        /// 发给移动站的数据量(List of DataCountChange)
        /// </summary>
        public event DataChange DataChangeHandler;
        /// <summary>
        /// 移动站数据中没有GGA
        /// </summary>
        public event SetPosState SetPosStateHandler;
        /// <summary>
        /// 各结点收到的数据(LogDesc)
        /// </summary>
        public event DebugDataEventHander debugDataHander;
        #endregion

        /// <summary>
        /// 在线结点
        /// </summary>
        private class Node
        {
            /// <summary>
            /// Set only after login. For a base station it is the mount point; for a rover it is
            /// the user name, or the remote endpoint text when the request had none.
            /// </summary>
            public string name;
            public string mountPoint;
            public RemoteNodeType type;
            public TcpClient tcp;
            /// <summary>
            /// Writes to a rover's stream lock the Node object itself, so a relayed block and the
            /// login reply never interleave.
            /// </summary>
            public NetworkStream stream;
            public IPEndPoint point;
            /// <summary>
            /// Set only for rovers. Base-station nodes leave it null.
            /// </summary>
            public NtripClient client;
        }

        /// <summary>
        /// Read at each login for the base and rover password switches and the base password.
        /// </summary>
        private Setting setting = Setting.SingleSetting();
        private XMLCulture xmlCulture;
        private TcpListener listener;
        private UdpClient udpClient;
        private System.Threading.Timer ggaTimer;
        /// <summary>
        /// Set only after both sockets have opened in KeepListen. Dispose checks it so that
        /// CloseService runs only after a successful start.
        /// </summary>
        private bool bIsServicing = false;
        /// <summary>
        /// Handed to each accepted base station's request object through SetUdpPort before its OK
        /// reply is built.
        /// </summary>
        private int udpPort;

        private readonly object nodeLock = new object();
        /// <summary>
        /// Holds only logged-in nodes. Every find, add and remove takes nodeLock, and CloseService
        /// swaps in a new list instead of clearing this one.
        /// </summary>
        private List<Node> nodes = new List<Node>();

        private readonly object ggaLock = new object();
        /// <summary>
        /// InsertGGAData swaps this for an empty list under ggaLock, so the database write runs
        /// outside the lock while rovers keep adding.
        /// </summary>
        private List<IDBGetWriteStr> ggaList = new List<IDBGetWriteStr>();

        public TCPCommunication()
        {
            xmlCulture = new XMLCulture();
        }

        /// <summary>
        /// 开始监听TCP连接和UDP数据
        /// </summary>
        public void KeepListen(int tcpPort, int udpPort)
        {
            this.udpPort = udpPort;
            listener = new TcpListener(IPAddress.Any, tcpPort);
            listener.Start();
            udpClient = new UdpClient(udpPort);
            // A bind failure on either port throws before this line, which leaves the flag false
            // so Dispose skips CloseService.
            bIsServicing = true;
            StartThread(AcceptLoop, listener);
            // Each loop ends only when its socket is closed and the blocking call throws.
            StartThread(UdpLoop, udpClient);
            //每分钟把GGA写入数据库
            ggaTimer = new System.Threading.Timer(o => InsertGGAData(false), null, 60 * 1000, 60 * 1000);
        }

        /// <summary>
        /// 关闭监听和所有连接，只关KeepListen已打开的部分
        /// </summary>
        public void CloseService()
        {
            // The loops never read this flag. They end through exceptions from the closed sockets.
            bIsServicing = false;
            ggaTimer?.Dispose();
            // Requires KeepListen to have run, because listener is used without a null check.
            listener.Stop();
            udpClient?.Close();
            List<Node> all;
            lock (nodeLock)
            {
                // The list is swapped under the lock and the sockets are closed outside it. Each
                // connection thread then fails its read, finds its node already gone from the new
                // list, and so raises no Offline event.
                all = nodes;
                nodes = new List<Node>();
            }
            foreach (Node node in all)
            {
                node.tcp.Close();
            }
        }

        public void Dispose()
        {
            // The first call clears bIsServicing, so later calls do nothing.
            if (bIsServicing)
            {
                CloseService();
            }
        }

        /// <summary>
        /// 关闭超时的结点，kind 1为基站，2为移动站
        /// </summary>
        public void ClearServOffLine(List<DelayOverData> list)
        {
            // Nodes are only closed here, not removed. Each node's own connection thread sees its
            // read fail, removes the node and raises the Offline event.
            lock (nodeLock)
            {
                foreach (DelayOverData data in list)
                {
                    RemoteNodeType type = data.kind == 1 ? RemoteNodeType.Serv : RemoteNodeType.client;
                    foreach (Node node in nodes)
                    {
                        // All three fields must match, so a rover with the same name on another
                        // mount point stays connected. Every matching node is closed, not just the
                        // first.
                        if (node.type == type && node.name == data.userName && node.mountPoint == data.mountPoint)
                        {
                            node.tcp.Close();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 把缓存的GGA写入数据库
        /// </summary>
        public void InsertGGAData(bool onBackground)
        {
            List<IDBGetWriteStr> list;
            // Swapping under the lock means GGA sentences arriving during the database write go
            // into the fresh list. The minute timer passes false, so its writes use InsertMuti on
            // the timer thread.
            lock (ggaLock)
            {
                list = ggaList;
                ggaList = new List<IDBGetWriteStr>();
            }
            GGAInfoBLL ggaInfoBLL = new GGAInfoBLL();
            if (onBackground)
                ggaInfoBLL.InsertMutiOnBackGround(list);
            else
                ggaInfoBLL.InsertMuti(list);
        }

        #region 监听
        private static void StartThread(ParameterizedThreadStart start, object o)
        {
            Thread thread = new Thread(start);
            // Background threads do not keep the process alive when the application exits.
            thread.IsBackground = true;
            thread.Start(o);
        }

        private void AcceptLoop(object o)
        {
            TcpListener tcpListener = (TcpListener)o;
            try
            {
                while (true)
                {
                    // AcceptTcpClient blocks until a client connects, or until listener.Stop makes
                    // it throw, which ends the loop. Each accepted client gets its own thread.
                    StartThread(HandleConnection, tcpListener.AcceptTcpClient());
                }
            }
            catch (Exception)
            {
                //监听已关闭
            }
        }

        /// <summary>
        /// 基站从其地址发来的UDP数据
        /// </summary>
        private void UdpLoop(object o)
        {
            UdpClient udp = (UdpClient)o;
            try
            {
                while (true)
                {
                    IPEndPoint remote = null;
                    byte[] data = udp.Receive(ref remote);
                    Node serv;
                    lock (nodeLock)
                    {
                        // A datagram is matched to a logged-in base station by sender IP address
                        // only; the port is ignored. If several base stations share an address the
                        // first one in the list wins, and datagrams from unknown addresses are
                        // dropped.
                        serv = nodes.Find(n => n.type == RemoteNodeType.Serv && n.point.Address.Equals(remote.Address));
                    }
                    if (serv != null)
                    {
                        RelayServData(serv, data, data.Length);
                    }
                }
            }
            catch (Exception)
            {
                //UDP已关闭
            }
        }

        /// <summary>
        /// 一个连接：第一个请求决定是基站还是移动站
        /// </summary>
        private void HandleConnection(object o)
        {
            // The node joins nodes only when login succeeds, so relays and lookups ignore it until
            // then.
            Node node = new Node();
            node.tcp = (TcpClient)o;
            node.stream = node.tcp.GetStream();
            node.point = (IPEndPoint)node.tcp.Client.RemoteEndPoint;
            try
            {
                byte[] buffer = new byte[4096];
                // Only the first read, up to 4096 bytes, is parsed as the request. Nothing waits
                // for the blank line that ends the header.
                int count = node.stream.Read(buffer, 0, buffer.Length);
                string request = Encoding.Default.GetString(buffer, 0, count);
                NtripServer1_0 serv = new NtripServer1_0(request);
                bool bOnline;
                // The text is first tested as a base-station request. Otherwise it is parsed again
                // as a rover request, as version 2.0 when CheckVersion returns 2.0 and as 1.0 for
                // any other value.
                if (serv.IsServRequest())
                {
                    bOnline = AcceptServ(node, serv);
                }
                else
                {
                    node.client = NtripClient.CheckVersion(request) == 2.0f
                        ? (NtripClient)new NtripClient2_0(request) : new NtripClient1_0(request);
                    // A request that is neither a base-station nor a rover request is closed
                    // without any reply, because the && skips AcceptClient.
                    bOnline = node.client.IsClientRequest() && AcceptClient(node);
                }
                // Every false result comes before the node is added to nodes, so the removal step
                // below is not needed on this path.
                if (!bOnline)
                {
                    node.tcp.Close();
                    return;
                }
                // Each later read follows the role fixed at login: base-station reads are relayed
                // as raw bytes, and rover reads are decoded as text to look for GGA. A read of 0
                // bytes means the peer closed and ends the loop.
                while ((count = node.stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    if (node.type == RemoteNodeType.Serv)
                        RelayServData(node, buffer, count);
                    else
                        RecvClientData(node, Encoding.Default.GetString(buffer, 0, count), count);
                }
            }
            catch (Exception ex) when (ex is IOException || ex is ObjectDisposedException || ex is SocketException)
            {
                //连接已断开
            }
            catch (Exception ex)
            {
                // Any other exception is logged here, including one thrown by an event handler
                // raised on this thread, and the connection is then closed like a normal
                // disconnect.
                RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace);
            }
            bool bRemoved;
            lock (nodeLock)
            {
                // Remove returns false if CloseService already swapped the list or the node never
                // logged in. As a result Offline is raised at most once, and only for a node that
                // was online.
                bRemoved = nodes.Remove(node);
            }
            node.tcp.Close();
            if (bRemoved)
            {
                ClearDataHandler?.Invoke(node.name);
                AddLog(node.name, "Offline");
            }
        }

        /// <summary>
        /// 基站登录，成功时返回true
        /// </summary>
        private bool AcceptServ(Node node, NtripServer1_0 serv)
        {
            string mountPoint = serv.GetMountPoint();
            string logName = mountPoint ?? node.point.ToString();
            NtripErrorCode eCode = NtripErrorCode.OK;
            // Checks run in order: password, then mount point, then conflict. The password check
            // is on only when bUseBasePassWord is exactly 1.
            if (setting.bUseBasePassWord == 1 && serv.GetServPassword() != setting.BasePassword)
            {
                eCode = NtripErrorCode.Unauthorized;
                AddLog(logName, "BadPassword");
            }
            else if (string.IsNullOrEmpty(mountPoint))
            {
                eCode = NtripErrorCode.NotFound;
                AddLog(logName, "NoMountPoint");
            }
            else
            {
                lock (nodeLock)
                {
                    // The duplicate check and the add share one lock, so of two base stations
                    // racing for the same mount point only one is added. The other gets Conflict.
                    if (nodes.Exists(n => n.type == RemoteNodeType.Serv && n.mountPoint == mountPoint))
                    {
                        eCode = NtripErrorCode.Conflict;
                    }
                    else
                    {
                        node.name = mountPoint;
                        node.mountPoint = mountPoint;
                        node.type = RemoteNodeType.Serv;
                        nodes.Add(node);
                    }
                }
                if (eCode == NtripErrorCode.Conflict)
                    AddLog(logName, "Conflict");
            }
            // Error replies are sent here and false is returned, after which HandleConnection
            // closes the socket.
            if (eCode != NtripErrorCode.OK)
            {
                Send(node, serv.SetSendServDataError(eCode));
                return false;
            }
            serv.SetUdpPort(udpPort);
            NodeOnline(node, "NTRIP 1.0");
            Send(node, serv.SetSendServDataOK());
            return true;
        }

        /// <summary>
        /// 移动站登录，成功时返回true
        /// </summary>
        private bool AcceptClient(Node node)
        {
            NtripClient client = node.client;
            string mountPoint = client.GetMountPoint();
            string userName = client.GetUserName();
            string logName = userName ?? node.point.ToString();
            // A request with no mount point is sent the source table of the mount points online at
            // this moment and is then disconnected.
            if (string.IsNullOrEmpty(mountPoint))
            {
                List<string> listMountPoint = new List<string>();
                lock (nodeLock)
                {
                    foreach (Node n in nodes)
                    {
                        if (n.type == RemoteNodeType.Serv)
                            listMountPoint.Add(n.mountPoint);
                    }
                }
                AddLog(logName, "SourceTable");
                Send(node, client.GetSourceTable(listMountPoint));
                return false;
            }
            if (setting.bUseRoverPassWord == 1)
            {
                // With rover passwords on, a missing user name, an unknown user or a wrong
                // password gives Unauthorized, and an account whose LimitTime has passed gives
                // Expired. Both send the same Unauthorized reply and differ only in the log key.
                UserInfo user = userName == null ? null : UserInfo.SelectUserByName(userName);
                string refuse = null;
                if (user == null || user.UserPassword != client.GetClientPassword())
                    refuse = "Unauthorized";
                else if (user.LimitTime < DateTime.Now)
                    refuse = "Expired";
                if (refuse != null)
                {
                    string response = client.GetResponseInvalid(NtripErrorCode.Unauthorized);
                    // NTRIP 1.0 rovers get a second response from GetSecdResponseAsUnauth appended
                    // to the first.
                    if (client is NtripClient1_0)
                        response += client.GetSecdResponseAsUnauth(mountPoint);
                    AddLog(logName, refuse);
                    Send(node, response);
                    return false;
                }
            }
            bool bFound;
            lock (nodeLock)
            {
                // A rover can attach only to a mount point whose base station is online now. Later
                // relays match rovers by mount-point text, so a base station that reconnects on
                // the same mount point feeds the rovers already attached.
                bFound = nodes.Exists(n => n.type == RemoteNodeType.Serv && n.mountPoint == mountPoint);
            }
            if (!bFound)
            {
                AddLog(logName, "NotFound");
                Send(node, client.GetResponseInvalid(NtripErrorCode.NotFound));
                return false;
            }
            // Several rovers may share this name, and ClearServOffLine closes every one that also
            // matches the mount point.
            node.name = logName;
            node.mountPoint = mountPoint;
            node.type = RemoteNodeType.client;
            NodeOnline(node, client is NtripClient2_0 ? "NTRIP 2.0" : "NTRIP 1.0");
            //先回复再转发数据
            lock (node)
            {
                // The node's lock is held while the node is added and the OK reply is sent.
                // RelayServData locks the same node before writing, so it waits until the reply is
                // out and correction data never comes before the response.
                lock (nodeLock)
                {
                    nodes.Add(node);
                }
                Send(node, client.GetResponseValid());
            }
            return true;
        }
        #endregion

        #region 数据处理
        /// <summary>
        /// 基站数据转发给此挂载点的所有移动站
        /// </summary>
        private void RelayServData(Node serv, byte[] data, int count)
        {
            // Runs on the base station's connection thread for TCP data and on the UDP thread for
            // datagrams, so one base station can be relayed from two threads at once.
            RemoteNodeStateHandler?.Invoke(new DataCountChange(serv.name, true, count));
            SendDebugData(serv.name, Encoding.Default.GetString(data, 0, count));
            List<Node> clients;
            lock (nodeLock)
            {
                // Rovers are copied out under nodeLock so the writes happen without holding it. A
                // rover added after this snapshot misses this block.
                clients = nodes.FindAll(n => n.type == RemoteNodeType.client && n.mountPoint == serv.mountPoint);
            }
            List<DataCountChange> listChange = new List<DataCountChange>();
            foreach (Node client in clients)
            {
                try
                {
                    lock (client)
                    {
                        // If the write to a disconnected rover throws, that rover is skipped and
                        // not counted.
                        client.stream.Write(data, 0, count);
                    }
                    listChange.Add(new DataCountChange(client.name, false, count));
                }
                catch (Exception)
                {
                    //移动站已断开，由其读线程处理
                }
            }
            // One event carries every successful write for this block. It is raised only when at
            // least one rover received the data.
            if (listChange.Count > 0)
                DataChangeHandler?.Invoke(listChange);
        }

        /// <summary>
        /// 移动站发来的数据：有GGA时更新定位状态并缓存
        /// </summary>
        private void RecvClientData(Node node, string data, int count)
        {
            SendDebugData(node.name, data);
            // A read with no GGA sentence raises SetPosStateHandler and stores nothing. A read
            // with one updates the view with its position state and buffers the sentence with the
            // current time for the next database flush.
            string gga = node.client.GetGGAData(data);
            if (gga == null)
            {
                GGAStateChange ggaState = new GGAStateChange();
                ggaState.username = node.name;
                SetPosStateHandler?.Invoke(ggaState);
                return;
            }
            GGAChangeUpdateView ggaView = new GGAChangeUpdateView();
            ggaView.username = node.name;
            ggaView.dataCount = count;
            ggaView.ggaData = gga;
            ggaView.posState = GGAAnalysis.getGGAState(gga);
            RemoteNodeStateHandler?.Invoke(ggaView);
            lock (ggaLock)
            {
                ggaList.Add(new GGAInfo(node.name, DateTime.Now, gga));
            }
        }

        private void SendDebugData(string userName, string data)
        {
            debugDataHander?.Invoke(new LogDesc(userName, data));
        }

        private static void Send(Node node, string text)
        {
            // Encodes with the system default code page, the same one used to decode requests. A
            // write failure throws to the caller.
            byte[] data = Encoding.Default.GetBytes(text);
            node.stream.Write(data, 0, data.Length);
        }

        /// <summary>
        /// 结点上线：加入列表和树，记录日志
        /// </summary>
        private void NodeOnline(Node node, string comProt)
        {
            ListViewItemInfo itemInfo = new ListViewItemInfo();
            itemInfo.userName = node.name;
            itemInfo.flagType = node.type;
            itemInfo.owerServer = node.mountPoint;
            itemInfo.point = node.point;
            itemInfo.dtime = DateTime.Now;
            itemInfo.ComProt = comProt;
            TreeNodeTypeInfo treeInfo = new TreeNodeTypeInfo();
            treeInfo.userName = node.name;
            treeInfo.flagType = node.type;
            treeInfo.mountPoint = node.mountPoint;
            // The list item is raised first and the tree item second, then the Online log entry.
            RemoteNodeStateHandler?.Invoke(itemInfo);
            RemoteNodeStateHandler?.Invoke(treeInfo);
            AddLog(node.name, "Online");
        }

        /// <summary>
        /// 按语言文件/Document/Service下的键记录事件
        /// </summary>
        private void AddLog(string userName, string key)
        {
            // The event text is looked up from the language file on each call. For example, key
            // "Offline" reads /Document/Service/Offline.
            CasterStateChangedHandler?.Invoke(new LogDesc(userName, xmlCulture.getSingleNodeValue("/Document/Service/" + key)));
        }
        #endregion
    }
}
