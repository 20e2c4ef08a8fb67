/*
 * Runs a real TCPCommunication on loopback ports found free in the constructor, and talks to it
 * over raw sockets as bases (SOURCE) and rovers (GET). Every event the service raises is collected
 * under a lock into one list. Tests pick events from it by type, waiting up to about five seconds
 * where an event comes from a service thread. Dispose stops the service, closes the clients, and
 * puts back the two password switches of the shared Setting. Expected log texts are read from the
 * language file under /Document/Service.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using NtripCaster.DBEntitySQLite;
using NtripCaster.ServiceMain;
using Xunit;

namespace NtripCaster.Tests
{
    /// <summary>
    /// The caster service on free loopback ports, with bases and rovers as TCP/UDP clients.
    /// </summary>
    public class ServiceTests : IDisposable
    {
        private readonly TCPCommunication service = new TCPCommunication();
        /// <summary>
        /// This is the process-wide Setting, so changes to it are seen by the service and by every
        /// later test.
        /// </summary>
        private readonly Setting setting = Setting.SingleSetting();
        private readonly int[] savedChecks;
        private readonly List<object> events = new List<object>();
        private readonly List<TcpClient> peers = new List<TcpClient>();
        private readonly int tcpPort, udpPort;

        public ServiceTests()
        {
            TestDb.Create();
            savedChecks = new[] { setting.bUseBasePassWord, setting.bUseRoverPassWord };
            // Handlers are attached before listening starts, so no early event is missed.
            service.RemoteNodeStateHandler += Add;
            service.DataChangeHandler += Add;
            service.CasterStateChangedHandler += Add;
            service.SetPosStateHandler += Add;
            service.debugDataHander += Add;
            service.ClearDataHandler += name => Add("clear:" + name);
            // Port 0 gets a free port from the system. It is released at once so the service can
            // bind it.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            tcpPort = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            using (UdpClient u = new UdpClient(0))
                udpPort = ((IPEndPoint)u.Client.LocalEndPoint).Port;
            service.KeepListen(tcpPort, udpPort);
        }

        public void Dispose()
        {
            service.Dispose();
            peers.ForEach(p => p.Close());
            setting.bUseBasePassWord = savedChecks[0];
            setting.bUseRoverPassWord = savedChecks[1];
        }

        /// <summary>
        /// Handlers run on service threads, so the list is locked both for adding and for reading.
        /// </summary>
        private void Add(object o) { lock (events) events.Add(o); }

        private List<T> Events<T>() { lock (events) return events.OfType<T>().ToList(); }

        private static void WaitFor(Func<bool> done)
        {
            // Polls every 50 ms for up to 100 tries, about five seconds, then asserts once more so
            // that a timeout fails the test.
            for (int i = 0; i < 100 && !done(); i++) Thread.Sleep(50);
            Assert.True(done());
        }

        private TcpClient Connect(string request)
        {
            TcpClient c = new TcpClient("127.0.0.1", tcpPort);
            // The five-second receive timeout keeps a missing reply from hanging the test; Read
            // then throws an IOException.
            c.ReceiveTimeout = 5000;
            peers.Add(c);
            Write(c, request);
            return c;
        }

        private static void Write(TcpClient c, string text)
        {
            byte[] data = Encoding.ASCII.GetBytes(text);
            c.GetStream().Write(data, 0, data.Length);
        }

        private static string Read(TcpClient c)
        {
            byte[] buf = new byte[4096];
            // One Read returns whatever has arrived, up to 4096 bytes. Zero bytes means the peer
            // closed the connection.
            return Encoding.ASCII.GetString(buf, 0, c.GetStream().Read(buf, 0, buf.Length));
        }

        /// <summary>Reads until the caster closes the connection.</summary>
        private static string ReadToEnd(TcpClient c)
        {
            string all = "", part;
            while ((part = Read(c)).Length > 0) all += part;
            return all;
        }

        private static string Basic(string userPass)
        {
            return "Authorization: Basic " + Convert.ToBase64String(Encoding.ASCII.GetBytes(userPass)) + "\r\n";
        }

        private TcpClient Base(string mountPoint = "M")
        {
            TcpClient b = Connect("SOURCE 1234 /" + mountPoint + "\r\nSource-Agent: NTRIP test\r\n\r\n");
            // An accepted base gets the caster's UDP port in front of the ICY reply, for example
            // "Port:50000 ICY 200 OK".
            Assert.Equal("Port:" + udpPort + " ICY 200 OK\r\n", Read(b));
            return b;
        }

        private TcpClient RoverV1(string mountPoint = "M")
        {
            TcpClient r = Connect("GET /" + mountPoint + " HTTP/1.0\r\nUser-Agent: NTRIP test\r\n\r\n");
            Assert.Equal("ICY 200 OK\r\n\r\n", Read(r));
            return r;
        }

        /// <summary>
        /// The body of an NTRIP 2.0 reply, once its header is checked: it ends in a blank line, no line
        /// starts with white space, and Date is in the RFC 1123 form.
        /// </summary>
        private static string Body(string reply)
        {
            int end = reply.IndexOf("\r\n\r\n");
            Assert.True(end > 0, reply);
            string[] head = reply.Substring(0, end).Split(new[] { "\r\n" }, StringSplitOptions.None);
            Assert.All(head, l => Assert.False(char.IsWhiteSpace(l[0]), l));
            DateTime.ParseExact(head.Single(l => l.StartsWith("Date:")).Substring(5).Trim(), "r", CultureInfo.InvariantCulture);
            return reply.Substring(end + 4);
        }

        private static string Text(string key)
        {
            return new XMLCulture().getSingleNodeValue("/Document/Service/" + key);
        }

        [Fact]
        public void BaseStreamReachesV1AndV2RoversAndIsReported()
        {
            TcpClient b = Base();
            TcpClient r1 = RoverV1();
            // u2 is not a stored user, yet the reply is 200 with an empty body.
            TcpClient r2 = Connect("GET /M HTTP/1.1\r\nNtrip-Version: Ntrip/2.0\r\n" + Basic("u2:p") + "\r\n");
            string ok = Read(r2);
            Assert.StartsWith("HTTP/1.1 200 OK", ok);
            Assert.Equal("", Body(ok));

            Write(b, "RTCM");
            Assert.Equal("RTCM", Read(r1));
            Assert.Equal("RTCM", Read(r2));

            // The send counts for both rovers arrive as one list of two entries, raised from a
            // service thread, so the test waits for them.
            WaitFor(() => Events<List<DataCountChange>>().Any(l => l.Count == 2));
            List<DataCountChange> sent = Events<List<DataCountChange>>().First(l => l.Count == 2);
            Assert.All(sent, d => Assert.False(d.bIsRecv));
            // A 1.0 rover without credentials is named by its own endpoint address and port, as
            // the caster sees them.
            string r1Name = r1.Client.LocalEndPoint.ToString();
            Assert.Equal(new[] { "M", r1Name, "u2" }, Events<ListViewItemInfo>().Select(i => i.userName));
            ListViewItemInfo v2 = Events<ListViewItemInfo>()[2];
            Assert.Equal(RemoteNodeType.client, v2.flagType);
            Assert.Equal("M", v2.owerServer);
            Assert.Equal("NTRIP 2.0", v2.ComProt);
            Assert.Equal(RemoteNodeType.Serv, Events<ListViewItemInfo>()[0].flagType);
            Assert.Equal("M", Events<TreeNodeTypeInfo>()[2].mountPoint);
            DataCountChange recv = Events<DataCountChange>().Single();
            // The base's receive is a single count of 4 bytes, the length of "RTCM".
            Assert.True(recv.bIsRecv && recv.userName == "M" && recv.dataCount == 4);
            Assert.Contains(Events<LogDesc>(), d => d.userName == "M" && d.desc == "RTCM");
            // One Online log each for the base and the two rovers.
            Assert.Equal(3, Events<LogDesc>().Count(d => d.desc == Text("Online")));
        }

        [Fact]
        public void RootRequestGetsSourceTableOfOnlineMountPoints()
        {
            Base("M");
            // GET / asks for the source table. The caster closes the connection after sending it,
            // so the whole reply is read.
            string table = ReadToEnd(Connect("GET / HTTP/1.0\r\n\r\n"));
            Assert.StartsWith("SOURCETABLE 200 OK", table);
            Assert.Contains("STR;M;M;", table);

            string table2 = ReadToEnd(Connect("GET / HTTP/1.1\r\nNtrip-Version: Ntrip/2.0\r\n\r\n"));
            string body = Body(table2);
            Assert.EndsWith("ENDSOURCETABLE\r\n", body);
            // Content-Length has to equal the body length. The reply is ASCII, so characters and
            // bytes agree.
            Assert.Equal(body.Length.ToString(), Regex.Match(table2, "Content-Length:(.*)\r\n").Groups[1].Value.Trim());
        }

        [Fact]
        public void UdpDatagramsFromBaseAddressReachRovers()
        {
            Base();
            TcpClient r = RoverV1();
            using (UdpClient u = new UdpClient())
                u.Send(Encoding.ASCII.GetBytes("UDP1"), 4, "127.0.0.1", udpPort);
            Assert.Equal("UDP1", Read(r));
        }

        [Fact]
        public void RoverGGAShowsFixStateAndStopStoresIt()
        {
            Base();
            TcpClient r = RoverV1();
            // Fix quality 4 means Fixed, as GGAStateMapsFixFieldAndRefusesOthers also shows.
            string gga = "$GPGGA,120000,2313.0,N,11342.0,E,4,10,1.0,10.0,M,0,M,,*5A";
            Write(r, gga + "\r\n");
            WaitFor(() => Events<GGAChangeUpdateView>().Count == 1);
            Assert.Equal(PosState.Fixed, Events<GGAChangeUpdateView>()[0].posState);
            Assert.Equal(gga, Events<GGAChangeUpdateView>()[0].ggaData);
            Write(r, "no position");
            // Text that is not GGA gives one state-change event.
            WaitFor(() => Events<GGAStateChange>().Count == 1);

            // The stop: connections close and the kept rows are written in the background.
            service.CloseService();
            service.InsertGGAData(true);
            Assert.Equal("", ReadToEnd(r));
            // The kept GGA row is waited for by polling the table until it holds one row.
            WaitFor(() => DBEntitySQLite.DBUtils.selectRecordsCount("select count(*) from GGAInfo;") == 1);
        }

        [Fact]
        public void BaseRefusalsGetTheirReplies()
        {
            setting.bUseBasePassWord = 1;
            string password = setting.BasePassword;
            // With base passwords on, a wrong password is refused and the connection closed.
            Assert.Equal("ERROR - Bad Password\r\n", ReadToEnd(Connect("SOURCE wrong /M\r\n\r\n")));
            Assert.StartsWith("Port:", Read(Connect("SOURCE " + password + " /M\r\n\r\n")));
            // A second base on a mount point already in use is refused, even with the right
            // password.
            Assert.Equal("ERROR - Already Connected\r\n", ReadToEnd(Connect("SOURCE " + password + " /M\r\n\r\n")));
            setting.bUseBasePassWord = 0;
            // A SOURCE line with neither password nor mount point is refused.
            Assert.Equal("ERROR - Mount Point Taken or Invalid\r\n", ReadToEnd(Connect("SOURCE\r\n\r\n")));
            string[] logs = Events<LogDesc>().Select(d => d.desc).ToArray();
            // The four log texts appear in the order of the connections above.
            Assert.Equal(new[] { Text("BadPassword"), Text("Online"), Text("Conflict"), Text("NoMountPoint") }, logs);
        }

        [Fact]
        public void RoverRefusalsGetTheirReplies()
        {
            // One valid user, and one whose limit time has already passed.
            Assert.True(new UserInfo { UserName = "u1", UserPassword = "p1", LimitTime = DateTime.Now.AddDays(1) }.InsertSingleUser());
            Assert.True(new UserInfo { UserName = "old", UserPassword = "p", LimitTime = DateTime.Now.AddDays(-1) }.InsertSingleUser());
            setting.bUseRoverPassWord = 1;
            Base();
            string v1Bad = ReadToEnd(Connect("GET /M HTTP/1.0\r\n" + Basic("u1:bad") + "\r\n"));
            Assert.StartsWith("HTTP/1.0 401 Unauthorized\r\n", v1Bad);
            Assert.Contains("WWW-Authenticate: Basic", v1Bad);
            Assert.StartsWith("HTTP/1.1 401 Unauthorized", ReadToEnd(Connect("GET /M HTTP/1.1\r\nNtrip-Version: Ntrip/2.0\r\n" + Basic("old:p") + "\r\n")));
            // A 1.0 rover asking for an unknown mount point gets an empty source table. The 2.0
            // rover below gets 404 Not Found instead.
            Assert.Equal("SOURCETABLE 200 OK\r\n\r\n", ReadToEnd(Connect("GET /X HTTP/1.0\r\n" + Basic("u1:p1") + "\r\n")));
            string v2NotFound = ReadToEnd(Connect("GET /X HTTP/1.1\r\nNtrip-Version: Ntrip/2.0\r\n" + Basic("u1:p1") + "\r\n"));
            Assert.StartsWith("HTTP/1.1 404 Not Found", v2NotFound);
            Assert.Equal("", Body(v2NotFound));
            Assert.Equal("ICY 200 OK\r\n\r\n", Read(Connect("GET /M HTTP/1.0\r\n" + Basic("u1:p1") + "\r\n")));
            // The first log is the base's Online and is skipped. Each refusal is logged under the
            // user name from the credentials.
            string[] logs = Events<LogDesc>().Skip(1).Select(d => d.userName + " " + d.desc).ToArray();
            Assert.Equal(new[] { "u1 " + Text("Unauthorized"), "old " + Text("Expired"), "u1 " + Text("NotFound"), "u1 " + Text("NotFound"), "u1 " + Text("Online") }, logs);
        }

        [Fact]
        public void IdleNodesAreClosedAndClearedFromViews()
        {
            TcpClient b = Base();
            TcpClient r = RoverV1();
            string rover = r.Client.LocalEndPoint.ToString();
            // The rover and the base are both reported as over their delay. Both connections
            // close, and each name gets a clear event and an Offline log.
            service.ClearServOffLine(new List<DelayOverData> { new DelayOverData(rover, "M", 2), new DelayOverData("M", "M", 1) });
            Assert.Equal("", ReadToEnd(r));
            Assert.Equal("", ReadToEnd(b));
            WaitFor(() => Events<string>().Count == 2);
            Assert.Contains("clear:M", Events<string>());
            Assert.Contains("clear:" + rover, Events<string>());
            Assert.Equal(2, Events<LogDesc>().Count(d => d.desc == Text("Offline")));
        }

        [Fact]
        public void RefusedListenCanStillBeClosed()
        {
            TCPCommunication second = new TCPCommunication();
            // This class's service already holds both ports, so listening fails. CloseService
            // still has to run on this object without throwing.
            Assert.Throws<SocketException>(() => second.KeepListen(tcpPort, udpPort));
            second.CloseService();
        }

        [Fact]
        public void DebugWindowShowsOnlyItsUsersData()
        {
            using (DebugData form = new DebugData("u1"))
            {
                // Reading Handle creates the window handle. The text arrives through the message
                // loop, so the loop below pumps messages until six characters are shown or about
                // one second passes.
                IntPtr handle = form.Handle;
                form.OnDebugData(new LogDesc("u1", "abc"));
                form.OnDebugData(new LogDesc("u2", "xyz"));
                form.OnDebugData(new LogDesc("u1", "def"));
                for (int i = 0; i < 50 && form.Controls[0].Text.Length < 6; i++)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
                // Only u1's data appears, in order; u2's data is ignored.
                Assert.Equal("abcdef", form.Controls[0].Text);
            }
        }
    }
}
