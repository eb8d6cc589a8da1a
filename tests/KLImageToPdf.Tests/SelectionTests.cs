/*
 * Covers how the form gathers its inputs and runs its timers. In file mode, double-clicking the
 * folder box opens a file dialog whose picks fill the list. In folder mode, a folder dialog fills
 * the list with that folder's images. The store-path box and its default toggle are also checked,
 * along with the clock, elapsed-time label and scrolling notice. Dialogs are answered by Ui.Answer
 * while the triggering call blocks.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace KLImageToPdf.Tests
{
	public class SelectionTests
	{
		[Fact]
		public void FileModeListsThePickedImagesOnly()
		{
			string images = Ui.Folder();
			string jpg = Ui.Image(images, "a.jpg", 4, 4, ImageFormat.Jpeg);
			string png = Ui.Image(images, "b.png", 4, 4, ImageFormat.Png);
			// A non-image is offered in the dialog to show it is filtered out of the list.
			string text = Path.Combine(images, "notes.txt");
			File.WriteAllText(text, "");
			using (Form form = Ui.Open())
			{
				// The file dialog goes to a folder typed in its File name box, then takes quoted
				// names there, each through its Open button.
				Ui.Answer(dialog =>
				{
					// The dialog's private File name box is reached by reflection, since the
					// open-file dialog here is an ordinary Form.
					ComboBox name = (ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Ui.Owner(dialog));
					Button open = dialog.Controls.OfType<Button>().First(b => b.Text == "Open");
					name.Text = images;
					open.PerformClick();
					name.Text = "\"a.jpg\" \"b.png\" \"notes.txt\"";
					open.PerformClick();
				}, () => Ui.DoubleClick(Ui.Get<TextBox>(form, "txtselect")));

				// Only the two images are listed, in the order picked, and notes.txt is dropped.
				Assert.Equal(new[] { jpg, png }, Ui.Get<ListBox>(form, "listBox1").Items.Cast<string>());
				Assert.Equal(images, Ui.Get<TextBox>(form, "txtselect").Text);
				Assert.Equal("文件数：2", Ui.Text(form, "toolStripStatusLabel5"));
			}
		}

		[Fact]
		public void FolderModeListsTheFoldersImages()
		{
			string images = Ui.Folder();
			string jpg = Ui.Image(images, "a.jpg", 4, 4, ImageFormat.Jpeg);
			File.WriteAllText(Path.Combine(images, "notes.txt"), "");
			using (Form form = Ui.Open())
			{
				CheckBox folderMode = Ui.Get<CheckBox>(form, "cb_select_file");
				// Stale entries set up beforehand show that switching mode clears the list and the
				// folder box.
				Ui.Get<ListBox>(form, "listBox1").Items.Add("old");
				Ui.Get<TextBox>(form, "txtselect").Text = "old";
				Ui.Click(folderMode);
				Assert.Equal("选择文件夹：", folderMode.Text);
				Assert.Empty(Ui.Get<ListBox>(form, "listBox1").Items);
				Assert.Equal("", Ui.Get<TextBox>(form, "txtselect").Text);

				// The folder dialog's pick adds only the folder's images, not notes.txt.
				Ui.Answer(dialog => Ui.PickFolder(dialog, images), () => Ui.Get<Button>(form, "bt_select_file").PerformClick());

				Assert.Equal(new[] { jpg }, Ui.Get<ListBox>(form, "listBox1").Items.Cast<string>());
				Assert.Equal(images, Ui.Get<TextBox>(form, "txtselect").Text);
				Assert.Equal("文件数：1", Ui.Text(form, "toolStripStatusLabel5"));
			}
		}

		[Fact]
		public void StorePathIsPickedOrSwitchedToTheDefault()
		{
			string store = Ui.Folder();
			using (Form form = Ui.Open())
			{
				TextBox box = Ui.Get<TextBox>(form, "txt_store_path");
				Button button = Ui.Get<Button>(form, "bt_store_path");
				CheckBox useDefault = Ui.Get<CheckBox>(form, "cb_store_path");
				// Double-clicking the store box opens a folder dialog, and the chosen folder is
				// written into the box.
				Ui.Answer(dialog => Ui.PickFolder(dialog, store), () => Ui.DoubleClick(box));
				Assert.Equal(store, box.Text);

				Ui.Click(useDefault);
				Assert.Equal("默认路径：", useDefault.Text);
				// Choosing the default path disables typing or browsing for one, and unchecking
				// enables both again.
				Assert.False(box.Enabled || button.Enabled);

				Ui.Click(useDefault);
				Assert.Equal("存放路径：", useDefault.Text);
				Assert.True(box.Enabled && button.Enabled);
			}
		}

		[Fact]
		public void StatusBarTicksAndTheNoticeScrollsAndChangesColour()
		{
			using (Form form = Ui.Open())
			{
				Label notice = Ui.Get<Label>(form, "lbl_one");
				string text = notice.Text;
				string clock = Ui.Text(form, "toolStripStatusLabel1");
				HashSet<Color> colours = new HashSet<Color> { notice.ForeColor };
				Stopwatch watch = Stopwatch.StartNew();
				// Pumps messages so the form's timers fire, stopping once three colours are seen
				// or after five seconds.
				while (colours.Count < 3 && watch.ElapsedMilliseconds < 5000)
				{
					Application.DoEvents();
					Thread.Sleep(10);
					colours.Add(notice.ForeColor);
				}

				Assert.Contains(Color.BlueViolet, colours);
				Assert.Contains(Color.Red, colours);
				Assert.NotEqual(clock, Ui.Text(form, "toolStripStatusLabel1"));
				Assert.NotEqual("用时：0秒", Ui.Text(form, "toolStripStatusLabel3"));
				Assert.NotEqual(text, notice.Text);
				// The notice scrolls by rotating its text, so any rotation appears in the text
				// doubled. For example, "abc" becomes "bca", which is found in "abcabc".
				Assert.Contains(notice.Text, text + text);
			}
		}
	}
}
