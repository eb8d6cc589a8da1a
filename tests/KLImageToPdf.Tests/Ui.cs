using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ImageToPdf;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace KLImageToPdf.Tests
{
	/// <summary>
	/// Drives Form_Converter as a user does: its controls by name, clicks through the handlers the
	/// designer wired, and dialogs (Forms under Mono) answered from a WinForms timer.
	/// </summary>
	static class Ui
	{
		public static Form_Converter Open()
		{
			Form_Converter form = new Form_Converter();
			Unhook(form);
			form.Show();
			return form;
		}

		// Closing the window ends the process (Environment.Exit), so tests unhook that first.
		public static void Unhook(Form_Converter form)
		{
			form.FormClosed -= (FormClosedEventHandler)Delegate.CreateDelegate(typeof(FormClosedEventHandler), form, "Form_Converter_FormClosed");
		}

		public static T Get<T>(Form form, string name) where T : Control
		{
			return (T)form.Controls.Find(name, true)[0];
		}

		public static string Text(Form form, string statusLabel)
		{
			return Get<StatusStrip>(form, "statusStrip1").Items[statusLabel].Text;
		}

		// Clicks as the mouse does: a check box toggles, then the Click handler runs.
		public static void Click(Control control)
		{
			Raise(control, "OnClick");
		}

		public static void DoubleClick(Control control)
		{
			Raise(control, "OnDoubleClick");
		}

		static void Raise(Control control, string method)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
		}

		/// <summary>
		/// Runs click while a timer answers every modal dialog that opens, and returns each
		/// dialog seen as "caption: message".
		/// </summary>
		public static List<string> Answer(Action<Form> answer, Action click)
		{
			List<string> seen = new List<string>();
			using (Timer timer = new Timer())
			{
				timer.Interval = 100;
				timer.Tick += (sender, e) =>
				{
					foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					{
						FieldInfo message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
						seen.Add(dialog.Text + ": " + (message == null ? "" : message.GetValue(dialog)));
						answer(dialog);
					}
				};
				timer.Start();
				click();
			}
			return seen;
		}

		// A common dialog's form holds the dialog in a field named owner.
		public static CommonDialog Owner(Form dialog)
		{
			return (CommonDialog)dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog);
		}

		public static void PickFolder(Form dialog, string folder)
		{
			((FolderBrowserDialog)Owner(dialog)).SelectedPath = folder;
			dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
		}

		public static string Folder()
		{
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			return folder;
		}

		public static string Image(string folder, string name, int width, int height, ImageFormat format)
		{
			string path = Path.Combine(folder, name);
			using (Bitmap bitmap = new Bitmap(width, height))
			{
				bitmap.Save(path, format);
			}
			return path;
		}
	}
}
