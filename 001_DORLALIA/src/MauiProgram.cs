/*
 * Creates the MAUI application host. It registers App, the barcode reader, Community Toolkit core
 * and markup, two Open Sans fonts under short aliases, and Mopups, then builds and returns the
 * app.
 */
using CommunityToolkit.Maui;
using CommunityToolkit.Maui.Markup;
using Mopups.Hosting;
using ZXing.Net.Maui.Controls;
using Plugin.Maui.Biometric;
using DORLALIA.Views;
using DORLALIA.ViewModels.Base;

namespace DORLALIA;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
        MauiAppBuilder builder = MauiApp.CreateBuilder();

		builder.UseMauiApp<App>().UseBarcodeReader().UseMauiCommunityToolkit().UseMauiCommunityToolkitCore().UseMauiCommunityToolkitMarkup().ConfigureFonts(fonts =>
        {
            // The second argument is the alias that XAML and styles use for the font file.
            fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
			fonts.AddFont("OpenSans-Semibold.ttf", "OpenSansSemibold");
        })
            .UseMauiCommunityToolkit()
            .ConfigureMopups();
        
		return builder.Build();
	}
}
