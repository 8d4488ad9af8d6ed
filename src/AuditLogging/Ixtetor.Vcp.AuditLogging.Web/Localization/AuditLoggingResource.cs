/*
 * Declares an empty class with no members or behaviour.
 */
namespace Ixtetor.Vcp.AuditLogging.Localization;

public class AuditLoggingResource;
