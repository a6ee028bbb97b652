/*
 * Hosts a View control docked to fill a 500 by 500 client area and hands it the room to draw in
 * 3D. The constructor calls Show, so creating a GLCanvas opens the window.
 */
using CsGL.OpenGL;
using System.Windows.Forms;
using RoomAndRoomItems;
using System.Drawing;

namespace openGLDrawing {
	public class GLCanvas : Form {
		public View view;
		public GLCanvas(RoomAndRoomItems.Room room_in) 
        {
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(500, 500);
            this.Name = "GLCanvas";
			this.Text = "Your room in 3D :  Use Page Up, Page Down and the arrow keys to walk in the room.";
			view = new View(room_in);
			this.view.Parent = this;
			this.view.Dock = System.Windows.Forms.DockStyle.Fill;
			Show();
		}
    }
}
