// The functions that JsUtils calls: pointer capture for ViewSurface2, and the window size, reported on each
// resize to JsUtils.ReportWindowSizeChanged.
window.belrelioUtils = {
    captureMouse: function (element, pointerId) {
        element.setPointerCapture(pointerId);
    },
    releaseMouse: function (element, pointerId) {
        element.releasePointerCapture(pointerId);
    },
    getWindowSize: function () {
        return { width: window.innerWidth, height: window.innerHeight, devicePixelRatio: window.devicePixelRatio };
    }
};

window.addEventListener("resize", function () {
    DotNet.invokeMethodAsync("Belrelio.Drawing.Blazor", "ReportWindowSizeChanged", window.belrelioUtils.getWindowSize());
});
