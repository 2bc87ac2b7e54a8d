/*
 * Entry point that runs the WPF application on an STA thread with MainWindow.
 */
using System;
using System.Windows;

namespace Dranovel.Alletra.LocalizationTool
{
	public class App : Application
	{
		[STAThread]
		public static void Main()
		{
			App app = new App();
			app.Run(new MainWindow());
		}
	}
}
