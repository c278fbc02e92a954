// FlyView: when the pointer rests on a link to a document of a listed type, a small fly-out
// shows the document's name under the link.
var FlyView = {
    init: function (settings) {
        var types = settings.fileTypes.toLowerCase().split(/\r?\n/);
        var box = document.createElement("div");
        box.style.cssText = "position:absolute;display:none;padding:4px;border:1px solid #888;background:#fff;z-index:9999";
        document.body.appendChild(box);
        document.body.onmouseover = function (e) {
            var link = (e || window.event).target || window.event.srcElement;
            var name = link.tagName == "A" ? link.pathname.split("/").pop() : "";
            if (name && types.indexOf(name.split(".").pop().toLowerCase()) >= 0) {
                box.innerHTML = "<img src='" + settings.icon + "'> " + settings.title + ": " + decodeURIComponent(name);
                var r = link.getBoundingClientRect();
                box.style.left = (r.left + document.documentElement.scrollLeft) + "px";
                box.style.top = (r.bottom + document.documentElement.scrollTop) + "px";
                box.style.display = "block";
            } else {
                box.style.display = "none";
            }
        };
    }
};
