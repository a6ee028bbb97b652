/*
 * Opens the main window and checks its title, the order of its three top menus and its 15 toolbar
 * buttons.
 */
using System.Windows.Forms;
using Xunit;

namespace RoomDesigner.Tests
{
	public class MainWindowTests
	{
		[Fact]
		public void MainWindowOpensWithItsMenus()
		{
			using (Ui ui = new Ui())
			{
				Assert.True(ui.Form.Visible);
				Assert.Equal("Room Designer", ui.Form.Text);
				MainMenu menu = ui.Form.Menu;
				Assert.Equal(new string[] { "&File", "Actions", "&Designer" },
					new string[] { menu.MenuItems[0].Text, menu.MenuItems[1].Text, menu.MenuItems[2].Text });
				Assert.Equal(15, ui.Get<ToolBar>("tbarButtons").Buttons.Count);
			}
		}
	}
}
