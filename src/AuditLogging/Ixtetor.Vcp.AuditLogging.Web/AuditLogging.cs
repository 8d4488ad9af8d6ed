/*
 * Defines the stored audit records (request logs, entity changes and their property changes), an
 * EF Core context over them, and query-string filter records. For each of two lists it builds one
 * query function and maps two GET endpoints from it: a JSON list needing the default permission
 * and an Excel download needing the export permission. Because both endpoints share the query,
 * they always return the same rows in the same order. Filters run as LINQ translated to the
 * database, and a null filter field switches that condition off.
 */
using System.Net;
using Ixtetor.Vcp.Auditing;
using Ixtetor.Vcp.AuditLogging.Permissions;
using Microsoft.EntityFrameworkCore;
using MiniExcelLibs;
using MiniExcelLibs.Attributes;

namespace Ixtetor.Vcp.AuditLogging;

public record AuditLog(int Id, string? ApplicationName, string? UserName, DateTime ExecutionTime, int ExecutionDuration,
    string? ClientIpAddress, string? CorrelationId, string? HttpMethod, string? Url, int HttpStatusCode, string? Exceptions)
{
    /// <summary>
    /// The Excel export skips this list, so each log is one sheet row of scalar columns. The
    /// audit-logs query has no Include for it, so logs listed by the API carry it empty.
    /// </summary>
    [ExcelIgnore] public List<EntityChange> EntityChanges { get; init; } = [];
}

public record EntityChange(int Id, DateTime ChangeTime, EntityChangeType ChangeType, string? EntityId, string? EntityTypeFullName)
{
    [ExcelIgnore] public List<EntityPropertyChange> PropertyChanges { get; init; } = [];
}

public record EntityPropertyChange(int Id, string? PropertyName, string? OriginalValue, string? NewValue);

public static class EntityChangeMapper
{
    /// <summary>
    /// Returns every defined EntityChangeType value, ordered by underlying value as Enum.GetValues
    /// gives them.
    /// </summary>
    public static EntityChangeType[] GetChangeTypes() => Enum.GetValues<EntityChangeType>();
}

/// <summary>
/// EntityPropertyChange has no set of its own; it enters the model only through
/// EntityChange.PropertyChanges.
/// </summary>
public class AuditLoggingDbContext(DbContextOptions<AuditLoggingDbContext> options) : DbContext(options)
{
    public DbSet<AuditLog> AuditLogs => Set<AuditLog>();
    public DbSet<EntityChange> EntityChanges => Set<EntityChange>();
}

/// <summary>
/// Bound from the query string through [AsParameters]; HttpStatusCode is given by enum name, such
/// as OK.
/// </summary>
public record AuditLogFilter(DateTime? StartTime, DateTime? EndTime, string? UserName, string? UrlFilter, int? MinExecutionDuration, int? MaxExecutionDuration,
    string? HttpMethod, HttpStatusCode? HttpStatusCode, string? ApplicationName, string? ClientIpAddress, string? CorrelationId, bool? HasException);

public record EntityChangeFilter(DateTime? EntityChangeStartTime, DateTime? EntityChangeEndTime, EntityChangeType? EntityChangeChangeType, string? EntityId, string? EntityTypeFullName);

// The lists, newest first, and their exports; text filters match by containing.
public static class AuditLoggingApi
{
    public static void MapAuditLoggingApi(this WebApplication app)
    {
        // A null text filter becomes "" and a null column is compared as "", so Contains("")
        // matches every row. EndTime is an exclusive bound at the next midnight: with EndTime on
        // day D, a log at D 23:30 is kept and one at D+1 00:00 is not. HasException compares
        // whether Exceptions is non-null with the flag.
        app.MapList("audit-logs", (AuditLoggingDbContext db, AuditLogFilter f) => db.AuditLogs
            .Where(l => l.ExecutionTime >= (f.StartTime ?? DateTime.MinValue) && l.ExecutionTime < DayAfter(f.EndTime)
                && (l.UserName ?? "").Contains(f.UserName ?? "") && (l.Url ?? "").Contains(f.UrlFilter ?? "")
                && l.ExecutionDuration >= (f.MinExecutionDuration ?? 0) && l.ExecutionDuration <= (f.MaxExecutionDuration ?? int.MaxValue)
                && (l.HttpMethod ?? "").Contains(f.HttpMethod ?? "") && (f.HttpStatusCode == null || l.HttpStatusCode == (int)f.HttpStatusCode)
                && (l.ApplicationName ?? "").Contains(f.ApplicationName ?? "") && (l.ClientIpAddress ?? "").Contains(f.ClientIpAddress ?? "")
                && (l.CorrelationId ?? "").Contains(f.CorrelationId ?? "") && (f.HasException == null || (l.Exceptions != null) == f.HasException))
            .OrderByDescending(l => l.ExecutionTime));
        // Include loads the property changes so they appear in the JSON. A null change type
        // compares each row with itself, and EntityId must match exactly unless it is empty.
        app.MapList("entity-changes", (AuditLoggingDbContext db, EntityChangeFilter f) => db.EntityChanges.Include(c => c.PropertyChanges)
            .Where(c => c.ChangeTime >= (f.EntityChangeStartTime ?? DateTime.MinValue) && c.ChangeTime < DayAfter(f.EntityChangeEndTime)
                && c.ChangeType == (f.EntityChangeChangeType ?? c.ChangeType)
                && (string.IsNullOrEmpty(f.EntityId) || c.EntityId == f.EntityId) && (c.EntityTypeFullName ?? "").Contains(f.EntityTypeFullName ?? ""))
            .OrderByDescending(c => c.ChangeTime));
    }

    /// <summary>
    /// Drops the time of day and adds a day, so day D at 12:00 gives D+1 00:00. Null gives
    /// MaxValue, which excludes nothing. It reads only the filter, so it is evaluated before the
    /// query is sent.
    /// </summary>
    private static DateTime DayAfter(DateTime? day) => day?.Date.AddDays(1) ?? DateTime.MaxValue;

    private static void MapList<TFilter, T>(this WebApplication app, string list, Func<AuditLoggingDbContext, TFilter, IQueryable<T>> query)
    {
        // Routes to /api/audit-logging/{list}.
        app.MapGet("/api/audit-logging/" + list, ([AsParameters] TFilter filter, AuditLoggingDbContext db) => query(db, filter).ToListAsync())
            .RequireAuthorization(AuditLoggingPermissions.AuditLogs.Default);
        app.MapGet($"/api/audit-logging/{list}/excel", async ([AsParameters] TFilter filter, AuditLoggingDbContext db) =>
        {
            var stream = new MemoryStream();
            // MiniExcel writes a header row and then one row per item.
            await stream.SaveAsAsync(await query(db, filter).ToListAsync());
            // Rewinds the stream so the file result reads from the first byte rather than from the
            // end.
            stream.Position = 0;
            return Results.File(stream, fileDownloadName: list + ".xlsx");
        }).RequireAuthorization(AuditLoggingPermissions.AuditLogs.Export);
    }
}
