/*
 * NTRIP 1.0 client variant that builds the status line sent when a request fails.
 */
namespace NtripCaster
{
    public class NtripClient1_0:NtripClient
    {
        protected NtripClient1_0()
            :base()
        {

        }

        public NtripClient1_0(string strRecvData)
            : base(strRecvData)
        {
        }


        /// <summary>
        /// NotFound is answered with an empty source table instead of a 404 status line; codes
        /// other than NotFound and Unauthorized return null.
        /// </summary>
        public override string GetResponseInvalid(NtripErrorCode eCode)
        {
            string strResponse=null;
            switch (eCode)
            {
                case NtripErrorCode.NotFound:
                    strResponse = "SOURCETABLE 200 OK\r\n" + "\r\n";
                    break;
                case NtripErrorCode.Unauthorized:
                    // The header lines and body of GetSecdResponseAsUnauth follow.
                    strResponse = "HTTP/1.0 401 Unauthorized\r\n";
                    break;
                default:
                    break;
            }
            return strResponse;
        }

        /// <summary>
        /// Builds an instance through the protected parameterless constructor, which has no
        /// received data.
        /// </summary>
        public static NtripClient1_0 getInstance()
        {
            return new NtripClient1_0();
        }

    }
}
