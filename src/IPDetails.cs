/*
 * Holds the result of an IP-address lookup: the address range, location fields, the ISP, type and
 * description, plus a result flag. It has no logic of its own.
 */
using System;

namespace NtripCaster
{
    public class IpDetails
    {
        //国家
        public string Country { get; set; }
        //起始IP
        public string Strart { get; set; }
        //结束IP
        public string End { get; set; }
        //表示调用结果的0或1
        public int Ret { get; set; }
        public string Province { get; set; }
        public string City { get; set; }
        public string district { get; set; }
        public string Isp { get; set; }
        public string Type { get; set; }
        public string Desc { get; set; }
    }
}
