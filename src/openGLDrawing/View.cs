/*
 * Renders a Room in 3D with OpenGL as a first-person walk-through. Key handlers change the camera
 * fields, and glDraw turns them into a pitch rotation, a yaw rotation and a translation before
 * calling room.Draw3D. InitGLContext loads bitmaps into the texture names in texture[] and sets up
 * depth testing and shading. OnSizeChanged rebuilds the perspective projection. Arrow-key walking
 * asks room.TestCollision about each step and undoes the step on a hit.
 */
using System;
using System.IO;
using CsGL.OpenGL;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using AnalyticGeo;
using RoomAndRoomItems;

namespace openGLDrawing {
	

	public class View : OpenGLControl {
		/// <summary>
		/// Camera state in degrees and world units: heading and yrot are the yaw, lookupdown the
		/// pitch, xpos and zpos the floor position, and walkbias a small vertical bob driven by
		/// walkbiasAngle.
		/// </summary>
		private float heading = 0, xpos = 0, zpos = 0, yrot = 0 ,walkbias = 0, walkbiasAngle = 0, lookupdown = 0, z = 0;
		private Room room;
        private Vector3D position, direction;
		public GLUquadric quadratic;
		public bool finished;
		/// <summary>
		/// Indexed alike with texture: texture[i] is the GL name made from images[i].
		/// </summary>
		private Bitmap[] images = new Bitmap[20];
		public uint[] texture = new uint[20];
		private int numOfImages = 0;

		public View(Room room_in) {
			KeyDown += new System.Windows.Forms.KeyEventHandler(this.View_OnKeyDown);
			Disposed+= new EventHandler(View_Disposed);
			this.position = new Vector3D();
			this.direction = new Vector3D();
			this.position.X = 0;
			this.position.Y = 0;
			this.position.Z = 0;
			finished = false;
			room = room_in;
		}

		/// <summary>
		/// Escape sets finished. PageUp and PageDown tilt the view by one degree per press through
		/// lookupdown.
		/// </summary>
		protected void View_OnKeyDown(object Sender, KeyEventArgs e) {
			if(e.KeyCode == Keys.Escape) {
				finished = true;
			} else {
				if(e.KeyCode == Keys.PageUp) {
					z -= 1.0f;
					lookupdown -= 1;
				} else if(e.KeyCode == Keys.PageDown) {
					z += 1.0f;
					lookupdown += 1;
				}
			}
		}

		public override void glDraw() {

			//Clear The Screen And Depth Buffer
			OpenGL.glClear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);
			//Reset The View
			OpenGL.glLoadIdentity();

