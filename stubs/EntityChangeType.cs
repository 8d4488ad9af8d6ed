// Stand-in for the framework's auditing enum: how an audited entity changed.
namespace Ixtetor.Vcp.Auditing;

public enum EntityChangeType
{
    Created,
    Updated,
    Deleted
}
