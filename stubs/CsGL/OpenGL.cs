// Stand-in for the CsGL binding of OpenGL, which can't be had: the members Room Designer calls,
// passed by P/Invoke to Mesa's libGL.so.1, libGLU.so.1 and libglut.so.3.12.
using System;
using System.Runtime.InteropServices;

namespace CsGL.OpenGL
{
	/// <summary>
	/// Declares the OpenGL and GLU constants and entry points as P/Invoke calls straight into the
	/// system libraries. GLU wraps each native quadric pointer in a GLUquadric and passes that
	/// pointer through on every call. GLUT sets up freeglut lazily, on the first teapot drawn, with
	/// a single program name in its argument list. A static flag shared by all callers makes later
	/// teapots skip that setup.
	/// </summary>
	public class GL
	{
		const string LIB_GL = "libGL.so.1";
		const string LIB_GLU = "libGLU.so.1";

		public const uint GL_DEPTH_BUFFER_BIT = 0x0100;
		public const uint GL_COLOR_BUFFER_BIT = 0x4000;
		public const uint GL_QUADS = 0x0007;
		public const uint GL_POLYGON = 0x0009;
		public const uint GL_LEQUAL = 0x0203;
		public const uint GL_DEPTH_TEST = 0x0B71;
		public const uint GL_PERSPECTIVE_CORRECTION_HINT = 0x0C50;
		public const uint GL_TEXTURE_2D = 0x0DE1;
		public const uint GL_NICEST = 0x1102;
		public const uint GL_UNSIGNED_BYTE = 0x1401;
		public const uint GL_MODELVIEW = 0x1700;
		public const uint GL_PROJECTION = 0x1701;
		public const uint GL_RGB = 0x1907;
		public const uint GL_SMOOTH = 0x1D01;
		public const uint GL_LINEAR = 0x2601;
		public const uint GL_LINEAR_MIPMAP_NEAREST = 0x2701;
		public const uint GL_TEXTURE_MAG_FILTER = 0x2800;
		public const uint GL_TEXTURE_MIN_FILTER = 0x2801;
		public const uint GL_BGR_EXT = 0x80E0;

		[DllImport(LIB_GL)] public static extern void glBegin(uint mode);
		[DllImport(LIB_GL)] public static extern void glEnd();
		[DllImport(LIB_GL)] public static extern void glBindTexture(uint target, uint texture);
		[DllImport(LIB_GL)] public static extern void glGenTextures(int n, uint[] textures);
		[DllImport(LIB_GL)] public static extern void glTexParameteri(uint target, uint pname, uint param);
		[DllImport(LIB_GL)] public static extern void glClear(uint mask);
		[DllImport(LIB_GL)] public static extern void glClearColor(float red, float green, float blue, float alpha);
		[DllImport(LIB_GL)] public static extern void glClearDepth(double depth);
		[DllImport(LIB_GL)] public static extern void glColor3f(float red, float green, float blue);
		[DllImport(LIB_GL)] public static extern void glDepthFunc(uint func);
		[DllImport(LIB_GL)] public static extern void glEnable(uint cap);
		[DllImport(LIB_GL)] public static extern void glHint(uint target, uint mode);
		[DllImport(LIB_GL)] public static extern void glLoadIdentity();
		[DllImport(LIB_GL)] public static extern void glMatrixMode(uint mode);
		[DllImport(LIB_GL)] public static extern void glNormal3f(float x, float y, float z);
		[DllImport(LIB_GL)] public static extern void glRotatef(float angle, float x, float y, float z);
		[DllImport(LIB_GL)] public static extern void glShadeModel(uint mode);
		[DllImport(LIB_GL)] public static extern void glTexCoord2d(double s, double t);
		[DllImport(LIB_GL)] public static extern void glTexCoord2f(float s, float t);
		[DllImport(LIB_GL)] public static extern void glTranslatef(float x, float y, float z);
		[DllImport(LIB_GL)] public static extern void glVertex3f(float x, float y, float z);
		[DllImport(LIB_GL)] public static extern void glViewport(int x, int y, int width, int height);
		[DllImport(LIB_GLU)] public static extern int gluBuild2DMipmaps(uint target, int internalFormat, int width, int height, uint format, uint type, IntPtr data);
	}

	public class OpenGL : GL
	{
	}

	public class GLUquadric
	{
		internal IntPtr handle;

		internal GLUquadric(IntPtr h)
		{
			handle = h;
		}
	}

	public class GLU
	{
		const string LIB_GLU = "libGLU.so.1";

		public const uint GLU_SMOOTH = 100000;

		[DllImport(LIB_GLU, EntryPoint = "gluNewQuadric")] static extern IntPtr newQuadric();
		[DllImport(LIB_GLU, EntryPoint = "gluDeleteQuadric")] static extern void deleteQuadric(IntPtr quad);
		[DllImport(LIB_GLU, EntryPoint = "gluQuadricNormals")] static extern void quadricNormals(IntPtr quad, uint normal);
		[DllImport(LIB_GLU, EntryPoint = "gluQuadricTexture")] static extern void quadricTexture(IntPtr quad, byte texture);
		[DllImport(LIB_GLU, EntryPoint = "gluCylinder")] static extern void cylinder(IntPtr quad, double baseRadius, double topRadius, double height, int slices, int stacks);
		[DllImport(LIB_GLU, EntryPoint = "gluDisk")] static extern void disk(IntPtr quad, double inner, double outer, int slices, int loops);
		[DllImport(LIB_GLU)] public static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);

		public static GLUquadric gluNewQuadric()
		{
			return new GLUquadric(newQuadric());
		}

		public static void gluDeleteQuadric(GLUquadric quad)
		{
			if (quad != null)
				deleteQuadric(quad.handle);
		}

		public static void gluQuadricNormals(GLUquadric quad, uint normal)
		{
			quadricNormals(quad.handle, normal);
		}

		public static void gluQuadricTexture(GLUquadric quad, byte texture)
		{
			quadricTexture(quad.handle, texture);
		}

		public static void gluCylinder(GLUquadric quad, double baseRadius, double topRadius, double height, int slices, int stacks)
		{
			cylinder(quad.handle, baseRadius, topRadius, height, slices, stacks);
		}

		public static void gluDisk(GLUquadric quad, double inner, double outer, int slices, int loops)
		{
			disk(quad.handle, inner, outer, slices, loops);
		}
	}

	public class GLUT
	{
		const string LIB_GLUT = "libglut.so.3.12";

		// freeglut ends the process when glutInit is called twice
		static bool initialized = false;

		[DllImport(LIB_GLUT)] static extern void glutInit(ref int argc, string[] argv);
		[DllImport(LIB_GLUT, EntryPoint = "glutSolidTeapot")] static extern void solidTeapot(double size);

		public static void glutSolidTeapot(double size)
		{
			if (!initialized)
			{
				int argc = 1;
				glutInit(ref argc, new string[] { "RoomDesigner", null });
				initialized = true;
			}
			solidTeapot(size);
		}
	}
}
