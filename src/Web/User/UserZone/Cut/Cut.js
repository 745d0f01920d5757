// 剪刀的显示隐藏、改名、删除、移动，经PcutUpdate.aspx，然后刷新
function upd(query) {
    var x = new XMLHttpRequest();
    x.open('GET', 'PcutUpdate.aspx?' + query, false);
    x.send();
    location.reload();
}
function rename(id) {
    var title = prompt('标题');
    if (title) upd('type=2&Id=' + id + '&title=' + encodeURIComponent(title));
}
