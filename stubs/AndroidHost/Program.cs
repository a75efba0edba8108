// Stands in for the Android device: starts the host, launches the app as the launcher would, and
// feeds typed lines (a terminal or piped script) to the text screen until `quit` or end of input.
using System;
using ElroVo.Droid;
using Xamarin.Forms.Platform.Android;

HeadlessHost.Start(Console.Out);
HeadlessHost.Launch<MainApplication, MainActivity>();
HeadlessHost.RunConsole(Console.In);
