/*
 * Holds two permission names; Export is Default with ".Export" appended.
 */
namespace Ixtetor.Vcp.AuditLogging.Permissions;

public static class AuditLoggingPermissions
{
    public static class AuditLogs
    {
        public const string Default = "AuditLogging.AuditLogs";
        public const string Export = Default + ".Export";
    }
}
