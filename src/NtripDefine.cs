/*
 * Shared enums for position states, remote node kinds, NTRIP error codes and database write kinds.
 */
namespace NtripCaster
{
    public enum PosState
    {
        InPos, NoPos, Fixed, Float, NoDif, Dif, InvalidPPS, Computing, Unknow
    }
    public enum RemoteNodeType
    {
        Serv,client
    }

    /// <summary>
    /// 把NTRIP各个版本的错误号统一
    /// </summary>
    public enum NtripErrorCode
    {
        /// <summary>
        /// The numeric values are HTTP-style status numbers, so casting to int gives the code
        /// directly, for example NotFound gives 404.
        /// </summary>
        OK = 200,
        Unauthorized = 401,
        NotFound=404,
        Conflict=409,
        InternalServerError=500,
        NotImplemented=501,
        ServiceUnavailable=503,
        unknowServer=504
    }

    public enum DBWriteType
    {
        Insert,Update,Delete
    }
}
