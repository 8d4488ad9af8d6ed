// A row an item; a column is a property or a named function of an item.
function fillTable(table, columns, items, onClick) {
    table.innerHTML = `<tr>${columns.map(column => `<th>${column.name ?? column}</th>`).join('')}</tr>`;
    for (const item of items) {
        const row = table.insertRow();
        columns.forEach(column => row.insertCell().textContent = column.call ? column(item) : item[column]);
        row.onclick = () => onClick?.(item);
    }
}

const hasException = log => log.exceptions ? 'yes' : 'no';
const tabs = {
    AuditLogs: ['audit-logs', ['executionTime', 'userName', 'httpMethod', 'url', 'httpStatusCode', 'executionDuration', 'clientIpAddress', 'applicationName', hasException]],
    EntityChanges: ['entity-changes', ['changeTime', 'changeType', 'entityTypeFullName', 'entityId'], change => showEntityChange(change)]
};

for (const form of document.querySelectorAll('#AuditLogWrapper form')) {
    const tab = form.closest('.tab-pane').id;
    const [list, columns, onClick] = tabs[tab];
    const url = path => `/api/audit-logging/${list}${path}?` + new URLSearchParams([...new FormData(form)].filter(([, value]) => value));
    form.querySelector('.search-button').onclick = async () =>
        fillTable(document.getElementById(tab + 'Table'), columns, await (await fetch(url(''))).json(), onClick);
    form.querySelector('#ExportToExcelButton')?.addEventListener('click', () => location.href = url('/excel'));
}
