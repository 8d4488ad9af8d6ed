using Ixtetor.Vcp.Auditing;

namespace Ixtetor.Vcp.AuditLogging;

public static class EntityChangeMapper
{
    public static EntityChangeType[] GetChangeTypes() => Enum.GetValues<EntityChangeType>();
}
