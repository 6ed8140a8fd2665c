// The canvas calls that HtmlCanvasInterop imports (module "HtmlCanvasInterop", loaded by ViewSurface2 under
// WebAssembly). canvas_setContext picks the canvas (by CSS selector, e.g. "#mainCanvas") that later calls draw on.
let ctx = null;

export function canvas_setContext(canvasId) { ctx = document.querySelector(canvasId).getContext("2d"); }
export function canvas_fill() { ctx.fill(); }
export function canvas_stroke() { ctx.stroke(); }
export function canvas_beginPath() { ctx.beginPath(); }
export function canvas_ellipse(x, y, radiusX, radiusY, rotation, startAngle, endAngle) { ctx.ellipse(x, y, radiusX, radiusY, rotation, startAngle, endAngle); }
export function canvas_fillRect(x, y, width, height) { ctx.fillRect(x, y, width, height); }
export function canvas_strokeRect(x, y, width, height) { ctx.strokeRect(x, y, width, height); }
export function canvas_clearRect(x, y, width, height) { ctx.clearRect(x, y, width, height); }
export function canvas_closePath() { ctx.closePath(); }
export function canvas_moveTo(x, y) { ctx.moveTo(x, y); }
export function canvas_lineTo(x, y) { ctx.lineTo(x, y); }
export function canvas_bezierCurveTo(cp1x, cp1y, cp2x, cp2y, x, y) { ctx.bezierCurveTo(cp1x, cp1y, cp2x, cp2y, x, y); }
export function canvas_quadraticCurveTo(cpx, cpy, x, y) { ctx.quadraticCurveTo(cpx, cpy, x, y); }
export function canvas_fillStyle(color) { ctx.fillStyle = color; }
export function canvas_strokeStyle(color) { ctx.strokeStyle = color; }
export function canvas_lineWidth(width) { ctx.lineWidth = width; }
export function canvas_transform(a, b, c, d, e, f) { ctx.transform(a, b, c, d, e, f); }
export function canvas_save() { ctx.save(); }
export function canvas_restore() { ctx.restore(); }
export function canvas_setAlpha(alpha) { ctx.globalAlpha = alpha; }
export function canvas_setTransform(a, b, c, d, e, f) { ctx.setTransform(a, b, c, d, e, f); }
export function canvas_textAlign(textAlign) { ctx.textAlign = textAlign; }
export function canvas_fillText(text, x, y) { ctx.fillText(text, x, y); }
export function canvas_font(font) { ctx.font = font; }
