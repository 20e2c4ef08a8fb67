/*
 * Parses raw NTRIP client request text into a header dictionary, answers questions about it, and
 * builds the caster's reply strings. The one-argument constructor fills strIDicdata through
 * NtripUtils.SplitServLinkData. The request, mount point and credential accessors read from that
 * dictionary through NtripUtils helpers, so they depend on that constructor. CheckVersion parses
 * its own copy, and its result tells version 2 requests apart from all others. The reply builders
 * are virtual so a subclass can replace these formats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NtripCaster
{
    public abstract class NtripClient
    {
        /// <summary>
        /// Header items parsed from the request. The protected constructor leaves this null, and
        /// the accessors then pass null on to NtripUtils.
        /// </summary>
        public IDictionary<string, string> strIDicdata{ get; set; }
        /// <summary>
        /// Returns 2.0 only when an NTRIP-VERSION item exactly equals "Ntrip/2.0", with
        /// case-sensitive matching. A missing item or any other value gives 1.0.
        /// </summary>
        public static float CheckVersion(string strRecvData)
        {
            Dictionary<string, string> ntripItems = new Dictionary<string, string>();
            NtripUtils.SplitServLinkData(ntripItems, strRecvData);
            if (ntripItems.Keys.Contains("NTRIP-VERSION") && ntripItems["NTRIP-VERSION"].Equals("Ntrip/2.0"))
            {
                return 2.0f;
            }
            return 1.0f;
        }
        protected NtripClient(){}

        public NtripClient(string strRecvData)
        {
            strIDicdata = new Dictionary<string, string>();
            NtripUtils.SplitServLinkData(strIDicdata, strRecvData);
        }
        /// <summary>
        /// True when the first token of the request item is GET in any letter case. A missing
        /// request item gives false.
        /// </summary>
        public bool IsClientRequest()
        {
            var request=NtripUtils.GetItemInfo(strIDicdata,"request");
            if (request == null)
            {
                return false;
            }
            var method = request[0].ToUpper();
            if (method.Equals("GET"))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Takes the second request token and drops its first character; for example, "/MOUNT"
        /// becomes "MOUNT". Returns null if the request item or that token is missing or empty.
        /// </summary>
        public string GetMountPoint()
        {
            string strMount=string.Empty;
            var request = NtripUtils.GetItemInfo(strIDicdata, "request");
            if (request == null || request.Length < 2 || request[1].Length < 1)
            {
                return null;
            }
            strMount = request[1].Substring(1);
            return strMount;
        }

        public virtual string GetResponseValid()
        {
            var strResponse = "ICY 200 OK\r\n\r\n";
            return strResponse;
        }

        /// <summary>
        /// Splits the credential string once, at the first colon, so the password may contain
        /// colons: "user:pa:ss" gives "pa:ss". Because empty entries are dropped, "user:" and
        /// ":pass" each yield one part and return null.
        /// </summary>
        public string GetClientPassword()
        {
            string userpass = NtripUtils.GetUserPassInfo(strIDicdata);
            if (userpass == null)
            {
                return null;
            }
            string[] up = userpass.Trim().Split(new char[] {':'}, 2, StringSplitOptions.RemoveEmptyEntries);
            if (up.Length < 2)
            {
                return null;
            }
            return up[1];
        }

        /// <summary>
        /// Returns the text before the first colon; for example, "user:pa:ss" gives "user". A
        /// string that starts with a colon returns null, since it has no name.
        /// </summary>
        public string GetUserName()
        {
            string userpass = NtripUtils.GetUserPassInfo(strIDicdata);
            if (userpass == null || userpass.IndexOf(":")==0)
            {
                return null;
            }

            string[] up = userpass.Trim().Split(new char[] {':'}, StringSplitOptions.RemoveEmptyEntries);
            if (up.Length < 1)
            {
                return null;
            }
            return up[0];
        }

        public abstract string GetResponseInvalid(NtripErrorCode eCode);

        /// <summary>
        /// The reply begins at the Server header with no status line. It carries a Basic realm
        /// built from the mount point and a short HTML body.
        /// </summary>
        public virtual string GetSecdResponseAsUnauth(string strMountPoint)
        {
            var strResponse="Server: NtripCaster/1.0\r\nWWW-Authenticate: Basic realm=\"\\" +
                            strMountPoint+"\"\r\n"+
                            "Content-Type: text/html\r\n" +
                            "Connection: close\r\n\r\n" +
                            "<html><head><title>401 Unauthorized</title></head><body bgcolor=black text=white link=blue alink=red><h1><center>The server does not recognize your privileges to the requested entityy/stream</center></h1></body></html>\r\n\r\n";
            return strResponse;
        }

        /// <summary>
        /// Emits one STR line per mount point, using the name for the first two fields followed by
        /// a fixed field tail; "A" gives "STR;A;A;" plus that tail. Content-Length counts the STR
        /// lines in the system default encoding, not the ENDSOURCETABLE line appended afterwards.
        /// </summary>
        public virtual string GetSourceTable(List<string> listMoutPoint)
        {
            string strSrcTbl = "";
            string streamitem = "STR;";
            string fixedstreamstuff = "RTCM 3;1003(1),1005(10);2;GNSS;GEO;CHN;23.13;113.7;0;0;GEO;none;B;N;9600;";

            foreach (var item in listMoutPoint)
            {
                strSrcTbl += streamitem + item + ";" + item + ";" + fixedstreamstuff + "\r\n";
            }
            int nContentLength = System.Text.Encoding.Default.GetByteCount(strSrcTbl);
            string head = "SOURCETABLE 200 OK\r\nServer: GeoCaster 0.1.5/1.0\r\nContent-Type: text/plain\r\nContent-Length: " + nContentLength + "\r\n\r\n";
            strSrcTbl = head + strSrcTbl + "ENDSOURCETABLE\r\n";
            return strSrcTbl;
        }

        /// <summary>
        /// Returns the first GGA sentence without its line ending, trying "$GNGGA" only when no
        /// "$GPGGA" occurs. If no CRLF follows the sentence, the rest of the text is returned.
        /// Returns null when neither tag appears.
        /// </summary>
        public virtual string GetGGAData(string strRecvData)
        {
            int index = strRecvData.IndexOf("$GPGGA");
            if (index==-1)
            {
                index=strRecvData.IndexOf("$GNGGA");
            }
            if (index != -1)
            {
                int indexEnd = strRecvData.IndexOf("\r\n", index);
                if (indexEnd == -1)
                {
                    return strRecvData.Substring(index);
                }
                return strRecvData.Substring(index, indexEnd - index);
            }
            return null;
        }
    }
}
