/*
 * Tests of the main window NtripCasterMain and of GGA parsing, reaching private members by
 * reflection. UseFreePorts and OnFreePorts point the window's static Setting at loopback ports
 * just found free and run the service through the toolbar handlers. Afterwards they restore the
 * ports and stop the service, so later tests are unaffected. Other tests feed the window's report
 * methods and the service's delegates directly. They check the tree, the list and the counters,
 * the hidden auto start when an argument is given, the shutdown that waits for pending database
 * writes, and the K/M/G carry of data counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using NtripCaster.DBEntitySQLite;
using NtripCaster.Interface;
using NtripCaster.ServiceMain;
using System.Windows.Forms;
using Xunit;

namespace NtripCaster.Tests
{
    public class MainWindowTests
    {
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Points the main window's shared Setting at free loopback ports; saved holds its
        /// bAutoStart, Port and UPort from before.
        /// </summary>
        private static Setting UseFreePorts(out int[] saved)
        {
            // The window keeps its Setting in a static field. The ConfigForm tests show that its
            // service listens on this Setting's ports, so changing them here moves every later
            // start onto them.
            Setting setting = (Setting)typeof(NtripCasterMain).GetField("setting", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            saved = new[] { setting.bAutoStart, setting.Port, setting.UPort };
            // Binding port 0 lets the system pick free ports. Both sockets are released before the
            // method returns, so the service can bind those ports.
            TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            using (UdpClient udp = new UdpClient(0))
            {
                setting.Port = ((IPEndPoint)tcp.LocalEndpoint).Port;
                setting.UPort = ((IPEndPoint)udp.Client.LocalEndPoint).Port;
            }
            tcp.Stop();
            return setting;
        }

        [Fact]
        public void MainWindowOpensWithStationTreeAndImages()
        {
            TestDb.Create();
            using (NtripCasterMain main = new NtripCasterMain(new string[0]))
            {
                main.Show();
                TreeView tree = Field<TreeView>(main, "tvStationType");
                Assert.Equal(3, tree.Nodes.Count);
                Assert.Equal(3, Field<ImageList>(main, "imgCasterList").Images.Count);
                Assert.Equal(14, Field<ListView>(main, "lvUserLogInfo").Columns.Count);
                main.Close();
                // After Close the tray icon no longer holds an image.
                Assert.Null(Field<NotifyIcon>(main, "ntiMinimize").Icon);
            }
        }

        [Fact]
        public void AnyArgumentStartsHiddenAndAutoStartsOnce()
        {
            TestDb.Create();
            int[] saved;
            Setting setting = UseFreePorts(out saved);
            // With auto start on and an argument given, the test expects the window to start the
            // service by itself.
            setting.bAutoStart = 1;
            bool visible = true, inTaskbar = true;
            int starts = 0;
            try
            {
                NtripCasterMain main = new NtripCasterMain(new string[] { "-s" });
                // The WinForms timer fires inside the loop of Application.Run. After 500 ms it
                // samples the window's state and closes the window, which ends Run.
                Timer timer = new Timer { Interval = 500 };
                timer.Tick += (o, e) =>
                {
                    timer.Stop();
                    visible = main.Visible;
                    inTaskbar = main.ShowInTaskbar;
                    // Each start attaches the service handlers once.
                    starts = Field<Delegate>(main.tcpCommunication, "CasterStateChangedHandler").GetInvocationList().Length;
                    main.Close();
                };
                timer.Start();
                // Run as Program runs it: under Mono that show raises Load again if Load recreated the
                // handle. CloseBoxes first takes the quits that earlier tests left queued.
                Ui.CloseBoxes(() => Application.Run(main));
                timer.Dispose();
            }
            finally
            {
                // These are restored even when the run fails, because the same Setting object is
                // shared by every later test.
                setting.bAutoStart = saved[0];
                setting.Port = saved[1];
                setting.UPort = saved[2];
            }
            Assert.False(visible);
            Assert.False(inTaskbar);
            Assert.Equal(1, starts);
        }

        private static ListViewItemInfo Rover(string name)
        {
            // A rover row for mount point M at a loopback endpoint.
            return new ListViewItemInfo { userName = name, flagType = RemoteNodeType.client, owerServer = "M", point = new IPEndPoint(IPAddress.Loopback, 1) };
        }

        private static TreeNodeTypeInfo Node(string name, RemoteNodeType type)
        {
            return new TreeNodeTypeInfo { userName = name, flagType = type, mountPoint = "M" };
        }

        /// <summary>
        /// Runs test on a shown main window over a fresh database and free ports; afterwards the
        /// service is stopped if still running and the ports are given back.
        /// </summary>
        private static void OnFreePorts(Action<NtripCasterMain> test)
        {
            TestDb.Create();
            int[] saved;
            Setting setting = UseFreePorts(out saved);
            NtripCasterMain main = new NtripCasterMain(new string[0]);
            try
            {
                main.Show();
                test(main);
            }
            finally
            {
                // A test may stop the service itself, so only a running service is stopped here,
                // with any boxes it shows closed.
                if (NtripCasterMain.bIsServicing)
                    Ui.CloseBoxes(() => Ui.Call(main, "tsStopService_Click", null, EventArgs.Empty));
                setting.Port = saved[1];
                setting.UPort = saved[2];
                main.Dispose();
            }
        }

        [Fact]
        public void RestartedServiceCountsEachGGAOnce()
        {
            OnFreePorts(main =>
            {
                // Start, stop and start again, each without a message box. After the restart, one
                // GGA report of 70 has to show as 70 in column 10 of the rover's row.
                foreach (string button in new[] { "tsBeginService_Click", "tsStopService_Click", "tsBeginService_Click" })
                    Assert.Empty(Ui.CloseBoxes(() => Ui.Call(main, button, null, EventArgs.Empty)));
                Delegate report = Field<Delegate>(main.tcpCommunication, "RemoteNodeStateHandler");
                // The delegate is the service's event field, invoked here as the service would
                // invoke it. The rover row has to exist before the GGA report names it.
                report.DynamicInvoke(Rover("r1"));
                report.DynamicInvoke(new GGAChangeUpdateView { username = "r1", dataCount = 70, ggaData = "$GPGGA", posState = PosState.Fixed });
                Assert.Equal("70", Field<ListView>(main, "lvUserLogInfo").Items["r1"].SubItems[10].Text);
            });
        }

        [Fact]
        public void ClosingWhileServingWaitsForTheLastEventAndGGAWrites()
        {
            OnFreePorts(main =>
            {
                Assert.Empty(Ui.CloseBoxes(() => Ui.Call(main, "tsBeginService_Click", null, EventArgs.Empty)));
                main.ProDetailsAddItem(new LogDesc("closer", "login"));
                // A pending GGA row is queued in the service's list, to be written when the
                // service stops.
                Field<List<IDBGetWriteStr>>(main.tcpCommunication, "ggaList").Add(new GGAInfo("closer", DateTime.Now, "$GPGGA"));
                // A slow database: the gate is held a moment, so the last writes end well after
                // the stop has started them.
                NtripCasterMain.autoEventSQlite.WaitOne();
                new System.Threading.Thread(() => { System.Threading.Thread.Sleep(300); NtripCasterMain.autoEventSQlite.Set(); }).Start();
                main.Close();
                // Close returned only after both the log row and the GGA row were written, even
                // though the gate was held for 300 ms.
                Assert.Single(new UserLog().SelectByUserName("closer"));
                Assert.Single(new GGAInfo().SelectByUNameAndDTime("closer", DateTime.Now.AddHours(-1), DateTime.Now.AddHours(1)));
            });
        }

        [Fact]
        public void DelayResetKeepsStateAndTimeoutClearsEveryNodeOfThatName()
        {
            TestDb.Create();
            NtripCasterMain main = new NtripCasterMain(new string[0]);
            // The flag is set by hand and no sockets are opened. It is static, so the finally
            // block clears it.
            NtripCasterMain.bIsServicing = true;
            try
            {
                main.Show();
                main.UserLogAddItem(Rover("r1"));
                // Mount point M as a server node, r1 twice as a client, and r2 once.
                foreach (TreeNodeTypeInfo node in new[] { Node("M", RemoteNodeType.Serv), Node("r1", RemoteNodeType.client), Node("r1", RemoteNodeType.client), Node("r2", RemoteNodeType.client) })
                    main.TreeViewAddNode(node);
                ListViewItem row = Field<ListView>(main, "lvUserLogInfo").Items["r1"];
                string state = row.SubItems[7].Text;
                // DifDelaySet2o puts column 8 back to 0 and leaves the state in column 7
                // unchanged.
                row.SubItems[8].Text = "6";
                main.DifDelaySet2o("r1");
                Assert.Equal(new[] { state, "0" }, new[] { row.SubItems[7].Text, row.SubItems[8].Text });

                // Clearing r1 removes both of its client nodes: under the rover group at index 1
                // and under mount point M in group 0. Only r2 is left.
                main.ClearDataOnView("r1");
                TreeView tree = Field<TreeView>(main, "tvStationType");
                Assert.Equal(new[] { "r2" }, tree.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Equal(new[] { "r2" }, tree.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));

                // Two rows past the timeout: each tick clears both.
                main.UserLogAddItem(Rover("r1"));
                main.UserLogAddItem(Rover("r2"));
                ListView list = Field<ListView>(main, "lvUserLogInfo");
                foreach (ListViewItem item in list.Items)
                    item.SubItems[8].Text = "1000";
                // One call of the callback, run as the delay timer would run it, removes both
                // rows.
                main.DifDelayCallBack(null);
                Assert.Empty(list.Items);
            }
            finally
            {
                NtripCasterMain.bIsServicing = false;
                main.Dispose();
            }
        }

        [Fact]
        public void DataCountCarriesAt1024PerTier()
        {
            TestDb.Create();
            using (NtripCasterMain main = new NtripCasterMain(new string[0]))
            {
                // Worked cases. Below 1024 the count simply adds: 1000 + 23 = 1023. Reaching 1024
                // carries one K and leaves 0. 2049 gives 2(K)1, because 2049 = 2*1024 + 1. A full
                // lower tier carries up through M to G.
                Assert.Equal("1023", main.updateSendOrRecvDataCount("1000", 23));
                Assert.Equal("1(K)0", main.updateSendOrRecvDataCount("1023", 1));
                Assert.Equal("5(K)7", main.updateSendOrRecvDataCount("5(K)3", 4));
                Assert.Equal("2(K)1", main.updateSendOrRecvDataCount("0", 2049));
                Assert.Equal("1(M)0(K)0", main.updateSendOrRecvDataCount("1023(K)1023", 1));
                Assert.Equal("1(G)0(M)0(K)0", main.updateSendOrRecvDataCount("1023(M)1023(K)1023", 1));
                Assert.Equal("1(G)0(M)0(K)5", main.updateSendOrRecvDataCount("1(G)0(M)0(K)2", 3));
            }
        }

        [Fact]
        public void GGAStateMapsFixFieldAndRefusesOthers()
        {
            // The fix quality is the seventh comma-separated field: 4 gives Fixed, 5 Float, 0
            // NoPos, 1 NoDif and 9 InPos.
            Assert.Equal(PosState.Fixed, GGAAnalysis.getGGAState("$GPGGA,120000,3100.0,N,12100.0,E,4,12,0.8,10.0,M,0,M,1,0000*6A"));
            Assert.Equal(PosState.Float, GGAAnalysis.getGGAState("\r\n$GNGGA,120000,3100.0,N,12100.0,E,5,12"));
            Assert.Equal(PosState.NoPos, GGAAnalysis.getGGAState("$GPGGA,,,,,,0,,"));
            Assert.Equal(PosState.NoDif, GGAAnalysis.getGGAState("$GPGGA,,,,,,1"));
            Assert.Equal(PosState.InPos, GGAAnalysis.getGGAState("$GPGGA,,,,,,9"));
            // An empty field, too few fields, a sentence other than GGA, or text before the $ all
            // give Unknow. A leading CR LF is accepted, and so is the GN talker.
            Assert.Equal(PosState.Unknow, GGAAnalysis.getGGAState("$GPGGA,,,,,,,"));
            Assert.Equal(PosState.Unknow, GGAAnalysis.getGGAState("$GPGGA,1,2"));
            Assert.Equal(PosState.Unknow, GGAAnalysis.getGGAState("$GPRMC,120000,A,3100.0,N,12100.0,E,4"));
            Assert.Equal(PosState.Unknow, GGAAnalysis.getGGAState("x$GPGGA,,,,,,4"));
        }
    }
}
