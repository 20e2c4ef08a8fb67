/*
 * Declares a class in the SQLite entity namespace with no members.
 */
namespace NtripCaster.DBEntitySQLite
{
    class ManagerLog
    {
    }
}
