/*
 * Handles the source side of the NTRIP 1.0 handshake. Each method looks up an item in the
 * inherited strIDicdata header data through NtripUtils.GetItemInfo and parses it independently.
 * The methods check for a SOURCE request and extract the mount point, the agent name and the
 * password. They also build the ICY OK reply with the UDP port and the error replies. The only
 * state they set is UdpPort, through SetUdpPort.
 */
using System;
using NtripCaster.Interface;


namespace NtripCaster
{
    /// <summary>
    /// ntrip1.0版本：数据不加密，无须用户密码，
    /// </summary>
    public class NtripServer1_0 : NtripServer, INtripServer
    {
        public NtripServer1_0(String strRecvLinkData)
            : base(strRecvLinkData)
        { }
        /// <summary>
        /// ntip1.0没有验证的流程，就无格式匹配的过程
        /// </summary>
        public Boolean IsServRequest()
        {
            // Only the first item of the request entry counts, compared after ToUpper, so "source"
            // is accepted as well.
            string[] strResult = NtripUtils.GetItemInfo(strIDicdata, "request");
            if (strResult == null || strResult.Length == 0)
            {
                return false;
            }
            string strTmp = strResult[0].ToUpper();
            if (strTmp.Equals("SOURCE") )
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取服务器请求的mount point
        /// </summary>
        public string GetMountPoint()
        {
            String strMP = null;
            // With two items, the second is the mount point; with three or more, the third is. A
            // leading "/" is dropped, so ["SOURCE", "/MP1"] gives "MP1". With fewer than two
            // items, or none at all, the result is null.
            string[] strResult = NtripUtils.GetItemInfo(strIDicdata, "request");
            if (strResult == null)
            {
                return null;
            }
            if (strResult.Length == 2)
            {
                if (strResult[1].StartsWith("/"))
                {
                    strMP = strResult[1].Substring(1);
                }
                else
                {
                    strMP = strResult[1];
                }
            }
            else if (strResult.Length >= 3)
            {
                if (strResult[2].StartsWith("/"))
                {
                    strMP = strResult[2].Substring(1);
                }
                else
                {
                    strMP = strResult[2];
                }
            }

            return strMP;
        }
        /// <summary>
        /// 获取服务端的用户名
        /// </summary>
        public string GetUserName()
        {
            string strUserName;
            string[] strResult = NtripUtils.GetItemInfo(strIDicdata, "Source-Agent");
            if (strResult == null || strResult.Length == 0)
            {
                return null;
            }
            // If the first Source-Agent item has no "/", it is returned whole. Otherwise the "/"
            // position in the first item sets how many leading characters are taken from the
            // second item, and null is returned when the second item is missing or shorter.
            int index = strResult[0].IndexOf('/');
            if (index == -1)
            {
                strUserName = strResult[0];
            }
            else
            {
                if (strResult.Length < 2 || strResult[1].Length < index)
                {
                    return null;
                }
                strUserName = strResult[1].Substring(0, index);
            }
            return strUserName;
        }
        public string GetServPassword()
        {
            String strPassword = null;
            string[] strResult = NtripUtils.GetItemInfo(strIDicdata, "request");
            if (strResult == null || strResult.Length < 2)
            {
                return null;
            }
            // The second request item is returned only when it contains no "/"; otherwise the
            // result is null.
            int index = strResult[1].IndexOf('/');
            if (index == -1)
            {
                strPassword = strResult[1];
            }
            return strPassword;
        }
        /// <summary>
        /// 建立上流数据的设置
        /// 'Port:port_number ICY 200 OK'#$0D#$0A
        /// </summary>
        public string SetSendServDataOK()
        {
            // {0:d} formats UdpPort as a decimal integer, so port 5000 gives "Port:5000 ICY 200
            // OK\r\n".
            string result = string.Format("Port:{0:d} ICY 200 OK\r\n", UdpPort);
            return result;
        }
        /// <summary>
        /// 建立上流数据的设置
        /// </summary>
        public string SetSendServDataError(NtripErrorCode eCode)
        {
            // Unauthorized and Conflict have their own messages. Every other code, including one
            // not otherwise handled, gets the mount-point message.
            String strResult = null;
            if (eCode == NtripErrorCode.Unauthorized)
            {
                strResult = "ERROR - Bad Password\r\n";
            }
            else if (eCode == NtripErrorCode.Conflict)
            {
                strResult = "ERROR - Already Connected\r\n";
            }
            else
            {
                strResult = "ERROR - Mount Point Taken or Invalid\r\n";
            }
            return strResult;
        }
        /// <summary>
        /// 设置数据UDP端口号
        /// </summary>
        public void SetUdpPort(int Port)
        {
            // This value appears in the reply built by SetSendServDataOK, so it must be set before
            // that call.
            UdpPort = Port;
        }
    }
}
