/*
 * Checks the Blazor drawing output in two ways. One test starts the web host on a loopback port
 * and searches the served page for the demo shapes' SVG markup. The other renders a single ellipse
 * through BlazorDrawingContext inside a RenderFragment, passes it to a minimal component, and
 * compares the static HTML from HtmlRenderer exactly.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Belrelio.Diagrams;
using Belrelio.Drawing;
using Belrelio.Drawing.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Xunit;

namespace Belrelio.Drawing.Blazor.Tests
{
    public class BlazorHostTests
    {
        [Fact]
        public async Task PageHoldsTheDemoShapes()
        {
            // The host on 127.0.0.1, on a free port
            using var factory = new WebApplicationFactory<Program>();
            // Port 0 lets the operating system pick a free port. UseKestrel makes the factory
            // serve over a real socket instead of the in-memory test server.
            factory.UseKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, 0));
            factory.StartServer();
            HttpClient client = factory.CreateClient();
            // The client's base address comes from the started server, so this confirms the
            // loopback binding took effect.
            Assert.Equal("127.0.0.1", client.BaseAddress.Host);
            string page = await client.GetStringAsync("/");

            // DemoEnvironment's green rectangle and dashed yellow decision, drawn by ViewSurface2's SVG scene
            Assert.Contains("<g data-type=\"Page\">", page);
            // Each shape sits in a group whose translation matrix carries its location, so the
            // shape's own coordinates start at 0,0.
            Assert.Contains("<g transform=\"matrix(1 0 0 1 100 100)\"><rect x=\"0\" y=\"0\" width=\"100\" height=\"100\" rx=\"0\" ry=\"0\" fill=\"#008000\"", page);
            Assert.Contains("<g transform=\"matrix(1 0 0 1 200 200)\"><path d=\"M50,0L100,50L50,100L0,50L50,0z\" fill=\"#FFFF00\"", page);
            Assert.Contains("stroke-dasharray=\"10 5 2 5 2 5\"", page);
            // The framework script reference shows the full app page was served, not only the
            // diagram markup.
            Assert.Contains("_framework/blazor.web.js", page);
        }

        [Fact]
        public async Task DrawingContextRendersAnElementAsSvg()
        {
            var ellipse = new EllipseBlock() { Location = new Vector2D(10, 20), Size = new Vector2D(30, 40), Fill = FillPattern.Red, Stroke = FillPattern.Black };
            RenderFragment draw = builder =>
            {
                // The context writes SVG elements straight into the builder of the component being
                // rendered.
                var context = new BlazorDrawingContext(builder);
                ellipse.GetVisual(context).Draw(context);
            };

            var services = new ServiceCollection().AddLogging().BuildServiceProvider();
            await using var renderer = new HtmlRenderer(services, services.GetRequiredService<ILoggerFactory>());
            // Rendering has to run on the renderer's dispatcher, and Fragment receives the drawing
            // through its Content parameter.
            string html = await renderer.Dispatcher.InvokeAsync(async () =>
                (await renderer.RenderComponentAsync<Fragment>(ParameterView.FromDictionary(new Dictionary<string, object> { ["Content"] = draw }))).ToHtmlString());

            // The ellipse is centred in its 30 by 40 box, so cx 15, cy 20 and both radii are half
            // the size; the group moves it to 10,20.
            Assert.Equal("<g transform=\"matrix(1 0 0 1 10 20)\"><ellipse cx=\"15\" cy=\"20\" rx=\"15\" ry=\"20\" fill=\"#FF0000\" fill-opacity=\"1\" " +
                "stroke=\"#000000\" stroke-opacity=\"1\" stroke-linecap=\"round\" stroke-linejoin=\"round\" stroke-width=\"1\" stroke-dasharray=\"none\"></ellipse></g>", html);
        }

        class Fragment : ComponentBase
        {
            [Parameter]
            public RenderFragment Content { get; set; }

            /// <summary>
            /// Sequence 0 holds the fragment alone, so the HTML contains only what the drawing
            /// context emits.
            /// </summary>
            protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, Content);
        }
    }
}
