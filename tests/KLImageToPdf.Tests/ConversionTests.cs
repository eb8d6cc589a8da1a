/*
 * Drives the converter's batch conversion as a user would. Each test fills the folder box and
 * image list, sets the store-path and adaptive check boxes, and clicks the convert button through
 * Convert. Convert records every modal prompt and answers it. Afterwards the tests read the PDFs
 * back with PdfReader and check which originals survived, what the list holds and the progress
 * label. The prompts are matched by their exact Chinese caption and message, so changing the
 * form's wording breaks these assertions.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using iTextSharp.text.pdf;
using Xunit;

namespace KLImageToPdf.Tests
{
	public class ConversionTests
	{
		/// <summary>
		/// Returns each dialog shown during the click as "caption: message". Setting DialogResult
		/// closes the modal box. On the success prompt, Yes keeps the source images and No deletes
		/// them.
		/// </summary>
		static List<string> Convert(Form form, DialogResult answer)
		{
			return Ui.Answer(dialog => dialog.DialogResult = answer, () => Ui.Get<Button>(form, "bt_batch_conver").PerformClick());
		}

		/// <summary>
		/// Fills the two controls directly, skipping the file dialogs, so a conversion can start
		/// from known paths.
		/// </summary>
		static void List(Form form, string folder, params string[] files)
		{
			Ui.Get<TextBox>(form, "txtselect").Text = folder;
			Ui.Get<ListBox>(form, "listBox1").Items.AddRange(files);
		}

		[Fact]
		public void NaturalSizeIntoTheStoreFolderKeepsTheOriginals()
		{
			string images = Ui.Folder();
			string store = Ui.Folder();
			string jpg = Ui.Image(images, "a.jpg", 40, 30, ImageFormat.Jpeg);
			string png = Ui.Image(images, "b.png", 30, 40, ImageFormat.Png);
			// Shares the base name "a" with a.jpg, so its PDF must not overwrite a.pdf; it comes
			// out as a.png.pdf instead.
			string sameName = Ui.Image(images, "a.png", 30, 40, ImageFormat.Png);
			using (Form form = Ui.Open())
			{
				List(form, images, jpg, png, sameName);
				Ui.Get<TextBox>(form, "txt_store_path").Text = store;

				// Exactly one prompt appears, and Yes keeps the three images.
				Assert.Equal(new[] { "系统提示: 转换成功，是否保留原有文件？" }, Convert(form, DialogResult.Yes));

				Assert.Equal("转换进度：100%", Ui.Text(form, "toolStripStatusLabel4"));
				Assert.Equal(1, new PdfReader(Path.Combine(store, "a.pdf")).NumberOfPages);
				Assert.Equal(1, new PdfReader(Path.Combine(store, "b.pdf")).NumberOfPages);
				Assert.Equal(1, new PdfReader(Path.Combine(store, "a.png.pdf")).NumberOfPages);
				Assert.True(File.Exists(jpg) && File.Exists(png) && File.Exists(sameName));
				// Nothing is removed from the list when the originals are kept.
				Assert.Equal(3, Ui.Get<ListBox>(form, "listBox1").Items.Count);
			}
		}

		[Fact]
		public void AdaptiveBesideTheImagesDeletesTheOriginalsAndFitsAWideImage()
		{
			string images = Ui.Folder();
			string small = Ui.Image(images, "small.jpg", 40, 30, ImageFormat.Jpeg);
			// At 1200 by 300, this image is far wider than a portrait page, so adaptive mode has
			// to turn the page.
			string wide = Ui.Image(images, "wide.png", 1200, 300, ImageFormat.Png);
			using (Form form = Ui.Open())
			{
				List(form, images, small, wide);
				Ui.Click(Ui.Get<CheckBox>(form, "cbone_adaptive"));
				// With the default path, each PDF lands beside its image in the images folder.
				Ui.Click(Ui.Get<CheckBox>(form, "cb_store_path"));

				// No deletes the converted images and empties the list.
				Assert.Equal(new[] { "系统提示: 转换成功，是否保留原有文件？" }, Convert(form, DialogResult.No));

				Assert.False(File.Exists(small) || File.Exists(wide));
				Assert.Empty(Ui.Get<ListBox>(form, "listBox1").Items);
				PdfReader portrait = new PdfReader(Path.Combine(images, "small.pdf"));
				// The 40 by 30 image is wider than tall, yet it still gets a portrait page; only
				// the oversized image turns the page.
				Assert.True(portrait.GetPageSizeWithRotation(1).Height > portrait.GetPageSizeWithRotation(1).Width);
				PdfReader landscape = new PdfReader(Path.Combine(images, "wide.pdf"));
				iTextSharp.text.Rectangle page = landscape.GetPageSizeWithRotation(1);
				Assert.True(page.Width > page.Height);
				// The image is drawn through the matrix "width 0 0 height x y cm".
				Match drawn = Regex.Match(System.Text.Encoding.ASCII.GetString(landscape.GetPageContent(1)), @"([\d.]+) 0 0 [\d.]+ -?[\d.]+ -?[\d.]+ cm");
				Assert.True(drawn.Success);
				// The first number of the cm matrix is the drawn width. Keeping it within one
				// point of the page width shows the image was scaled to fill the page across.
				Assert.InRange(float.Parse(drawn.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture), page.Width - 1, page.Width);
			}
		}

		[Fact]
		public void AdaptiveWithoutTheFontConvertsAndKeepsAnImageThatFailed()
		{
			string images = Ui.Folder();
			string jpg = Ui.Image(images, "a.jpg", 40, 30, ImageFormat.Jpeg);
			string bad = Path.Combine(images, "bad.jpg");
			File.WriteAllText(bad, "not an image");
			// Saved so the finally block can restore it for the tests that run after this one.
			string start = Environment.CurrentDirectory;
			// The font's links lie in the test's own folder only, and iTextSharp keeps a font it
			// has read in a cache.
			Environment.CurrentDirectory = images;
			// Clears iTextSharp's private static font cache, so a font loaded by an earlier test
			// cannot hide that the font is missing here.
			object cache = typeof(BaseFont).GetField("FontCache", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			cache.GetType().GetMethod("Clear").Invoke(cache, null);
			try
			{
				using (Form form = Ui.Open())
				{
					List(form, images, jpg, bad);
					Ui.Click(Ui.Get<CheckBox>(form, "cbone_adaptive"));
					Ui.Click(Ui.Get<CheckBox>(form, "cb_store_path"));

					List<string> seen = Convert(form, DialogResult.No);

					// Two prompts appear: the error for bad.jpg first, then the usual completion
					// prompt.
					Assert.Equal(2, seen.Count);
					Assert.Contains("bad.jpg is not a recognized image format", seen[0]);
					Assert.Equal(1, new PdfReader(Path.Combine(images, "a.pdf")).NumberOfPages);
					Assert.False(File.Exists(jpg));
					// Answering No deletes a.jpg, which converted, but leaves bad.jpg, which
					// failed.
					Assert.True(File.Exists(bad));
				}
			}
			finally
			{
				Environment.CurrentDirectory = start;
			}
		}

		/// <summary>
		/// Runs once with adaptive mode off and once with it on, so both conversion paths must
		/// overwrite the target.
		/// </summary>
		[Theory]
		[InlineData(false)]
		[InlineData(true)]
		public void AnExistingReadOnlyPdfIsReplaced(bool adaptive)
		{
			string images = Ui.Folder();
			string jpg = Ui.Image(images, "a.jpg", 40, 30, ImageFormat.Jpeg);
			string pdf = Path.Combine(images, "a.pdf");
			File.WriteAllText(pdf, "old");
			// A read-only file already sits at the PDF's target name.
			File.SetAttributes(pdf, FileAttributes.ReadOnly);
			using (Form form = Ui.Open())
			{
				List(form, images, jpg);
				Ui.Get<CheckBox>(form, "cbone_adaptive").Checked = adaptive;
				Ui.Click(Ui.Get<CheckBox>(form, "cb_store_path"));

				// A single prompt means no error dialog came from the read-only target.
				Assert.Single(Convert(form, DialogResult.Yes));

				// The text "old" is not a PDF, so reading one page proves the file was replaced.
				Assert.Equal(1, new PdfReader(pdf).NumberOfPages);
			}
		}

		[Fact]
		public void AnEmptyListOrStorePathIsRefusedAndConvertsNothing()
		{
			string images = Ui.Folder();
			string jpg = Ui.Image(images, "a.jpg", 40, 30, ImageFormat.Jpeg);
			using (Form form = Ui.Open())
			{
				// The empty list is checked first; OK just dismisses the error box.
				Assert.Equal(new[] { "错误提示: 注意：列表内容不能为空！" }, Convert(form, DialogResult.OK));

				List(form, images, jpg);
				// With the list filled but neither a store path typed nor the default chosen, the
				// store-path check refuses next.
				Assert.Equal(new[] { "错误提示: 注意：存放文件(文件夹)路径不能为空！" }, Convert(form, DialogResult.OK));

				Assert.Equal(new[] { jpg }, Directory.GetFiles(images));
				Assert.Equal("转换进度：0%", Ui.Text(form, "toolStripStatusLabel4"));
			}
		}
	}
}
