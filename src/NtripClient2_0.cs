/*
 * Builds the NTRIP 2.0 forms of the client replies as HTTP/1.1 messages, each stamped with the
 * current UTC time in the "r" (RFC 1123) format using invariant culture. Header parsing comes from
 * the base class. GGA extraction prefers an NTRIP-GGA header item. When no dictionary has been
 * built yet, as with instances from getInstance, GGA extraction parses the given text itself.
 */
using System;
using System.Globalization;

namespace NtripCaster
{
    public class NtripClient2_0 : NtripClient
    {
        /// <summary>
        /// Leaves strIDicdata null; getInstance uses this constructor.
        /// </summary>
        protected NtripClient2_0() { }

        public NtripClient2_0(string strRecvData)
            : base(strRecvData) { }
        
        /// <summary>
        /// The header block ends with a blank line, after which stream data can follow on the same
        /// connection.
        /// </summary>
        public override string GetResponseValid()
        {
            string strResponse = "";
            DateTime datetime=DateTime.UtcNow;
            string format = "r";
            strResponse = "HTTP/1.1 200 OK\r\nNtrip-Version: Ntrip/2.0\r\n"
                +"Server: NTRIP ExampleCaster/2.0\r\n"
                +"Date: "+datetime.ToString(format,DateTimeFormatInfo.InvariantInfo)+"\r\n"
                +"Connection: close\r\n"
                + "Content-Type: gnss/data\r\n\r\n";
            return strResponse;
        }

        /// <summary>
        /// NotFound and Unauthorized get their own status and reason text. Every other code is
        /// reported as ServiceUnavailable. The status number is the enum member's integer value.
        /// </summary>
        public override string GetResponseInvalid(NtripErrorCode eCode)
        {
            int errorCode;
            string explain = string.Empty;
            if (eCode == NtripErrorCode.NotFound)
            {
                errorCode = (int)NtripErrorCode.NotFound;
                explain = "Not Found";
            }
            else if (eCode == NtripErrorCode.Unauthorized)
            {
                errorCode = (int)NtripErrorCode.Unauthorized;
                explain = "Unauthorized";
            }
            else
            {
                errorCode = (int)NtripErrorCode.ServiceUnavailable;
                explain = "Service Unavailable";
            }
            DateTime datetime = DateTime.UtcNow;
            string format = "r";
            string strResponse = string.Format("HTTP/1.1 {0} {1}\r\n"
                                               + "Ntrip-Version: Ntrip/2.0\r\n"
                                               + "Server: NTRIP ExampleCaster/2.0\r\n"
                                               + "Date: {2}\r\n"
                                               + "Content-Type: text/html\r\n"
                                               + "Connection: close\r\n"
                                               + "\r\n", errorCode, explain,
                                                datetime.ToString(format, DateTimeFormatInfo.InvariantInfo));
            return strResponse;
        }

        /// <summary>
        /// Uses the same STR line layout as the base class, but with a different fixed tail. Here
        /// Content-Length also counts the ENDSOURCETABLE line, since that line is sent as part of
        /// the body.
        /// </summary>
        public override string GetSourceTable(System.Collections.Generic.List<string> listMoutPoint)
        {
            string strSrcTbl = "";
            string streamitem = "STR;";
            string fixedstreamstuff = "RTCM 3;1003(1),1005(10);2;GNSS;RocMRS;CHN;23.13;113.7;0;0;RocMRS;none;B;N;9600;Demo";

            foreach (var item in listMoutPoint)
            {
                strSrcTbl += streamitem + item + ";" + item + ";" + fixedstreamstuff + "\r\n";
            }
            int nContentLength = System.Text.Encoding.Default.GetByteCount(strSrcTbl + "ENDSOURCETABLE\r\n");

            DateTime datetime = DateTime.UtcNow;
            string format = "r";
            string head = "HTTP/1.1 200 OK\r\n" +
                "Ntrip-Version: Ntrip/2.0\r\n" +
                "Server: NTRIP ExampleCaster/2.0\r\n" +
                "Date: "+datetime.ToString(format,DateTimeFormatInfo.InvariantInfo)+"\r\n" +
                "Connection: close\r\n" + "Content-Type: gnss/sourcetable\r\n"
                + "Content-Length:" + nContentLength + " \r\n\r\n";
            strSrcTbl = head + strSrcTbl +"ENDSOURCETABLE\r\n";
            return strSrcTbl;
        }

        /// <summary>
        /// When no dictionary exists yet, the given text is parsed and stored in strIDicdata, so
        /// later calls reuse that parse and not their own argument's headers. When an NTRIP-GGA
        /// item exists, its first value is returned.
        /// </summary>
        public override string GetGGAData(string strRecvData)
        {
            if (strIDicdata == null)
            {
                strIDicdata = new System.Collections.Generic.Dictionary<string, string>();
                NtripUtils.SplitServLinkData(strIDicdata, strRecvData);
            }
            string[] str = NtripUtils.GetItemInfo(strIDicdata, "NTRIP-GGA");
            if (str == null)
            {//如果无字段NTRIP-GGA则直接返回原来的值
                return base.GetGGAData(strRecvData);
            }
            return str[0];
        }

        /// <summary>
        /// Returns a new instance on each call, with no parsed headers.
        /// </summary>
        public static NtripClient2_0 getInstance()
        {
            return new NtripClient2_0();
        }
    }
}