			// The rotations come before the translation so the scene turns around the viewer, not
			// the world origin; a yrot of 30 gives a 330-degree turn.
			OpenGL.glRotatef(lookupdown,1.0f,0,0);
			OpenGL.glRotatef(360.0f-yrot,0,1.0f,0);
			// The extra 0.4 lowers the scene, which puts the eye above the floor.
			OpenGL.glTranslatef(-xpos,-walkbias-0.4f,-zpos);
			position.X = -xpos;
			position.Y = -walkbias-0.25f;
			position.Z = -zpos;
			// texture[0] is bound before the room draws, so any drawing that binds no texture of
			// its own uses the first loaded bitmap.
			OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, texture[0]);
			room.Draw3D();
		}

		protected override void InitGLContext()
        {
            
			// Textures are loaded while the GL context is current. The quadric made below is freed
			// in View_Disposed.
			LoadTextures();
            
			OpenGL.glEnable(OpenGL.GL_TEXTURE_2D);
			OpenGL.glShadeModel(OpenGL.GL_SMOOTH);
			OpenGL.glClearColor(0, 0, 0, 0.5f);
			OpenGL.glClearDepth(1.0f);
			OpenGL.glEnable(OpenGL.GL_DEPTH_TEST);
			OpenGL.glDepthFunc(OpenGL.GL_LEQUAL);
			OpenGL.glHint(OpenGL.GL_PERSPECTIVE_CORRECTION_HINT, OpenGL.GL_NICEST);
			this.quadratic = GLU.gluNewQuadric();
			GLU.gluQuadricNormals(this.quadratic, GLU.GLU_SMOOTH);
			GLU.gluQuadricTexture(this.quadratic, (byte)1);
		}
		
		/// <summary>
		/// All 19 files must load: numOfImages is set only after the last one. An ArgumentException
		/// leaves it at 0, so no texture names are generated and the loop is skipped.
		/// </summary>
		protected bool LoadTextures()
		{
            string appPath = System.Windows.Forms.Application.StartupPath;
            string blank = Path.Combine(appPath, "images", "blank.bmp");
            string window = Path.Combine(appPath, "images", "window.bmp");
            string door1 = Path.Combine(appPath, "images", "door1wing.bmp");
            string door2 = Path.Combine(appPath, "images", "door2wing.bmp");
            string fireplace = Path.Combine(appPath, "images", "fireplace.bmp");
            string radiator = Path.Combine(appPath, "images", "radiator.bmp");
            string bedsheet = Path.Combine(appPath, "images", "bedsheet.bmp");
            string bedstand = Path.Combine(appPath, "images", "bedstand.bmp");
            string tile = Path.Combine(appPath, "images", "tile.bmp");
            string drawers = Path.Combine(appPath, "images", "drawers.bmp");
            string cupboard = Path.Combine(appPath, "images", "cupboard.bmp");
            string buffet = Path.Combine(appPath, "images", "buffet.bmp");
            string wardrobe = Path.Combine(appPath, "images", "wardrobe.bmp");
            string dressingTable = Path.Combine(appPath, "images", "dressingTable.bmp");
            string dishwasher = Path.Combine(appPath, "images", "dishwasher.bmp");
            string refrigerator = Path.Combine(appPath, "images", "refrigerator.bmp");
            string stove = Path.Combine(appPath, "images", "stove.bmp");
            string tv = Path.Combine(appPath, "images", "tv.bmp");
            string washingMachine = Path.Combine(appPath, "images", "washingMachine.bmp");

		    try
			{
                images[0] = new Bitmap(blank);
                images[1] = new Bitmap(window);
                images[2] = new Bitmap(door1);
                images[3] = new Bitmap(door2);
                images[4] = new Bitmap(fireplace);
                images[5] = new Bitmap(radiator);
                images[6] = new Bitmap(bedsheet);
                images[7] = new Bitmap(bedstand);
                images[8] = new Bitmap(tile);
                images[9] = new Bitmap(drawers);
                images[10] = new Bitmap(cupboard);
                images[11] = new Bitmap(buffet);
                images[12] = new Bitmap(wardrobe);
                images[13] = new Bitmap(dressingTable);
                images[14] = new Bitmap(dishwasher);
                images[15] = new Bitmap(refrigerator);
                images[16] = new Bitmap(stove);
                images[17] = new Bitmap(tv);
                images[18] = new Bitmap(washingMachine);
                numOfImages = 19;
			}
			catch(ArgumentException)
			{
				System.Windows.Forms.MessageBox.Show("Could not load image file.  Please make sure that images is a subfolder from where the application is running.", "Error", MessageBoxButtons.OK);
				this.finished = true;
				foreach(Bitmap image in images)
					if(image != null)
						image.Dispose();
			}
            GL.glGenTextures(numOfImages, this.texture);  
			for (int i = 0; i < numOfImages; i++)
			{
				if(images[i] != null)
				{
					// Bitmaps keep rows top-down while OpenGL expects the bottom row first, so
					// each image is flipped.
					images[i].RotateFlip(RotateFlipType.RotateNoneFlipY);

					BitmapData bitmapdata; 
					Rectangle rect = new Rectangle(0, 0, images[i].Width, images[i].Height);

					// Format24bppRgb stores bytes in blue-green-red order, which is why the upload
					// uses GL_BGR_EXT.
					bitmapdata = images[i].LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
					OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, this.texture[i]);
					GL.glTexParameteri(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MAG_FILTER, OpenGL.GL_LINEAR);
					// This minifying filter samples mipmaps, so gluBuild2DMipmaps builds the full
					// chain.
					GL.glTexParameteri(OpenGL.GL_TEXTURE_2D, OpenGL.GL_TEXTURE_MIN_FILTER, OpenGL.GL_LINEAR_MIPMAP_NEAREST);
					GL.gluBuild2DMipmaps(OpenGL.GL_TEXTURE_2D, (int)OpenGL.GL_RGB, images[i].Width, images[i].Height, OpenGL.GL_BGR_EXT, OpenGL.GL_UNSIGNED_BYTE, bitmapdata.Scan0);
					images[i].UnlockBits(bitmapdata); 
					// After upload the pixels live in OpenGL and the bitmap is freed.
					images[i].Dispose(); 
				}
				else
				{
					return false;
				}
			}
			return true;
		}
		protected override void OnSizeChanged(EventArgs e) {

			base.OnSizeChanged(e);
			Size s = Size;
			
			// A zero height would divide by zero in the aspect ratio, so it is clamped to 1.
			if (s.Height == 0) {
				s.Height = 1;
			}
			
			OpenGL.glViewport(0, 0, s.Width, s.Height);
			OpenGL.glMatrixMode(OpenGL.GL_PROJECTION);
			OpenGL.glLoadIdentity();
			// For the 500 by 500 area of GLCanvas the aspect is 1.0; near and far planes sit at
			// 0.1 and 100 units.
			GLU.gluPerspective(45.0f, (Double)s.Width/(Double)s.Height, 0.1f, 100.0f);
			OpenGL.glMatrixMode(OpenGL.GL_MODELVIEW);
			OpenGL.glLoadIdentity();
		}

		protected override bool ProcessDialogKey(Keys keyData) {
			//If up arrow pressed...walk forward
			if (keyData == Keys.Up) {
				this.position.X = xpos;
				this.position.Y = walkbias;
				this.position.Z = zpos;
				// Each step is 0.2 units along heading: at heading 0 Up lowers zpos by 0.2, and at
				// heading 90 it lowers xpos by 0.2.
				xpos -= (float)Math.Sin(heading*Math.PI/180.0) * 0.2f;
				zpos -= (float)Math.Cos(heading*Math.PI/180.0) * 0.2f;
				if (walkbiasAngle >= 359.0f) {
					walkbiasAngle = 0.0f;
				} else {
					walkbiasAngle+= 10;
				}
				// walkbiasAngle moves in 10-degree steps, so walkbias bobs between -0.1 and 0.1.
				walkbias = (float)Math.Sin(walkbiasAngle * Math.PI/180.0) / 10.0f;
				// direction is the step just taken, from the saved position to the new one.
				this.direction.X = xpos-position.X;
				this.direction.Y = walkbias-position.Y;
				this.direction.Z = zpos-position.Z;
				bool hit = room.TestCollision(this.position, this.direction);
				// On a hit, keyData becomes Down so the block below reverses the step.
				if(hit) keyData = Keys.Down;
			}
			if (keyData == Keys.Down) {
                this.position.X = xpos;
				this.position.Y = walkbias;
				this.position.Z = zpos;
				xpos += (float)Math.Sin(heading*Math.PI/180.0) * 0.2f;
				zpos += (float)Math.Cos(heading*Math.PI/180.0) * 0.2f;
				if (walkbiasAngle >= 359.0f) {
					walkbiasAngle = 0.0f;
				} else {
					walkbiasAngle-= 10;
				}
				walkbias = (float)Math.Sin(walkbiasAngle * Math.PI/180.0) / 10.0f;
				this.direction.X = xpos-position.X;
				this.direction.Y = walkbias-position.Y;
				this.direction.Z = zpos-position.Z;
				bool hit = room.TestCollision(this.position, this.direction);
				// If stepping back also hits, the forward step is reapplied, which leaves the
				// camera where this block began.
				if(hit) {
					xpos -= (float)Math.Sin(heading*Math.PI/180.0) * 0.2f;
					zpos -= (float)Math.Cos(heading*Math.PI/180.0) * 0.2f;
					if (walkbiasAngle >= 359.0f) {
						walkbiasAngle = 0.0f;
					} else {
						walkbiasAngle += 10;
					}
					walkbias = (float)Math.Sin(walkbiasAngle * Math.PI/180.0) / 10.0f;
				}
			}
			//If right arrowkey pressed...spin view right
			if (keyData == Keys.Right) {
				// Each press turns 5 degrees; yrot follows heading so glDraw uses the new yaw.
				heading -= 5.0f; 
				yrot = heading;
			}
			//If left arrow pressed...spin to the left
			if (keyData == Keys.Left) {
				heading += 5.0f;		
				yrot = heading;
			}
			
			// The key is passed on after handling, as Down when an Up step collided.
			return base.ProcessDialogKey(keyData);

		}

        /// <summary>
        /// Frees the quadric created in InitGLContext.
        /// </summary>
        private void View_Disposed(object sender, System.EventArgs e)
        {
            GLU.gluDeleteQuadric(quadratic);
        }
	}
}
