/*
 * Runs the caster's main window: starting the service attaches handlers to a TCPCommunication
 * instance, sets the shared bIsServicing flag, starts a 2-second inactivity timer and a 60-second
 * log-write timer, and begins listening on the configured TCP and UDP ports. Events raised by
 * TCPCommunication are marshalled onto the UI thread with Invoke or BeginInvoke. On that thread
 * they keep one row per connected node in lvUserLogInfo, keyed by user name, a tree of base
 * stations and clients, and a running event log in lvProcDetails. Log rows are written to the
 * database in batches through UserLogBLL, tracked by two counters that mark how far the list has
 * been written. Stopping reverses the sequence and flushes pending log and GGA data in the
 * background, and the closing handler waits on two completion flags before the window goes away.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using System.Xml.XPath;

using NtripCaster.BLL;
using NtripCaster.DBEntitySQLite;
using NtripCaster.Interface;
using NtripCaster.Properties;
using NtripCaster.ServiceMain;


namespace NtripCaster
{
	/// <summary>
	/// Summary description for NtripCaster.
	/// </summary>

	public partial class NtripCasterMain : System.Windows.Forms.Form
	{
		/// <summary>
		/// Shared across instances; most view handlers below return early while it is false, so
		/// events still arriving after a stop are dropped.
		/// </summary>
		public static bool bIsServicing = false; //当前服务器状态
		/// <summary>
		/// Single shared settings object; Port, UPort, WebPort, BaseTimeOut and bAutoStart are read
		/// from it here.
		/// </summary>
		protected static Setting setting = Setting.SingleSetting(); //服务器设置

		//Sqlite连接的创建是必须同步的和顺序的。但是下面的委托形成异步执行，数据库连接创建  
		//插入数据库中必须是同步的。可以用作访问数据库的同步变量
		public static AutoResetEvent autoEventSQlite = new AutoResetEvent(true);

		#region 委托
		/// <summary>
		/// 列表加入条目
		/// </summary>
		/// <param name="desc">日志条目</param>
		public delegate void ProAddItem(LogDesc desc);
		/// <summary>
		/// 在线列表里添加条目
		/// </summary>
		/// <param name="o">UserLog</param>
		public delegate void LWAddItem(object o);
		/// <summary>
		/// 树结构里添加结点
		/// </summary>
		/// <param name="o">源列表</param>
		public delegate void TWAddNote(object o);
		/// <summary>
		/// 传送数据数量变化
		/// </summary>
		/// <param name="o">参数</param>
		public delegate void DataChanged(object o);

		/// <summary>
		/// 在数据断开时，将要去除掉
		/// </summary>
		/// <param name="MountPoint">需要去除掉的参考站挂载点</param>
		public delegate void ClearData(string MountPoint);
		/// <summary>
		/// Signature used by DifDelaySet2o to re-enter itself on the UI thread.
		/// </summary>
		public delegate void DifChange2o(string strUserName);

		/// <summary>
		/// 调试数据委托
		/// </summary>
		/// <param name="o">参数</param>
		public delegate void DebugDataEventHander(object o);

		/// <summary>
		/// 基站在线时间委托
		/// </summary>
		/// <param name="o">参数</param>
		public delegate void DifDelayTimerDel(object o);

		/// <summary>
		/// Signature used by UpdateGGAView to re-enter itself on the UI thread.
		/// </summary>
		public delegate void UpdateGGAInfo(object o);
		#endregion
		#region 组件定义
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.MenuStrip menuStrip1;
		private System.Windows.Forms.ToolStripMenuItem 服务ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 管理ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem 工具ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem tlsAbout;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tsBeginService;
		private System.Windows.Forms.ToolStripButton tsStopService;

		private System.Windows.Forms.ToolStripButton tsConfigManager;
		private System.Windows.Forms.ToolStripButton tsAccountQuery;
		private System.Windows.Forms.ToolStripButton tsLogQuery;
		private System.Windows.Forms.ToolStripButton tsGGAQuery;
		private System.Windows.Forms.ToolStripMenuItem 服务ToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem msBeginService;
		private System.Windows.Forms.ToolStripMenuItem msStopService;
		private System.Windows.Forms.ToolStripMenuItem msExitService;
		private System.Windows.Forms.ToolStripMenuItem 管理ToolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem 工具ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem 帮助ToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem msConfigManager;
		private System.Windows.Forms.ToolStripMenuItem msAccountManager;
		private System.Windows.Forms.ToolStripMenuItem msLogQuery;
		private System.Windows.Forms.ToolStripMenuItem msGGAQuery;
        private System.Windows.Forms.ToolStripMenuItem msAbout;
		private System.Windows.Forms.ToolStripButton tsAbout;
		/// <summary>
		/// Index 0 is the client icon and index 1 the server icon, matching the ImageIndex values
		/// set in UserLogAddItem and TreeViewAddNode.
		/// </summary>
		private System.Windows.Forms.ImageList imgCasterList;
		private System.Windows.Forms.NotifyIcon ntiMinimize;
		private System.Windows.Forms.ContextMenuStrip cmsMinimize;

		private SplitContainer spcHorizental;
		/// <summary>
		/// TreeViewAddNode addresses the roots by position: root 0 holds base stations and root 1
		/// holds every client.
		/// </summary>
		private DoubleBufTreeView tvStationType;
		private SplitContainer spcVertical;
		/// <summary>
		/// One row per connected node, keyed by user name through the item Name.
		/// </summary>
		private DoubleBufListView lvUserLogInfo;
		private ColumnHeader lwcOrderNumber;
		private ColumnHeader lwcUserName;
		private ColumnHeader lwcOwerServer;
		private ColumnHeader lwcSocket;
		private ColumnHeader lwcDataType;
		private ColumnHeader lwcLogTime;
		private ColumnHeader lwcCurrentPosition;
		private ColumnHeader lwcLocateState;
		private ColumnHeader lwcDifLater;
		private ColumnHeader lwcSendData;
		private ColumnHeader lwcReceiveData;
		private ColumnHeader lwcFirewareVersion;
		private ColumnHeader lwcIPAddress;
		private ColumnHeader lwcComProtocol;
		/// <summary>
		/// Event log shown to the user; removeProItem trims it and WriteLogInfo writes it to the
		/// database in batches.
		/// </summary>
		private DoubleBufListView lvProcDetails;
		private ColumnHeader lwc2order;
		private ColumnHeader lwc2Time;
		private ColumnHeader UserName;
		private ColumnHeader lwc2Content;
		private ToolStripMenuItem tsmiShow;
		private ToolStripMenuItem tsmiHide;
		private ToolStripMenuItem tsmiExit;
		#endregion
		/// <summary>
		/// Set only when at least one command-line argument was given, otherwise null;
		/// NtripCasterMain_Load tests it to decide whether to hide the window.
		/// </summary>
		private String[] args;      //程序参数
		#region 动态增加的列表项临时代码，公共属性
		protected XMLCulture xmlCulture;
		#region 动态加入的条目
		/// <summary>
		/// Separate running serial numbers for base-station rows and client rows in lvUserLogInfo;
		/// both go back to zero when the service stops.
		/// </summary>
		private int lwFlgServCount = 0;
		private int lwFlgClientCount = 0;

		/// <summary>
		/// lwProCount counts rows added to lvProcDetails, and lwProWritedCount counts how many
		/// leading rows were already handed to the database, so indices from lwProWritedCount up to
		/// lwProCount are pending. removeProItem lowers both by the number of rows it drops, which
		/// keeps them valid as list indices.
		/// </summary>
		private int lwProCount = 0;
		private int lwProWritedCount = 0;
		/// <summary>
		/// Serial shown in the first log column; removeProItem does not lower it, so visible
		/// numbers keep rising while old rows are dropped.
		/// </summary>
		private int lwProItemCount = 0;
		/// <summary>
		/// 更新基站延时数据
		/// </summary>
		public System.Threading.Timer DifDelayTimer;
		/// <summary>
		/// 用户登录信息计时器
		/// </summary>
		private System.Threading.Timer timerUserLogWrite;
		#endregion
		#endregion

		/// <summary>
		/// Created on each start and stopped with stopTransfer on each stop.
		/// </summary>
		DBTransfer dbTransfer;

		/// <summary>
		/// 调试数据委托
		/// </summary>
		public DebugDataEventHander debugDataHander;
		/// <summary>
		/// 是否最后一个日志已经添加进入队列
		/// </summary>
		public bool bIsLastInsertULogComp;
		/// <summary>
		/// 最后一个GGA是否已经添加成功
		/// </summary>
		public bool bIsLastGGAInsertComp;

		/// <summary>
		/// TCP通信
		/// </summary>
		public TCPCommunication tcpCommunication;

		#region 函数实现
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="args">命令行参数</param>
		public NtripCasterMain(string[] args)
		{
			try
			{
				InitializeComponent();

				//让ListView的Item为FullRowSelect
				this.lvUserLogInfo.FullRowSelect = true;

				//设置服务未启动
				msStopService.Enabled = false;
				// Start begins enabled and stop disabled; ReverseEnable only toggles each item, so
				// it depends on this starting pairing.
				tsStopService.Enabled = false;

				// Lives as long as the form: handlers are attached on each start, detached on each
				// stop, and the instance is disposed in OnClosed.
				tcpCommunication = new TCPCommunication();

				//设置在退出登录日志时不是在插入
				bIsLastInsertULogComp = true;
				// True means no final flush is outstanding; tsStopService_Click sets both to false
				// before flushing, and the closing handler waits until both are true again.
				bIsLastGGAInsertComp = true;

                // Any argument at all starts the caster hidden: it is kept out of the taskbar here
                // and hidden after Load.
                if (args.Length > 0)
                {
                    this.args = args;
                    this.ShowInTaskbar = false;
                }
                // Supplies localised message and position-state text, looked up by path keys such
                // as those under /Document/Main.
                xmlCulture = new XMLCulture();
            }
            catch (Exception)
            {
            }
        }
		/// <summary>
		/// Called once per start, before bIsServicing is set and listening begins.
		/// RemoteNodeStateHandler fans out to four handlers, and each one tests the runtime type of
		/// its argument, so a single raised object updates only the view it belongs to.
		/// </summary>
		private void SuscribeEvent()
		{
			//在启动时增加了响应处理函数
			tcpCommunication.CasterStateChangedHandler +=
				new TCPCommunication.CasterStateChanged(ProDetailsAddItem);
			tcpCommunication.RemoteNodeStateHandler +=
				new TCPCommunication.RemoteNodeStateChanged(UserLogAddItem);
			tcpCommunication.RemoteNodeStateHandler +=
				new TCPCommunication.RemoteNodeStateChanged(TreeViewAddNode);

			//加入数量变化处理 
			tcpCommunication.RemoteNodeStateHandler +=
				new TCPCommunication.RemoteNodeStateChanged(this.SetSingleDataCount);
			//GGA共用了数量统计的函数
			tcpCommunication.RemoteNodeStateHandler +=
				new TCPCommunication.RemoteNodeStateChanged(UpdateGGAView);

			tcpCommunication.ClearDataHandler +=
				new TCPCommunication.ClearViewData(ClearDataOnView);

			//多次数据接受完毕后增加统计代码
			tcpCommunication.DataChangeHandler +=
				new TCPCommunication.DataChange(SetMutiDataCount);

			//在插入日志列表完成后调用
			UserLogBLL.InsertMutiCompHandler +=
				new UserLogBLL.InsertMutiCompleted(ChangeLastInsertState);

			// Both insert-completion handlers detach themselves after flipping their flag at the
			// end of a stop, which is why StopSubscribeEvent does not remove them.
			GGAInfoBLL.InsertMutiCompHandler +=
				new GGAInfoBLL.InsertMutiComp(ChangeLastGGAInsertState);
			this.tcpCommunication.SetPosStateHandler +=
				new TCPCommunication.SetPosState(SetNoPosState);
		}//--SuscribeEvent()
		/// <summary>
		/// Mirrors SuscribeEvent, removing equal delegates (same method, same target), so the next
		/// start does not add a second copy of each handler. It runs at the end of
		/// tsStopService_Click, after the final flushes have been requested.
		/// </summary>
		private void StopSubscribeEvent()
		{
			//在启动时增加了响应处理函数
			tcpCommunication.CasterStateChangedHandler -=
				new TCPCommunication.CasterStateChanged(ProDetailsAddItem);
			tcpCommunication.RemoteNodeStateHandler -=
				new TCPCommunication.RemoteNodeStateChanged(UserLogAddItem);
			tcpCommunication.RemoteNodeStateHandler -=
				new TCPCommunication.RemoteNodeStateChanged(TreeViewAddNode);
			//加入数量变化处理 
			tcpCommunication.RemoteNodeStateHandler -=
				new TCPCommunication.RemoteNodeStateChanged(this.SetSingleDataCount);
			tcpCommunication.RemoteNodeStateHandler -=
				new TCPCommunication.RemoteNodeStateChanged(UpdateGGAView);

			tcpCommunication.ClearDataHandler -=
				new TCPCommunication.ClearViewData(ClearDataOnView);
			//多次数据接受完毕后增加统计代码
			tcpCommunication.DataChangeHandler -=
				new TCPCommunication.DataChange(SetMutiDataCount);
			//设置基站为无定位状态
			this.tcpCommunication.SetPosStateHandler -=
				new TCPCommunication.SetPosState(SetNoPosState);
		}//--StopSubscribeEvent()
		/// <summary>
		/// 在列表中增加条目，表现用户相关的信息
		/// </summary>
		/// <param name="o">相关对象</param>
		public void UserLogAddItem(Object o)
		{
			// The same event also carries tree and count objects meant for the other subscribers;
			// only ListViewItemInfo is handled here.
			if ((!(o is ListViewItemInfo)) || !bIsServicing)
				return;

			// When raised off the UI thread, the call is re-posted with a blocking Invoke, and the
			// second pass takes the else branch.
			if (lvUserLogInfo.InvokeRequired)
			{
				LWAddItem lwAddItem = new LWAddItem(UserLogAddItem);
				this.Invoke(lwAddItem, new Object[] { o });
			}
			else
			{
				ListViewItemInfo user = o as ListViewItemInfo;

				// Removing any row with the same key first means a node that reconnects gets a
				// fresh row instead of a duplicate; RemoveByKey does nothing when no row matches.
				lvUserLogInfo.Items.RemoveByKey(user.userName);

				// A flagType of Serv marks a base station. Every other value is shown as a receiver.
				if (user.flagType == RemoteNodeType.Serv)
				{
					// Column layout used by every SubItems index in this class: 0 serial, 1 user
					// name, 2 owner server, 3 remote port, 4 data type, 5 login time, 6 GGA text,
					// 7 position state, 8 seconds since last traffic, 9 sent total, 10 received
					// total, 11 firmware, 12 address and location, 13 protocol. Base rows leave
					// columns 6 and 7 blank.
					System.Windows.Forms.ListViewItem lvItemServ =
						new System.Windows.Forms.ListViewItem
						(
						new string[] {
					(++lwFlgServCount).ToString(),
					user.userName,
					user.owerServer,
					user.point.Port.ToString(),
					"", user.dtime.ToString(), "", "",
					"0","0",user.recvDataCount.ToString(),
					"",
					string.Format("{0} {1}",user.point.Address.ToString(),user.IPPosition),
					user.ComProt
						}
						);
					lvItemServ.Name = user.userName;
					// Blue is also how DifDelayCallBack tells base rows from client rows, so this
					// colour carries meaning beyond display.
					lvItemServ.ForeColor = Color.Blue;
					lvItemServ.ImageIndex = 1;
					lvItemServ.StateImageIndex = 1;

					lvUserLogInfo.Items.Add(lvItemServ);
					lvItemServ.EnsureVisible();
				}
				else
				{
					System.Windows.Forms.ListViewItem lvItemClient =
						new System.Windows.Forms.ListViewItem
						(
						new string[] {
					(++lwFlgClientCount).ToString(),
					user.userName,
					user.owerServer,
					user.point.Port.ToString(),
					"",
					user.dtime.ToString(),
					user.ggaInfo,//GGA全串
					getPosSate(user.posState),
					"0",
					"0",user.recvDataCount.ToString(),
					"",
					string.Format("{0} {1}",user.point.Address.ToString(),user.IPPosition),
					user.ComProt
						}
						);

					// Red marks every non-base row; image 0 is the client icon.
					lvItemClient.ForeColor = Color.Red;
					lvItemClient.Name = user.userName;
					lvItemClient.ImageIndex = 0;
					lvItemClient.StateImageIndex = 0;

					lvUserLogInfo.Items.Add(lvItemClient);
					lvItemClient.EnsureVisible();
				}
			}
		}

		public string getPosSate(PosState posState)
		{
			// Returns the localised description of the fix state, used for column 7.
			return this.xmlCulture.getPosDesr(posState);
		}
		/// <summary>
		/// 在程序执行中产生信息时，在列表中实时显示并存盘
		/// </summary>
		/// <param name="logDesc">日志简单描述</param>
		public void ProDetailsAddItem(LogDesc logDesc)
		{
			// No type test is needed here because the delegate is typed to LogDesc.
			if ((!bIsServicing))
				return;

			// Tests lvUserLogInfo rather than lvProcDetails; both controls belong to the same UI
			// thread, so either gives the same answer.
			if (lvUserLogInfo.InvokeRequired)
			{
				ProAddItem proItem = new ProAddItem(ProDetailsAddItem);
				this.Invoke(proItem, new Object[] { logDesc });
			}
			else
			{
				DateTime time = System.DateTime.Now;

				// lwProCount tells the write path how many rows exist, while lwProItemCount only
				// drives the visible serial.
				System.Threading.Interlocked.Increment(ref lwProCount);
				lwProItemCount++;

				System.Windows.Forms.ListViewItem lvSubItem =
					new System.Windows.Forms.ListViewItem
					(new string[] {
									  lwProItemCount.ToString(),
									  time.ToString(),
									  logDesc.userName,//用户名
                                      logDesc.desc
								  }
					);

				//设置显示的颜色
				lvSubItem.ForeColor = Color.DarkGray;
				lvProcDetails.Items.Add(lvSubItem);
				lvSubItem.EnsureVisible();
			}
		}//--ProDetailsAddItem(ListViewItemInfo user)

		/// <summary>
		/// 在树形目录中增加基站或移动站点
		/// </summary>
		/// <param name="o">示例对象</param>
		public void TreeViewAddNode(Object o)
		{
			//屏蔽掉在服务关闭时继续触发的添加基站行为
			if ((!(o is TreeNodeTypeInfo)) || !bIsServicing)
				return;

			if (tvStationType.InvokeRequired)
			{
				TWAddNote twAddNote = new TWAddNote(TreeViewAddNode);
				this.Invoke(twAddNote, new Object[] { o });
			}
			else
			{
				TreeNodeTypeInfo user = o as TreeNodeTypeInfo;

				// Text and Name are both the user name; ClearNodesByName later matches on Text.
				TreeNode node = new TreeNode(user.userName);

				//用户名
				node.Name = user.userName;
                //客户端
                if (user.flagType == RemoteNodeType.client)
				{
					// A client is added under root 1 and, as a clone, under the base-station node
					// in root 0 whose Name equals its mount point, so one client appears twice.
					// Only the first matching base gets the copy, and with no match the client
					// appears only under root 1.
					node.ImageIndex = 0;
					node.SelectedImageIndex = 0;
					node.ForeColor = Color.Red;

					//将结点数据增加到所有节点中
					tvStationType.Nodes[1].Nodes.Add(node);
					//根据挂载点增加用户信息
					foreach (TreeNode child in tvStationType.Nodes[0].Nodes)
					{
						if (child.Name.Equals(user.mountPoint))
						{
							// The clone is needed because a TreeNode can belong to only one parent
							// collection at a time.
							child.Nodes.Add((TreeNode)node.Clone());
							break;
						}
					}
				}//--end if  user instanceof ClientInfo

				else if (user.flagType == RemoteNodeType.Serv)
				{
					// Base stations go straight under root 0; flag types other than client and
					// Serv add no node.
					node.ImageIndex = 1;
					node.SelectedImageIndex = 1;
					node.ForeColor = Color.Blue;

					//设置基站列表
					tvStationType.Nodes[0].Nodes.Add(node);
				}
			}
		}//--InsertNewNodeEvent()
		#region 数据发送接受数量变化统计
		/// <summary>
		/// Uses a blocking Invoke without an InvokeRequired test; when already on the UI thread,
		/// Invoke runs the delegate directly.
		/// </summary>
		public void SetSingleDataCount(object o)
		{
			if (!(o is DataCountChange)
				|| !NtripCasterMain.bIsServicing)
				return;
			this.Invoke(new DataChanged(ChangeDataCount), new object[] { o });
		}
		//根据批量数据接受驱动相应函数
		public void SetMutiDataCount(object o)
		{
			if (!(o is List<DataCountChange>)
			   || !NtripCasterMain.bIsServicing)
				return;
			// BeginInvoke queues the whole batch and returns at once, so the thread that reported
			// many counts does not wait for the list to update.
			this.BeginInvoke(new DataChanged(ChangeMutiDataCount), new object[] { o });
		}
		public void ChangeMutiDataCount(object o)
		{
			List<DataCountChange> cdcList = o as List<DataCountChange>;

			// The type test in SetMutiDataCount guarantees a list here.
			foreach (DataCountChange cdc in cdcList)
				ChangeDataCount(cdc);
		}
		public void ChangeDataCount(object o)
		{
			DataCountChange nModifyItem = o as DataCountChange;
			int index;
			// Received totals live in column 10 and sent totals in column 9.
			if (nModifyItem.bIsRecv)
				index = 10;
			else
				index = 9;
			int listIndex;
			//当前不存在此用户
			if ((listIndex = lvUserLogInfo.Items.IndexOfKey(nModifyItem.userName))
				== -1)
				return;
			// Users with no row are skipped by the IndexOfKey test above.
			ListViewItem lvItem = lvUserLogInfo.Items[listIndex];
			lvItem.SubItems[index].Text =
				updateSendOrRecvDataCount(lvItem.SubItems[index].Text, nModifyItem.dataCount);
			// Any traffic resets the inactivity counter that DifDelayCallBack advances, which
			// keeps the row from timing out.
			lvItem.SubItems[8].Text = "0";
		}
		/// <summary>
		/// 根据GGA数据更新视图信息
		/// </summary>
		/// <param name="o">GGA改变是返回的类型</param>
		public void UpdateGGAView(object o)
		{
			// Unlike the other RemoteNodeStateHandler subscribers, there is no bIsServicing test
			// here.
			if (!(o is GGAChangeUpdateView))
				return;
			//当前php，会有延时问题，导致在初始化时显示blank

			if (lvUserLogInfo.InvokeRequired)
			{
				UpdateGGAInfo updateGGA = new UpdateGGAInfo(UpdateGGAView);
				this.Invoke(updateGGA, new object[] { o });
			}
			else
			{
				GGAChangeUpdateView ggaVu = o as GGAChangeUpdateView;

				int listIndex;
				//不存在对于的条目
				if ((listIndex = lvUserLogInfo.Items.IndexOfKey(ggaVu.username))
					== -1)
					return;

				ListViewItem lvItem = lvUserLogInfo.Items[listIndex];
				//接受数据增加
				lvItem.SubItems[10].Text = updateSendOrRecvDataCount(lvItem.SubItems[10].Text, ggaVu.dataCount);

				// GGA traffic is counted as received data; then the raw GGA sentence and the
				// localised fix-state text replace columns 6 and 7, and the inactivity counter is
				// reset.
				lvItem.SubItems[6].Text = ggaVu.ggaData;
				//通过当前的POSState进行读取数据库获取描述信息
				lvItem.SubItems[7].Text = this.getPosSate(ggaVu.posState);
				lvItem.SubItems[8].Text = "0";
			}
		}
		/// <summary>
		/// 粗略定位用户为不定位状态
		/// </summary>
		/// <param name="ggaState"></param>
		public void SetNoPosState(GGAStateChange ggaState)
		{
			// All the work is inside the marshalled delegate, so the update takes effect only when
			// this is called from a thread other than the UI thread.
			if (this.InvokeRequired)
			{
				MethodInvoker methodInvoker = delegate()
										{
											int listIndex;
											//不存在对于的条目
											if ((listIndex = lvUserLogInfo.Items.IndexOfKey(ggaState.username))
												== -1)
												return;

											ListViewItem lvItem = lvUserLogInfo.Items[listIndex];
											//接受数据增加
											lvItem.SubItems[7].Text = xmlCulture.getSingleNodeValue("/Document/Main/PosState/NoPosition");
											lvItem.SubItems[6].Text = "";
										};
				this.Invoke(methodInvoker);
			}
		}
		/// <summary>
		/// 在原有数据基础上增加数据量
		/// </summary>
		/// <param name="strDataCount">原有的数据字符串</param>
		/// <param name="nNewDataCount">需要增加的数据个数</param>
		/// <returns>增加以后的数据字符串</returns>
		public string updateSendOrRecvDataCount(string strDataCount, int nNewDataCount)
		{
			// The text holds a byte total split into 1024-based units, written highest first as
			// G(G)M(M)K(K)bytes, for example "1(G)2(M)3(K)4"; a plain number means under 1 KB.
			// Parsing starts at the (K) marker and moves left, each time taking the digits between
			// the next marker and the one found before it.
			int data, kilo, mega, giga;
			data = 0; kilo = 0; mega = 0; giga = 0;

			// Trace for "5(M)3(K)10": (K) is at index 5, so bytes = "10"; (M) is at index 1, so
			// kilo = Substring(4, 1) = "3"; there is no (G), so mega = "5".
			int pos = strDataCount.IndexOf("(K)");
			int pos0 = 0;
			//存有(k)数据
			if (pos != -1)
			{
				data = int.Parse(strDataCount.Substring(pos + 3));
				pos0 = pos;

				//存在(m)数据
				pos = strDataCount.IndexOf("(M)");
				if (pos != -1)
				{
                    kilo = int.Parse(strDataCount.Substring(pos+3,pos0-pos-3));
					pos0 = pos;

					//存在(g)数据
					pos = strDataCount.IndexOf("(G)");
					if (pos != -1)
					{
                        mega = int.Parse(strDataCount.Substring(pos + 3, pos0 - pos - 3));
						pos0 = pos;
						giga = int.Parse(strDataCount.Substring(0, pos0));
					}
					else
					{
						mega = int.Parse(strDataCount.Substring(0, pos0));
						pos0 = 0;
					}
				}
				else
				{
					kilo = int.Parse(strDataCount.Substring(0, pos0));
					pos0 = 0;
				}
			}
			else
			{
				// Without any marker, the whole text is the byte count, as with the initial "0"
				// written by UserLogAddItem.
				data = int.Parse(strDataCount.Substring(0));
				pos0 = 0;
			}
			//处理新数据增加
			data += nNewDataCount;
			// Carries upward unit by unit: "1(K)1000" plus 100 gives 1100 bytes, so kilo becomes 2
			// and bytes 76, returned as "2(K)76". Giga is never folded further.
			if (data >= 1024)
			{
				kilo += data / 1024;
				data %= 1024;
				if (kilo >= 1024)
				{
					mega += kilo / 1024;
					kilo %= 1024;
					if (mega >= 1024)
					{
						giga += mega / 1024;
						mega %= 1024;
					}
				}
			}

			// Units above the highest non-zero one are omitted, while lower zero units are kept,
			// so the result parses back the same way.
			if (giga != 0)
				return string.Format("{0}(G){1}(M){2}(K){3}", giga, mega, kilo, data);
			else if (mega != 0)
				return string.Format("{0}(M){1}(K){2}", mega, kilo, data);
			else if (kilo != 0)
				return string.Format("{0}(K){1}", kilo, data);
			else
				return string.Format("{0}", data);
		}
		/// <summary>
		/// 结构Freeze时，启动计时器检查延时时间
		/// </summary>
		/// <param name="o">NULL</param>
		public void DifDelayCallBack(object o)
		{
			//在主线程中对列表进行修改操作
			if (lvUserLogInfo.InvokeRequired)
			{
				// Timer callbacks arrive on a pool thread and are marshalled to the UI thread.
				// Exceptions from that Invoke, including one for a form already disposed while
				// closing, are written to the log file so they do not escape on the timer thread.
				try
				{
					DifDelayTimerDel difDelayDel
						= new DifDelayTimerDel(DifDelayCallBack);
					this.Invoke(difDelayDel, new object[] { o });
				}
				catch (ObjectDisposedException ex)
				{ RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace); }
				catch (Exception ex)
				{ RecvToFile.writeLogFile(ex.Message + ":" + ex.GetType().ToString() + "\n" + ex.StackTrace); }
			}
			else
			{
				// Rows past the timeout are collected and passed to TCPCommunication in one call
				// after the scan.
				List<DelayOverData> list = new List<DelayOverData>();

				// Iterates over a copy because ClearDataOnView removes rows from the live
				// collection during this loop.
				foreach (ListViewItem lvItem in new System.Collections.ArrayList(lvUserLogInfo.Items))
				{
					String dif = lvItem.SubItems[8].Text.Trim();
					// int.Parse relies on column 8 always holding digits; every writer in this
					// class stores "0" or a number.
					int nDelay = int.Parse(dif);
					//更新基站的活动时间
					nDelay += 2;
					lvItem.SubItems[8].Text = nDelay.ToString();

					//超过超时时间，则清除此站点
					if (nDelay > setting.BaseTimeOut)
					{
						// The row colour decides the kind: a base station is reported with its own
						// name twice and type 1, a client with its name, owner server and type 2.
						if (lvItem.ForeColor == Color.Blue)      //基站 
						{
                            list.Add(new DelayOverData(lvItem.SubItems[1].Text, lvItem.SubItems[1].Text, 1));
                            ClearDataOnView(lvItem.SubItems[1].Text);
						}
						else                                     //移动站 
						{
                            list.Add(new DelayOverData(lvItem.SubItems[1].Text, lvItem.SubItems[2].Text, 2));
                            ClearDataOnView(lvItem.SubItems[1].Text);
						}
					}//--if 超时
				}//--foreach 判断是否超时
				//延时给TCPCom添加Item
				if(list.Count > 0)
					tcpCommunication.ClearServOffLine(list);
			}//--if InvokeRequired
		}//--DifDelayCallBack(object stateObj)
		/// <summary>
		/// 在信息反馈后，设置基站的BaseDelay为0
		/// </summary>
		/// <param name="strUserName">基站的名称</param>
		public void DifDelaySet2o(string strUserName)
		{
			if (lvUserLogInfo.InvokeRequired)
			{
				DifChange2o difChange2o = new DifChange2o(DifDelaySet2o);
				this.Invoke(difChange2o, new object[] { strUserName });
			}
			else
			{
				// Find compares only item Names, which UserLogAddItem sets to the user name,
				// because searchAllSubItems is false.
				ListViewItem[] listViewItemAry =
					lvUserLogInfo.Items.Find(strUserName, false);

				foreach (ListViewItem lvItem in listViewItemAry)
				{
					lvItem.SubItems[8].Text = "0";
				}//for

			}//if lwUserLogInfo.InvokeRequired
		}//--DifDelaySet2o(string strUserName)
		/// <summary>
		/// 在基站下线后，将此基站的所有数据移除
		/// </summary>
		/// <param name="strMountPoint"></param>
		public void ClearDataOnView(string strMountPoint)
		{
			// The argument is compared against the user-name column and node text. Removing a
			// base-station node from root 0 also drops the client copies beneath it, while those
			// clients keep their root-1 nodes and list rows.
			if (lvUserLogInfo.InvokeRequired || tvStationType.InvokeRequired)
			{
				ClearData delClearDataOnView = new ClearData(ClearDataOnView);
				this.Invoke(delClearDataOnView, new object[] { strMountPoint });
			}
			else
			{
				foreach (ListViewItem listviewItem in lvUserLogInfo.Items)
				{
					//挂载点名称与此关闭的点相同
					if (listviewItem.SubItems[1].Text.Equals(strMountPoint))
					{
						// Only the first matching row is removed, and leaving the loop at once
						// also stops enumerating a collection that has just changed.
						lvUserLogInfo.Items.Remove(listviewItem);
						//循环退出
						break;
					}
				}

				//在基站和移动站结点中依次删除
				foreach (TreeNode node in tvStationType.Nodes)
				{
					ClearNodesByName(strMountPoint, node);
				}
			}
		}//--ClearDataOnView(string strMountPoint)
		/// <summary>
		/// 递归删除节点中的内容
		/// </summary>
		/// <param name="strMountPoint">挂载点的名称</param>
		/// <param name="node">子节点</param>
		public void ClearNodesByName(string strMountPoint, TreeNode node)
		{
			// Depth-first: a matching node is cut from its parent together with its children, and
			// the search does not descend into it. Otherwise each child is visited over a copy of
			// the child collection, since a match removes from that collection mid-loop, so every
			// match in the tree is removed.
			if (node.Text.Equals(strMountPoint))
			{
				node.Parent.Nodes.Remove(node);
			}
			else
			{
				foreach (TreeNode child in new System.Collections.ArrayList(node.Nodes))
				{
					ClearNodesByName(strMountPoint, child);
				}
			}
		}

		#endregion
		#region 时间处理，获取用户缓存信息
		private void tvStationType_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{

		}

		private void tsConfigManager_Click(object sender, System.EventArgs e)
		{
			//当服务正在启动时，不允许用户进入，避免对于缓存数据库产生的问题。
			if (bIsServicing)
			{
                MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Main/CloseService"));
				return;
			}

			// Reached only while the service is stopped, as checked above.
			ConfigForm cf = new ConfigForm();
			cf.Show();
		}
		/// <summary>
		/// 获取所有的UserLogInfo列表
		/// </summary>
		/// <returns>列表集合</returns>
		public List<IDBGetWriteStr> GetUserLogList()
		{
			List<IDBGetWriteStr> usLogList = new List<IDBGetWriteStr>();

			// Converts each pending row, by index, into a UserLog built from the user-name, time
			// and text columns, then marks them written by moving lwProWritedCount up to
			// lwProCount. It must run after removeProItem so the indices fit the trimmed list:
			// with 500 rows of which 450 are written, rows 450 to 499 are returned.
			for (int i = lwProWritedCount; i < lwProCount; i++)
			{
				ListViewItem lvItem = lvProcDetails.Items[i];
				// The time is parsed back from the DateTime.Now.ToString() text written by
				// ProDetailsAddItem, so both steps use the current culture.
				IDBGetWriteStr userlog = new UserLog(
					lvItem.SubItems[2].Text,
					DateTime.Parse(lvItem.SubItems[1].Text),
					lvItem.SubItems[3].Text);
				usLogList.Add(userlog);
			}
			lwProWritedCount = lwProCount;
			return usLogList;
		}

		/// <summary>
		/// 这里将所有的内容集中到一起，插入数据库中
		/// 如何对数据库中的数据进行同步插入，使用AutoResetEvent
		/// </summary>
		/// <param name="o"></param>
		private delegate void UserLogWriteDelegate(object o);

		/// <summary>
		/// Runs every 60 seconds on a timer thread and re-enters itself on the UI thread, because
		/// WriteLogInfo reads lvProcDetails; this path uses InsertMuti rather than the background
		/// variant.
		/// </summary>
		protected void timerWriteLogInfo(object o)
		{
			if (lvProcDetails.InvokeRequired)
			{
				UserLogWriteDelegate objUserLogDelegate =
					new UserLogWriteDelegate(timerWriteLogInfo);
				this.Invoke(objUserLogDelegate, new object[] { o });
			}
			else
			{
				this.WriteLogInfo(false);
			}//--end if lwProDetails.InvokeRquired
		}//--writeLogInfo(object o)

		/// <summary>
		/// Upper bound on rows kept in lvProcDetails; only rows already written are dropped to
		/// reach it.
		/// </summary>
		private const int MAX_PRO_ITEM_COUNT = 500;

		/// <summary>
		/// 在windowsform程序中显示可能会发生锁定问题，需要变为下列形式
		/// </summary> 
		public void WriteLogInfo(bool isOnBackGround)
		{
			// With nothing pending, the completion flag is set directly, because no insert will
			// run to raise the completion event; after a stop with no new rows, the closing wait
			// ends at once.
			if (lwProCount <= lwProWritedCount)
			{
				this.bIsLastInsertULogComp = true;
				return;
			}
			try
			{
				removeProItem();

				List<IDBGetWriteStr> usLogList = this.GetUserLogList();

				UserLogBLL userLogBLL = new UserLogBLL();

				// The stop path passes true and the periodic timer passes false.
				if (isOnBackGround)
				{
					userLogBLL.InsertMutiOnBackGround(usLogList);
				}
				else
					userLogBLL.InsertMuti(usLogList);
			}
			catch (ArgumentOutOfRangeException ex)
			{
				MessageBox.Show(ex.StackTrace);
			}
		}

		protected void removeProItem()
		{
			// When the unwritten rows fit in the cap, the oldest rows go until 500 remain: 700
			// rows with 600 written leaves 500, and the counters become 500 and 400. Otherwise
			// only the written rows go: 700 rows with 100 written drops 100 and leaves 600
			// pending, with the written count at 0.
			if (lvProcDetails.Items.Count > MAX_PRO_ITEM_COUNT)
			{
				int addedNotInsertCount = lvProcDetails.Items.Count - lwProWritedCount;
				int removeProItemCount = 0;
				if (addedNotInsertCount <= MAX_PRO_ITEM_COUNT)
					removeProItemCount = lvProcDetails.Items.Count - MAX_PRO_ITEM_COUNT;
				else
					removeProItemCount = lvProcDetails.Items.Count - addedNotInsertCount;

				// BeginUpdate and EndUpdate suppress redrawing while many rows are removed one by
				// one from the front.
				lvProcDetails.BeginUpdate();
				for (int i = 0; i < removeProItemCount; i++)
					lvProcDetails.Items.RemoveAt(0);
				lvProcDetails.EndUpdate();
				lwProCount -= removeProItemCount;
				lwProWritedCount -= removeProItemCount;
			}
		}

		/// <summary>
		/// Raised by UserLogBLL when a batch insert completes. It acts only while a stop flush is
		/// outstanding: it sets the flag the closing loop polls and then detaches itself, so it
		/// must be re-attached by SuscribeEvent on the next start.
		/// </summary>
		protected void ChangeLastInsertState()
		{
			if (!this.bIsLastInsertULogComp)
			{
				bIsLastInsertULogComp = true;
				//设置
				UserLogBLL.InsertMutiCompHandler -=
					new UserLogBLL.InsertMutiCompleted(ChangeLastInsertState);
			}
		}
		/// <summary>
		/// Same pattern for the GGA flush requested by InsertGGAData in tsStopService_Click.
		/// </summary>
		public void ChangeLastGGAInsertState()
		{
			if (!this.bIsLastGGAInsertComp)
			{
				this.bIsLastGGAInsertComp = true;
				//设置
				NtripCaster.BLL.GGAInfoBLL.InsertMutiCompHandler -=
					new NtripCaster.BLL.GGAInfoBLL.InsertMutiComp(ChangeLastGGAInsertState);
			}
		}
		#endregion

		#region 事件处理
		private void tsBeginService_Click(object sender, System.EventArgs e)
		{
			//当端口初始化失败时
			if (setting.Port == 0 || setting.UPort == 0)
			{
				MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Main/ServiceFailed"),
				"DataBaseError",
				MessageBoxButtons.OK,
				MessageBoxIcon.Hand);
				return;
			}

			// Order matters: handlers are attached and bIsServicing is set before listening
			// starts, so the first events from new connections are not filtered out.
			SuscribeEvent();
			bIsServicing = true;
			// The 2000 ms period matches the +2 step in DifDelayCallBack; the first tick comes
			// after 2 seconds.
			DifDelayTimer = new System.Threading.Timer(
				new System.Threading.TimerCallback(DifDelayCallBack),
				null, 2000, 2000);
			// Flushes pending log rows every 60 seconds, the first time one minute after start.
			timerUserLogWrite = new System.Threading.Timer(new System.Threading.TimerCallback(timerWriteLogInfo),
				null, 60 * 1000, 60 * 1000);

			dbTransfer = new DBTransfer();

			//TCP集成
			tcpCommunication.KeepListen(setting.Port, setting.UPort);

			this.ntiMinimize.Text = String.Format("NtripCaster tcp:{0} udp:{1} web:{2}", setting.Port, setting.UPort, setting.WebPort);
			ReverseEnable();
		}

		private void msBeginService_Click(object sender, System.EventArgs e)
		{
			this.tsBeginService_Click(sender, e);
		}

		private void tsExitService_Click(object sender, System.EventArgs e)
		{
		}

		private void NtripCasterMain_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Busy-waits on the UI thread in 10 ms steps until both flags are true; each flag is
			// set either straight away when nothing was pending or by its completion handler.
			if (bIsServicing)
			{
				//执行关闭
				this.tsStopService_Click(sender, e);
				//等待最后的日志和GGA写入数据库后再退出
				while (!bIsLastInsertULogComp || !bIsLastGGAInsertComp)
					Thread.Sleep(10);
			}
		}


		private void tsAcountManager_Click(object sender, System.EventArgs e)
		{
			//当服务正在启动时，不允许用户进入，避免对于缓存数据库产生的问题。
			if (bIsServicing)
			{
                MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Main/CloseService"));
				return;
			}
			UserInfoForm userInfoForm = new UserInfoForm();
			userInfoForm.Show();
		}

		private void lvUserLogInfo_MouseDoubleClick
				(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			ListView lw = sender as ListView;
			if (lw.SelectedItems.Count != 1)
			{
				MessageBox.Show(xmlCulture.getSingleNodeValue("/Document/Main/SingleItem"));
			}
			else
			{
				string userName = lw.SelectedItems[0].Name;

				//显示User名称
				Thread showUserDataThrad =
					new Thread(new ParameterizedThreadStart(ShowDebugDataForm));
				// Each debug window gets its own STA thread with the UI culture copied over; as a
				// foreground thread it keeps the process alive until the dialog closes.
				showUserDataThrad.TrySetApartmentState(ApartmentState.STA);
				showUserDataThrad.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
				showUserDataThrad.IsBackground = false;
				showUserDataThrad.Start(userName);
			}
		}

		private void tsLogQuery_Click(object sender, System.EventArgs e)
		{
			//显示UserLog列表
			Thread showUserLogThread =
				new Thread(new ParameterizedThreadStart(ShowUserLogForm));
			// Same thread setup as the debug window, so the log query dialog does not block the
			// main window.
			showUserLogThread.TrySetApartmentState(ApartmentState.STA);
			showUserLogThread.IsBackground = false;
			showUserLogThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			showUserLogThread.Start();
		}

		private void tsGGAQuery_Click(object sender, EventArgs e)
		{
			//GGA数据查询
			Thread showGGAQueryThread =
				new Thread(new ParameterizedThreadStart(ShowGGAQueryForm));
			showGGAQueryThread.TrySetApartmentState(ApartmentState.STA);
			showGGAQueryThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;
			showGGAQueryThread.IsBackground = false;
			showGGAQueryThread.Start();
		}
		private void msStopService_Click(object sender, System.EventArgs e)
		{
			this.tsStopService_Click(sender, e);
		}

		private void msConfigManager_Click(object sender, System.EventArgs e)
		{
			this.tsConfigManager_Click(sender, e);
		}

		private void msAccountManager_Click(object sender, System.EventArgs e)
		{
			this.tsAcountManager_Click(sender, e);
		}

		private void msLogQuery_Click(object sender, System.EventArgs e)
		{
			this.tsLogQuery_Click(sender, e);
		}

		private void msGGAQuery_Click(object sender, EventArgs e)
		{
			this.tsGGAQuery_Click(sender, e);
		}
		private void msExitService_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void tsAbout_Click(object sender, System.EventArgs e)
		{
			AboutForm aboutForm = new AboutForm();
			aboutForm.Show();
		}
		private void msAbout_Click(object sender, System.EventArgs e)
		{
			this.tsAbout_Click(sender, e);
		}
		#endregion

		private void NtripCasterMain_Load(object sender, System.EventArgs e)
		{
			// A value of 1 starts the service on load, exactly as a click on the start button
			// would.
			if (setting.bAutoStart == 1)
				this.tsBeginService_Click(sender, e);

			//隐藏程序
			if (this.args != null)
			{
				// Load runs while the form is being shown, so hiding is posted until after that.
				this.BeginInvoke(new MethodInvoker(this.Hide));
			}
		}

		private void toolStripButton1_Click(object sender, EventArgs e)
		{

		}

		private void toolStripButton2_Click(object sender, EventArgs e)
		{

		}

		private void lvUserLogInfo_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void lvProcDetails_SelectedIndexChanged(object sender, EventArgs e)
		{

		}

		private void menuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{

		}

		private void NtripCasterMain_Resize(object sender, EventArgs e)
		{
			// Minimising hides the window; the tray icon brings it back.
			if (this.WindowState == FormWindowState.Minimized)
			{
				this.Visible = false;
			}
		}

		private void cmsMinimize_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// The menu holds exactly three items, so the final branch is the exit item, which
			// closes the form.
			if (e.ClickedItem.Name.Equals("tsmiShow"))
			{
				this.Show();
				this.WindowState = FormWindowState.Maximized;
				this.Activate();
			}
			else if (e.ClickedItem.Name.Equals("tsmiHide"))
			{
				this.Hide();
			}
			else
			{
				this.Close();
			}
		}

		private void ntiMinimize_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				this.Visible = true;
				this.WindowState = FormWindowState.Maximized;
				this.Activate();
			}
		}

		/// <summary>
		/// Handlers that are still queued see bIsServicing as false and drop out, and Change(-1,
		/// -1) halts both timers before they are disposed.
		/// </summary>
		private void tsStopService_Click(object sender, System.EventArgs e)
		{
			//关闭对于DifOn2O的关闭的响应处理，最好先销毁定时器，在进行下列所有的操作
			bIsServicing = false;
			DifDelayTimer.Change(-1, -1);
			DifDelayTimer.Dispose();
			timerUserLogWrite.Change(-1, -1);
			timerUserLogWrite.Dispose();
			dbTransfer.stopTransfer();

			//TCP集成
			tcpCommunication.CloseService();

			ReverseEnable();
			lwFlgServCount = 0;
			lwFlgClientCount = 0;
			//将当前的日志信息存储，可能很多人会登录
			this.bIsLastInsertULogComp = false;
			this.WriteLogInfo(true);

			this.bIsLastGGAInsertComp = false;
			this.tcpCommunication.InsertGGAData(true);

			StopSubscribeEvent();
			// Counters and lists are reset only after the flush, because GetUserLogList reads the
			// pending rows by index from lvProcDetails.
			lwProWritedCount = 0;
			lwProCount = 0;
			lvUserLogInfo.Items.Clear();
			lvProcDetails.Items.Clear();
			// Empties the children of every root node except the one named tvnDifType.
			foreach (TreeNode node in tvStationType.Nodes)
			{
				//只存在基站和移动点这两个节点
				if (!node.Name.Equals("tvnDifType"))
					node.Nodes.Clear();
			}
		}
		/// <summary>
		/// Flips each start, stop, config and account control, so calls must alternate: once after
		/// each successful start and once per stop.
		/// </summary>
		public void ReverseEnable()
		{
			msBeginService.Enabled = !msBeginService.Enabled;
			tsBeginService.Enabled = !tsBeginService.Enabled;
			msStopService.Enabled = !msStopService.Enabled;
			tsStopService.Enabled = !tsStopService.Enabled;
			msConfigManager.Enabled = !msConfigManager.Enabled;
			tsConfigManager.Enabled = !tsConfigManager.Enabled;
			msAccountManager.Enabled = !msAccountManager.Enabled;
			tsAccountQuery.Enabled = !tsAccountQuery.Enabled;

		}
		/// <summary>
		/// 显示用户日志窗口
		/// </summary>
		/// <param name="o"></param>
		protected void ShowUserLogForm(object o)
		{
			// Runs on its own thread started by tsLogQuery_Click, so ShowDialog blocks only that
			// thread.
			UserLogFrom ulogform = new UserLogFrom();
			ulogform.ShowDialog();
			ulogform.Dispose();
			ulogform.Close();
		}
		/// <summary>
		/// 显示GGA数据窗口
		/// </summary>
		protected void ShowGGAQueryForm(object o)
		{
			GGAInfoForm ggaForm = new GGAInfoForm();
			ggaForm.ShowDialog();

			ggaForm.Dispose();
			ggaForm.Close();
		}
		/// <summary>
		/// 显示调试数据窗口
		/// </summary>
		/// <param name="o"></param>
		protected void ShowDebugDataForm(object o)
		{
			string userName = o as string;
			//显示User名称

			DebugData debugData = new DebugData(userName);
			// The debug window receives data only while it is open; an equal delegate removes the
			// handler once ShowDialog returns.
			this.tcpCommunication.debugDataHander +=
				new TCPCommunication.DebugDataEventHander(debugData.OnDebugData);
			debugData.ShowDialog();
			this.tcpCommunication.debugDataHander -=
				new TCPCommunication.DebugDataEventHander(debugData.OnDebugData);
			debugData.Dispose();
			debugData.Close();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			// Runs after FormClosing has stopped the service and waited for the final flushes.
			tcpCommunication.Dispose();
		}
		#region ide 管理的代码
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				//Mono的NotifyIcon(IContainer)不加入components，托盘图标需单独释放，否则退出时其终结器出错
				ntiMinimize.Dispose();
			}
			// Application.Exit ends the message loops on every thread, including those started for
			// the query and debug dialogs.
			base.Dispose(disposing);
            //程序同时有托盘程序，当关闭窗口的时候，使用Application.Exit()
            System.Windows.Forms.Application.Exit();
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NtripCasterMain));
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.服务ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.msBeginService = new System.Windows.Forms.ToolStripMenuItem();
			this.msStopService = new System.Windows.Forms.ToolStripMenuItem();
			this.msExitService = new System.Windows.Forms.ToolStripMenuItem();
			this.管理ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.msConfigManager = new System.Windows.Forms.ToolStripMenuItem();
			this.msAccountManager = new System.Windows.Forms.ToolStripMenuItem();
			this.工具ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			this.msLogQuery = new System.Windows.Forms.ToolStripMenuItem();
			this.msGGAQuery = new System.Windows.Forms.ToolStripMenuItem();
			this.帮助ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.msAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.管理ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.服务ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.工具ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tlsAbout = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tsBeginService = new System.Windows.Forms.ToolStripButton();
			this.tsStopService = new System.Windows.Forms.ToolStripButton();
			this.tsConfigManager = new System.Windows.Forms.ToolStripButton();
			this.tsAccountQuery = new System.Windows.Forms.ToolStripButton();
			this.tsLogQuery = new System.Windows.Forms.ToolStripButton();
			this.tsGGAQuery = new System.Windows.Forms.ToolStripButton();
			this.tsAbout = new System.Windows.Forms.ToolStripButton();
			this.imgCasterList = new System.Windows.Forms.ImageList(this.components);
			this.ntiMinimize = new System.Windows.Forms.NotifyIcon(this.components);
			this.cmsMinimize = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tsmiShow = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiHide = new System.Windows.Forms.ToolStripMenuItem();
			this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
			this.spcHorizental = new System.Windows.Forms.SplitContainer();
			this.spcVertical = new System.Windows.Forms.SplitContainer();
			this.tvStationType = new NtripCaster.DoubleBufTreeView();
			this.lvUserLogInfo = new NtripCaster.DoubleBufListView();
			this.lwcOrderNumber = new System.Windows.Forms.ColumnHeader();
			this.lwcUserName = new System.Windows.Forms.ColumnHeader();
			this.lwcOwerServer = new System.Windows.Forms.ColumnHeader();
			this.lwcSocket = new System.Windows.Forms.ColumnHeader();
			this.lwcDataType = new System.Windows.Forms.ColumnHeader();
			this.lwcLogTime = new System.Windows.Forms.ColumnHeader();
			this.lwcCurrentPosition = new System.Windows.Forms.ColumnHeader();
			this.lwcLocateState = new System.Windows.Forms.ColumnHeader();
			this.lwcDifLater = new System.Windows.Forms.ColumnHeader();
			this.lwcSendData = new System.Windows.Forms.ColumnHeader();
			this.lwcReceiveData = new System.Windows.Forms.ColumnHeader();
			this.lwcFirewareVersion = new System.Windows.Forms.ColumnHeader();
			this.lwcIPAddress = new System.Windows.Forms.ColumnHeader();
			this.lwcComProtocol = new System.Windows.Forms.ColumnHeader();
			this.lvProcDetails = new NtripCaster.DoubleBufListView();
			this.lwc2order = new System.Windows.Forms.ColumnHeader();
			this.lwc2Time = new System.Windows.Forms.ColumnHeader();
			this.UserName = new System.Windows.Forms.ColumnHeader();
			this.lwc2Content = new System.Windows.Forms.ColumnHeader();
			this.menuStrip1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.cmsMinimize.SuspendLayout();
			this.spcHorizental.Panel1.SuspendLayout();
			this.spcHorizental.Panel2.SuspendLayout();
			this.spcHorizental.SuspendLayout();
			this.spcVertical.Panel1.SuspendLayout();
			this.spcVertical.Panel2.SuspendLayout();
			this.spcVertical.SuspendLayout();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
			this.menuStrip1.BackColor = System.Drawing.SystemColors.MenuBar;
			resources.ApplyResources(this.menuStrip1, "menuStrip1");
			this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.服务ToolStripMenuItem1,
            this.管理ToolStripMenuItem1,
            this.工具ToolStripMenuItem1,
            this.帮助ToolStripMenuItem});
			this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			this.menuStrip1.MdiWindowListItem = this.管理ToolStripMenuItem;
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.menuStrip1_ItemClicked);
			// 
			// 服务ToolStripMenuItem1
			// 
			this.服务ToolStripMenuItem1.BackColor = System.Drawing.SystemColors.MenuBar;
			this.服务ToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msBeginService,
            this.msStopService,
            this.msExitService});
			this.服务ToolStripMenuItem1.Name = "服务ToolStripMenuItem1";
			resources.ApplyResources(this.服务ToolStripMenuItem1, "服务ToolStripMenuItem1");
			// 
			// msBeginService
			// 
			this.msBeginService.Name = "msBeginService";
			resources.ApplyResources(this.msBeginService, "msBeginService");
			this.msBeginService.Click += new System.EventHandler(this.msBeginService_Click);
			// 
			// msStopService
			// 
			this.msStopService.Name = "msStopService";
			resources.ApplyResources(this.msStopService, "msStopService");
			this.msStopService.Click += new System.EventHandler(this.msStopService_Click);
			// 
			// msExitService
			// 
			this.msExitService.Name = "msExitService";
			resources.ApplyResources(this.msExitService, "msExitService");
			this.msExitService.Click += new System.EventHandler(this.msExitService_Click);
			// 
			// 管理ToolStripMenuItem1
			// 
			this.管理ToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msConfigManager,
            this.msAccountManager});
			this.管理ToolStripMenuItem1.Name = "管理ToolStripMenuItem1";
			resources.ApplyResources(this.管理ToolStripMenuItem1, "管理ToolStripMenuItem1");
			// 
			// msConfigManager
			// 
			this.msConfigManager.Name = "msConfigManager";
			resources.ApplyResources(this.msConfigManager, "msConfigManager");
			this.msConfigManager.Click += new System.EventHandler(this.msConfigManager_Click);
			// 
			// msAccountManager
			// 
			this.msAccountManager.Name = "msAccountManager";
			resources.ApplyResources(this.msAccountManager, "msAccountManager");
			this.msAccountManager.Click += new System.EventHandler(this.msAccountManager_Click);
			// 
			// 工具ToolStripMenuItem1
			// 
			this.工具ToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msLogQuery,
            this.msGGAQuery});
			this.工具ToolStripMenuItem1.Name = "工具ToolStripMenuItem1";
			resources.ApplyResources(this.工具ToolStripMenuItem1, "工具ToolStripMenuItem1");
			// 
			// msLogQuery
			// 
			this.msLogQuery.Name = "msLogQuery";
			resources.ApplyResources(this.msLogQuery, "msLogQuery");
			this.msLogQuery.Click += new System.EventHandler(this.msLogQuery_Click);
			// 
			// msGGAQuery
			// 
			this.msGGAQuery.Name = "msGGAQuery";
			resources.ApplyResources(this.msGGAQuery, "msGGAQuery");
			this.msGGAQuery.Click += new System.EventHandler(this.tsGGAQuery_Click);
			// 
			// 帮助ToolStripMenuItem
			// 
			this.帮助ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.msAbout});
			this.帮助ToolStripMenuItem.Name = "帮助ToolStripMenuItem";
			resources.ApplyResources(this.帮助ToolStripMenuItem, "帮助ToolStripMenuItem");
			// 
			// msAbout
			// 
			this.msAbout.Name = "msAbout";
			resources.ApplyResources(this.msAbout, "msAbout");
			this.msAbout.Click += new System.EventHandler(this.msAbout_Click);
			// 
			// 管理ToolStripMenuItem
			// 
			this.管理ToolStripMenuItem.Name = "管理ToolStripMenuItem";
			resources.ApplyResources(this.管理ToolStripMenuItem, "管理ToolStripMenuItem");
			// 
			// 服务ToolStripMenuItem
			// 
			this.服务ToolStripMenuItem.Name = "服务ToolStripMenuItem";
			resources.ApplyResources(this.服务ToolStripMenuItem, "服务ToolStripMenuItem");
			// 
			// 工具ToolStripMenuItem
			// 
			this.工具ToolStripMenuItem.Name = "工具ToolStripMenuItem";
			resources.ApplyResources(this.工具ToolStripMenuItem, "工具ToolStripMenuItem");
			// 
			// tlsAbout
			// 
			this.tlsAbout.Name = "tlsAbout";
			resources.ApplyResources(this.tlsAbout, "tlsAbout");
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.BackColor = System.Drawing.SystemColors.Control;
			this.toolStrip1.GripMargin = new System.Windows.Forms.Padding(0);
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(43, 37);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBeginService,
            this.tsStopService,
            this.tsConfigManager,
            this.tsAccountQuery,
            this.tsLogQuery,
            this.tsGGAQuery,
            this.tsAbout});
			this.toolStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Flow;
			this.toolStrip1.Name = "toolStrip1";
			// 
			// tsBeginService
			// 
			this.tsBeginService.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsBeginService.Image = global::NtripCaster.Properties.Resources.Icon_Start;
			resources.ApplyResources(this.tsBeginService, "tsBeginService");
			this.tsBeginService.Name = "tsBeginService";
			this.tsBeginService.Click += new System.EventHandler(this.tsBeginService_Click);
			// 
			// tsStopService
			// 
			this.tsStopService.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsStopService.Image = global::NtripCaster.Properties.Resources.Icon_Stop;
			resources.ApplyResources(this.tsStopService, "tsStopService");
			this.tsStopService.Name = "tsStopService";
			this.tsStopService.Click += new System.EventHandler(this.tsStopService_Click);
			// 
			// tsConfigManager
			// 
			this.tsConfigManager.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsConfigManager.Image = global::NtripCaster.Properties.Resources.Icon_Setting;
			resources.ApplyResources(this.tsConfigManager, "tsConfigManager");
			this.tsConfigManager.Name = "tsConfigManager";
			this.tsConfigManager.Click += new System.EventHandler(this.tsConfigManager_Click);
			// 
			// tsAccountQuery
			// 
			this.tsAccountQuery.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsAccountQuery.Image = global::NtripCaster.Properties.Resources.Icon_UserManage;
			resources.ApplyResources(this.tsAccountQuery, "tsAccountQuery");
			this.tsAccountQuery.Name = "tsAccountQuery";
			this.tsAccountQuery.Click += new System.EventHandler(this.tsAcountManager_Click);
			// 
			// tsLogQuery
			// 
			this.tsLogQuery.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsLogQuery.Image = global::NtripCaster.Properties.Resources.Icon_Query_Log;
			resources.ApplyResources(this.tsLogQuery, "tsLogQuery");
			this.tsLogQuery.Name = "tsLogQuery";
			this.tsLogQuery.Click += new System.EventHandler(this.tsLogQuery_Click);
			// 
			// tsGGAQuery
			// 
			this.tsGGAQuery.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsGGAQuery.Image = global::NtripCaster.Properties.Resources.Icon_Query_GGA;
			resources.ApplyResources(this.tsGGAQuery, "tsGGAQuery");
			this.tsGGAQuery.Name = "tsGGAQuery";
			this.tsGGAQuery.Click += new System.EventHandler(this.tsGGAQuery_Click);
			// 
			// tsAbout
			// 
			this.tsAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tsAbout.Image = global::NtripCaster.Properties.Resources.Icon_About;
			resources.ApplyResources(this.tsAbout, "tsAbout");
			this.tsAbout.Name = "tsAbout";
			this.tsAbout.Click += new System.EventHandler(this.tsAbout_Click);
			// 
			// imgCasterList
			// 
			this.imgCasterList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgCasterList.ImageStream")));
			this.imgCasterList.TransparentColor = System.Drawing.Color.Transparent;
			this.imgCasterList.Images.SetKeyName(0, "client.jpg");
			this.imgCasterList.Images.SetKeyName(1, "server.gif");
			this.imgCasterList.Images.SetKeyName(2, "difType.jpg");
			// 
			// ntiMinimize
			// 
			this.ntiMinimize.ContextMenuStrip = this.cmsMinimize;
			resources.ApplyResources(this.ntiMinimize, "ntiMinimize");
			this.ntiMinimize.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ntiMinimize_MouseClick);
			// 
			// cmsMinimize
			// 
			this.cmsMinimize.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiShow,
            this.tsmiHide,
            this.tsmiExit});
			this.cmsMinimize.Name = "cmsMinimize";
			resources.ApplyResources(this.cmsMinimize, "cmsMinimize");
			this.cmsMinimize.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.cmsMinimize_ItemClicked);
			// 
			// tsmiShow
			// 
			this.tsmiShow.Name = "tsmiShow";
			resources.ApplyResources(this.tsmiShow, "tsmiShow");
			// 
			// tsmiHide
			// 
			this.tsmiHide.Name = "tsmiHide";
			resources.ApplyResources(this.tsmiHide, "tsmiHide");
			// 
			// tsmiExit
			// 
			this.tsmiExit.Name = "tsmiExit";
			resources.ApplyResources(this.tsmiExit, "tsmiExit");
			// 
			// spcHorizental
			// 
			resources.ApplyResources(this.spcHorizental, "spcHorizental");
			this.spcHorizental.Name = "spcHorizental";
			// 
			// spcHorizental.Panel1
			// 
			this.spcHorizental.Panel1.Controls.Add(this.tvStationType);
			// 
			// spcHorizental.Panel2
			// 
			this.spcHorizental.Panel2.Controls.Add(this.spcVertical);
			// 
			// spcVertical
			// 
			resources.ApplyResources(this.spcVertical, "spcVertical");
			this.spcVertical.Name = "spcVertical";
			// 
			// spcVertical.Panel1
			// 
			this.spcVertical.Panel1.Controls.Add(this.lvUserLogInfo);
			// 
			// spcVertical.Panel2
			// 
			this.spcVertical.Panel2.Controls.Add(this.lvProcDetails);
			// 
			// tvStationType
			// 
			resources.ApplyResources(this.tvStationType, "tvStationType");
			this.tvStationType.ImageList = this.imgCasterList;
			this.tvStationType.ItemHeight = 20;
			this.tvStationType.Name = "tvStationType";
			this.tvStationType.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvStationType.Nodes"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvStationType.Nodes1"))),
            ((System.Windows.Forms.TreeNode)(resources.GetObject("tvStationType.Nodes2")))});
			// 
			// lvUserLogInfo
			// 
			this.lvUserLogInfo.AllowDrop = true;
			this.lvUserLogInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lwcOrderNumber,
            this.lwcUserName,
            this.lwcOwerServer,
            this.lwcSocket,
            this.lwcDataType,
            this.lwcLogTime,
            this.lwcCurrentPosition,
            this.lwcLocateState,
            this.lwcDifLater,
            this.lwcSendData,
            this.lwcReceiveData,
            this.lwcFirewareVersion,
            this.lwcIPAddress,
            this.lwcComProtocol});
			resources.ApplyResources(this.lvUserLogInfo, "lvUserLogInfo");
			this.lvUserLogInfo.GridLines = true;
			this.lvUserLogInfo.Name = "lvUserLogInfo";
			this.lvUserLogInfo.StateImageList = this.imgCasterList;
			this.lvUserLogInfo.UseCompatibleStateImageBehavior = false;
			this.lvUserLogInfo.View = System.Windows.Forms.View.Details;
			this.lvUserLogInfo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvUserLogInfo_MouseDoubleClick);
			// 
			// lwcOrderNumber
			// 
			resources.ApplyResources(this.lwcOrderNumber, "lwcOrderNumber");
			// 
			// lwcUserName
			// 
			resources.ApplyResources(this.lwcUserName, "lwcUserName");
			// 
			// lwcOwerServer
			// 
			resources.ApplyResources(this.lwcOwerServer, "lwcOwerServer");
			// 
			// lwcSocket
			// 
			resources.ApplyResources(this.lwcSocket, "lwcSocket");
			// 
			// lwcDataType
			// 
			resources.ApplyResources(this.lwcDataType, "lwcDataType");
			// 
			// lwcLogTime
			// 
			resources.ApplyResources(this.lwcLogTime, "lwcLogTime");
			// 
			// lwcCurrentPosition
			// 
			resources.ApplyResources(this.lwcCurrentPosition, "lwcCurrentPosition");
			// 
			// lwcLocateState
			// 
			resources.ApplyResources(this.lwcLocateState, "lwcLocateState");
			// 
			// lwcDifLater
			// 
			resources.ApplyResources(this.lwcDifLater, "lwcDifLater");
			// 
			// lwcSendData
			// 
			resources.ApplyResources(this.lwcSendData, "lwcSendData");
			// 
			// lwcReceiveData
			// 
			resources.ApplyResources(this.lwcReceiveData, "lwcReceiveData");
			// 
			// lwcFirewareVersion
			// 
			resources.ApplyResources(this.lwcFirewareVersion, "lwcFirewareVersion");
			// 
			// lwcIPAddress
			// 
			resources.ApplyResources(this.lwcIPAddress, "lwcIPAddress");
			// 
			// lwcComProtocol
			// 
			resources.ApplyResources(this.lwcComProtocol, "lwcComProtocol");
			// 
			// lvProcDetails
			// 
			this.lvProcDetails.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.lwc2order,
            this.lwc2Time,
            this.UserName,
            this.lwc2Content});
			resources.ApplyResources(this.lvProcDetails, "lvProcDetails");
			this.lvProcDetails.FullRowSelect = true;
			this.lvProcDetails.GridLines = true;
			this.lvProcDetails.Name = "lvProcDetails";
			this.lvProcDetails.UseCompatibleStateImageBehavior = false;
			this.lvProcDetails.View = System.Windows.Forms.View.Details;
			// 
			// lwc2order
			// 
			resources.ApplyResources(this.lwc2order, "lwc2order");
			// 
			// lwc2Time
			// 
			resources.ApplyResources(this.lwc2Time, "lwc2Time");
			// 
			// UserName
			// 
			resources.ApplyResources(this.UserName, "UserName");
			// 
			// lwc2Content
			// 
			resources.ApplyResources(this.lwc2Content, "lwc2Content");
			// 
			// NtripCasterMain
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.spcHorizental);
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MainMenuStrip = this.menuStrip1;
			this.Name = "NtripCasterMain";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.NtripCasterMain_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NtripCasterMain_FormClosing);
			this.Resize += new System.EventHandler(this.NtripCasterMain_Resize);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.cmsMinimize.ResumeLayout(false);
			this.spcHorizental.Panel1.ResumeLayout(false);
			this.spcHorizental.Panel2.ResumeLayout(false);
			this.spcHorizental.ResumeLayout(false);
			this.spcVertical.Panel1.ResumeLayout(false);
			this.spcVertical.Panel2.ResumeLayout(false);
			this.spcVertical.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
		#endregion
	}

}
