/*
 * Reads the positioning state out of an NMEA GGA sentence. getGGAState first checks the sentence
 * prefix with isGGAInfo, then takes the seventh comma-separated field, the fix quality, and maps
 * it to a PosState value. It falls back to PosState.Unknow for anything it cannot read.
 */
using System;

namespace NtripCaster
{
	/// <summary>
	/// 解析收到的GGA信息
	/// </summary>
	class GGAAnalysis
	{       
        /// <summary>
        /// GGA信息中解析得到的定位状态
        /// </summary>
        /// <param name="ggaInfo"></param>
        /// <returns></returns>
        public static PosState getGGAState(String ggaInfo)
        {
            if (!isGGAInfo(ggaInfo))
            {
                //收到的不是GGA包 
                return PosState.Unknow;
            }
            // For example, "$GNGGA,t,lat,N,lon,E,4,..." splits so that index 6 is "4", giving
            // PosState.Fixed. A sentence with fewer than seven fields cannot hold that index.
            String[] stateInfo = ggaInfo.Split(',');
            if (stateInfo.Length < 7)
            {
                return PosState.Unknow;
            }
            try
            {
                // An empty or non-numeric field throws FormatException and yields Unknow. Any
                // integer outside 0 to 6 maps to InPos.
                int state = int.Parse(stateInfo[6]);
                switch (state)
                {
                    //参照GPGGA数据格式
                    case 0:
                        return PosState.NoPos;
                    case 1:
                        return PosState.NoDif;
                    case 2:
                        return PosState.Dif;
                    case 3:
                        return PosState.InvalidPPS;
                    case 4:
                        return PosState.Fixed;
                    case 5:
                        return PosState.Float;
                    case 6:
                        return PosState.Computing;
                    default:
                        return PosState.InPos;
                }
            }
            catch (FormatException)
            {
                return PosState.Unknow;
            }
        }

        public static bool isGGAInfo(String ggaInfo)
        {
            ggaInfo = ggaInfo.Trim();//去掉空格回车\n等等
            // Either talker prefix must sit at the very start of the trimmed text; a GGA sentence
            // preceded by any other characters is rejected.
            int index1 = ggaInfo.IndexOf("$GPGGA");
            int index2 = ggaInfo.IndexOf("$GNGGA");
            if (index1 != 0 && index2 != 0)
            {
                return false;
            }
            return true;
        }
	}
}
