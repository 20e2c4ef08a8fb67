/*
 * An internal class with no members.
 */
namespace NtripCaster.DBEntry
{
    class ManagerLog
    {
    }
}
