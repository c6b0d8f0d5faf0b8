/*
 * Starts the WebAssembly app with App mounted on the #app element.
 */
using Microsoft.AspNetCore.Components.WebAssembly.Hosting;
using WFRP_Character_Sheet;

var builder = WebAssemblyHostBuilder.CreateDefault(args);
builder.RootComponents.Add<App>("#app");

await builder.Build().RunAsync();
