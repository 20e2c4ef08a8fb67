/*
 * Contract for entities that build their own insert, update and delete SQL text.
 */
namespace NtripCaster.Interface
{
    public  interface IDBGetWriteStr
    {

        string GetInsertStr();

        string GetUpdateStr();

        string GetDeleteStr();
    }
}
