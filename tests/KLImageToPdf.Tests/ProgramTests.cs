/*
 * Runs the real entry point, which blocks inside Application.Run. A 200 ms timer waits for the
 * form to appear, reads three status labels and closes the form so Main returns.
 */
using System.Linq;
using System.Windows.Forms;
using ImageToPdf;
using Xunit;

namespace KLImageToPdf.Tests
{
	public class ProgramTests
	{
		[Fact]
		public void StartOpensTheFormWithItsStatusBarFilled()
		{
			string[] status = null;
			Timer timer = new Timer();
			timer.Interval = 200;
			timer.Tick += (sender, e) =>
			{
				Form_Converter form = Application.OpenForms.OfType<Form_Converter>().FirstOrDefault();
				if (form == null)
					return;
				timer.Stop();
				status = new[] { Ui.Text(form, "toolStripStatusLabel2"), Ui.Text(form, "toolStripStatusLabel4"), Ui.Text(form, "toolStripStatusLabel5") };
				// Unhooked first, because the form's close handler would otherwise end the test
				// process.
				Ui.Unhook(form);
				form.Close();
			};
			timer.Start();

			typeof(Form_Converter).Assembly.EntryPoint.Invoke(null, null);

			Assert.NotNull(status);
			Assert.StartsWith("今天星期", status[0]);
			Assert.Equal("转换进度：0%", status[1]);
			Assert.Equal("文件数：0", status[2]);
		}
	}
}
