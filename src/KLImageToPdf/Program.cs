/*
 * Runs the image-to-PDF converter form as the application's main window.
 */
using System;
using System.Windows.Forms;

namespace KLImageToPdf
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new ImageToPdf.Form_Converter());
		}
	}
}
