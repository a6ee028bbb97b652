/*
 * Checks the File menu through the main window: saving a room and loading it back, a corrupt room
 * file, the bitmap export and the save prompt on quit. Dialogs are answered before each menu call,
 * and files go to random names in the temp folder and are deleted at the end.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using RoomAndRoomItems;
using Xunit;

namespace RoomDesigner.Tests
{
	public class FileTests
	{
		static string TempFile(string extension)
		{
			return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + extension);
		}

		[Fact]
		public void SaveNewAndLoadRoom()
		{
			using (Ui ui = new Ui())
			{
				ui.Tool("tbarWall");
				ui.Drag(20, 20, 300, 20);
				ui.Menu("mItemWindow2Wing");
				ui.Drag(50, 20, 120, 20);
				ui.Plan.Size = new Size(500, 420);
				// Blocks are compared by their text form after reloading.
				string[] blocks = { ui.Blocks[0].ToString(), ui.Blocks[1].ToString() };

				string path = TempFile(".rdf");
				Ui.Answer("Save", path);
				ui.Menu("mnuSaveState");
				// The header starts with the block count 2, then a 0, then the plan's height 420
				// before its width 500.
				Assert.StartsWith("2 0 420 500", File.ReadAllText(path));

				ui.Menu("mnuNewRoom");
				Assert.Empty(ui.Blocks);
				// A different size here shows that loading restores 500 by 420.
				ui.Plan.Size = new Size(300, 300);

				Ui.Answer("Open", path);
				ui.Menu("mnuLoadState");
				Assert.Equal(blocks, new string[] { ui.Blocks[0].ToString(), ui.Blocks[1].ToString() });
				Assert.Equal(new Size(500, 420), ui.Plan.Size);
				File.Delete(path);
			}
		}

		[Fact]
		public void CorruptRoomFileLeavesAnEmptyRoom()
		{
			using (Ui ui = new Ui())
			{
				ui.Tool("tbarWall");
				ui.Drag(20, 20, 300, 20);
				string path = TempFile(".rdf");
				// The wall line's last field is not a number; loading then clears the wall drawn
				// above instead of keeping it.
				File.WriteAllText(path, "1 0 396 448\nRoomAndRoomItems.Wall 20|20|x\n");
				Ui.Answer("Open", path, "OK");
				ui.Menu("mnuLoadState");
				Assert.Equal(new object[] { "Room Designer File is corrupt." }, Ui.Said.ToArray());
				Assert.Empty(ui.Blocks);
				File.Delete(path);
			}
		}

		[Fact]
		public void PlanIsSavedAsBitmap()
		{
			using (Ui ui = new Ui())
			{
				ui.Menu("mItemColumnRect");
				ui.Drag(100, 100, 150, 150);
				string path = TempFile(".bmp");
				Ui.Answer("Save", path);
				ui.Menu("mnuSaveBitmap");
				using (Bitmap bmp = new Bitmap(path))
				{
					Assert.Equal(ui.Plan.Size, bmp.Size);
					// The column spans 100 to 150 each way, so (125, 125) is inside it and (300,
					// 300) is empty plan.
					Assert.Equal(Color.LightGray.ToArgb(), bmp.GetPixel(125, 125).ToArgb());
					Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(300, 300).ToArgb());
				}
				File.Delete(path);
			}
		}

		[Fact]
		public void QuitAsksWhetherToSave()
		{
			using (Ui ui = new Ui())
			{
				ui.Tool("tbarWall");
				ui.Drag(20, 20, 300, 20);

				Ui.Answer("Cancel");
				ui.Menu("mnuQuit");
				Assert.Equal(new object[] { "Do you want to save changes to your room?" }, Ui.Said.ToArray());
				Assert.True(ui.Form.Visible);

				// a save given up keeps the room open
				Ui.Answer("Yes", "Cancel", "");
				// Yes to saving, then Cancel and an empty name in the save dialog.
				ui.Menu("mnuQuit");
				Assert.False(ui.Form.IsDisposed);

				string path = TempFile(".rdf");
				Ui.Answer("Yes", "Save", path);
				ui.Menu("mnuQuit");
				Assert.True(File.Exists(path));
				Assert.True(ui.Form.IsDisposed);
				File.Delete(path);
			}
			using (Ui ui = new Ui())
			{
				Ui.Answer("No");
				ui.Menu("mnuQuit");
				Assert.True(ui.Form.IsDisposed);
			}
		}
	}
}
