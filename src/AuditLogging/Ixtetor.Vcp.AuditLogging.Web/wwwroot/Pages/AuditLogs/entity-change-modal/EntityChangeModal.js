// Lists an entity change's property changes in a Bootstrap modal.
function showEntityChange(change) {
    const modal = document.getElementById('EntityChangeModal') ?? document.body.appendChild(Object.assign(document.createElement('div'), {
        id: 'EntityChangeModal', className: 'modal', tabIndex: -1,
        innerHTML: '<div class="modal-dialog modal-lg"><div class="modal-content"><table class="table"></table></div></div>'
    }));
    fillTable(modal.querySelector('table'), ['propertyName', 'originalValue', 'newValue'], change.propertyChanges);
    bootstrap.Modal.getOrCreateInstance(modal).show();
}
