// Stand-in for the framework's auditing enum.
namespace Ixtetor.Vcp.Auditing;

public enum EntityChangeType
{
    Created,
    Updated,
    Deleted
}
