/*
 * Page model behind the audit log and entity change search screen, open only to callers holding
 * the audit log default permission. Its nullable properties hold the filter values the page shows.
 * The constructor fills the three dropdown option lists. Both post handlers end by rendering the
 * same page, and the clear handler first sets every filter back to null.
 */
using System.Net;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Ixtetor.Vcp.AspNetCore.Mvc.UI.RazorPages;
using Ixtetor.Vcp.Auditing;
using Ixtetor.Vcp.AuditLogging.Permissions;
using Microsoft.AspNetCore.Mvc.Rendering;

namespace Ixtetor.Vcp.AuditLogging.Web.Pages.AuditLogs;

[Authorize(AuditLoggingPermissions.AuditLogs.Default)]
public class IndexModel : VcpPageModel
{
    public string? StartTime { get; set; }
    public string? EndTime { get; set; }
    public string? UserName { get; set; }
    public string? UrlFilter { get; set; }
    public int? MinExecutionDuration { get; set; }
    public int? MaxExecutionDuration { get; set; }
    public string? HttpMethod { get; set; }

    /// <summary>
    /// Typed as the enum, so this filter holds a status code value rather than free text.
    /// </summary>
    public HttpStatusCode? HttpStatusCode { get; set; }
    public string? ApplicationName { get; set; }
    public string? ClientIpAddress { get; set; }
    public string? CorrelationId { get; set; }
    /// <summary>
    /// A string matching the "true"/"false" values of HasExceptionList, with null meaning no filter
    /// on exceptions.
    /// </summary>
    public string? HasException { get; set; }

    public string? EntityChangeStartTime { get; set; }
    public string? EntityChangeEndTime { get; set; }
    public string? EntityChangeEntityTypeFullName { get; set; }
    public string? EntityId { get; set; }
    public EntityChangeType? EntityChangeChangeType { get; set; }

    public List<SelectListItem> EntityChangeChangeTypeList { get; set; }
    public List<SelectListItem> HttpMethodList { get; set; }
    public List<SelectListItem> HasExceptionList { get; set; }

    public IndexModel()
    {
        // The display text of each change type is localized through L, while the value stays the
        // enum name; a type named Created shows its translated label but submits "Created".
        EntityChangeChangeTypeList = EntityChangeMapper.GetChangeTypes()
            .Select(changeType => new SelectListItem(L[changeType.ToString()], changeType.ToString()))
            .ToList();
        // Text and value are the same method name, so these entries are not localized.
        HttpMethodList = new[] { "GET", "POST", "PUT", "PATCH", "DELETE", "HEAD", "OPTIONS" }
            .Select(method => new SelectListItem(method, method))
            .ToList();
        HasExceptionList = [new SelectListItem(L["Yes"], "true"), new SelectListItem(L["No"], "false")];
    }

    public virtual Task<IActionResult> OnPostAsync()
    {
        return Task.FromResult<IActionResult>(Page());
    }

    public virtual Task<IActionResult> OnPostClearAsync()
    {
        // One chained assignment sets each listed string filter to null.
        StartTime = EndTime = UserName = UrlFilter = HttpMethod = ApplicationName = ClientIpAddress = CorrelationId = null;
        MinExecutionDuration = MaxExecutionDuration = null;
        HttpStatusCode = null;
        HasException = null;

        EntityChangeStartTime = EntityChangeEndTime = EntityChangeEntityTypeFullName = EntityId = null;
        EntityChangeChangeType = null;

        return Task.FromResult<IActionResult>(Page());
    }
}
