using System.Reflection;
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
            }
        }

        [Fact]
        public void AnyArgumentStartsHidden()
        {
            TestDb.Create();
            using (NtripCasterMain main = new NtripCasterMain(new string[] { "-s" }))
            {
                main.Show();
                Application.DoEvents();
                Assert.False(main.Visible);
                Assert.False(main.ShowInTaskbar);
                main.Close();
            }
        }

        [Fact]
        public void DataCountCarriesAt1024PerTier()
        {
            TestDb.Create();
            using (NtripCasterMain main = new NtripCasterMain(new string[0]))
            {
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
            Assert.Equal(PosState.Fixed, GGAAnalysis.getGGAState("$GPGGA,120000,3100.0,N,12100.0,E,4,12,0.8,10.0,M,0,M,1,0000*6A"));
            Assert.Equal(PosState.Float, GGAAnalysis.getGGAState("\r\n$GNGGA,120000,3100.0,N,12100.0,E,5,12"));
            Assert.Equal(PosState.NoPos, GGAAnalysis.getGGAState("$GPGGA,,,,,,0,,"));
            Assert.Equal(PosState.NoDif, GGAAnalysis.getGGAState("$GPGGA,,,,,,1"));
            Assert.Equal(PosState.InPos, GGAAnalysis.getGGAState("$GPGGA,,,,,,9"));
            Assert.Equal(PosState.Unknow, GGAAnalysis.getGGAState("$GPGGA,,,,,,,"));
            Assert.Equal(PosState.Unknow, GGAAnalysis.getGGAState("$GPGGA,1,2"));
            Assert.Equal(PosState.Unknow, GGAAnalysis.getGGAState("$GPRMC,120000,A,3100.0,N,12100.0,E,4"));
            Assert.Equal(PosState.Unknow, GGAAnalysis.getGGAState("x$GPGGA,,,,,,4"));
        }
    }
}
