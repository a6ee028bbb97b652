// Stand-in for CsGL's OpenGLControl: a control that draws with a GLX context made on its own X window
// (Mono's Windows Forms on X11 gives every control one).
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CsGL.OpenGL
{
	/// <summary>
	/// When the handle is made, reads the X display from Mono's X11 driver by reflection, makes a
	/// double-buffered context with a 16-bit depth buffer current on the window and runs
	/// InitGLContext; each paint calls glDraw and swaps buffers, and destroying the handle frees
	/// the context.
	/// </summary>
	public class OpenGLControl : Control
	{
		const string LIB_GL = "libGL.so.1";
		const int GLX_RGBA = 4, GLX_DOUBLEBUFFER = 5, GLX_DEPTH_SIZE = 12;
		const int WM_KEYDOWN = 0x0100;

		[DllImport("libX11.so.6")] static extern int XDefaultScreen(IntPtr display);
		[DllImport(LIB_GL)] static extern IntPtr glXChooseVisual(IntPtr display, int screen, int[] attributes);
		[DllImport(LIB_GL)] static extern IntPtr glXCreateContext(IntPtr display, IntPtr visual, IntPtr shareList, bool direct);
		[DllImport(LIB_GL)] static extern bool glXMakeCurrent(IntPtr display, IntPtr drawable, IntPtr context);
		[DllImport(LIB_GL)] static extern void glXSwapBuffers(IntPtr display, IntPtr drawable);
		[DllImport(LIB_GL)] static extern void glXDestroyContext(IntPtr display, IntPtr context);

		IntPtr display = IntPtr.Zero;
		IntPtr context = IntPtr.Zero;
		bool preprocessed = false;

		protected virtual void InitGLContext()
		{
		}

		public virtual void glDraw()
		{
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			Type x11 = Type.GetType("System.Windows.Forms.XplatUIX11, System.Windows.Forms");
			display = (IntPtr)x11.GetField("DisplayHandle", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
			IntPtr visual = glXChooseVisual(display, XDefaultScreen(display), new int[] { GLX_RGBA, GLX_DOUBLEBUFFER, GLX_DEPTH_SIZE, 16, 0 });
			if (visual == IntPtr.Zero)
				throw new InvalidOperationException("No OpenGL visual.");
			context = glXCreateContext(display, visual, IntPtr.Zero, true);
			glXMakeCurrent(display, Handle, context);
			InitGLContext();
			OnSizeChanged(EventArgs.Empty);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (context != IntPtr.Zero)
			{
				glXMakeCurrent(display, IntPtr.Zero, IntPtr.Zero);
				glXDestroyContext(display, context);
				context = IntPtr.Zero;
			}
			base.OnHandleDestroyed(e);
		}

		// Mono's Application.DoEvents, which keeps the view drawn, skips the message loop's dialog-key step
		// (PreProcessMessage, then ProcessDialogKey): it is taken here for the keys that reach the control unseen.
		public override bool PreProcessMessage(ref Message msg)
		{
			bool handled = base.PreProcessMessage(ref msg);
			preprocessed = (msg.Msg == WM_KEYDOWN && !handled);
			return handled;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!preprocessed && !IsInputKey(e.KeyData))
				ProcessDialogKey(e.KeyData);
			preprocessed = false;
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (context == IntPtr.Zero)
				return;
			glXMakeCurrent(display, Handle, context);
			glDraw();
			glXSwapBuffers(display, Handle);
		}
	}
}
