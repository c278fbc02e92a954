FlyView.init({
    title: "{{config:title}}",
    fileTypes: "{{config:fileTypes}}",
    icon: "{{image:img/icon.png}}"
});
