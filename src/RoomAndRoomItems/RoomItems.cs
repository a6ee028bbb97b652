using System;
using System.Drawing;
using System.Collections;
using CsGL.OpenGL;
using AnalyticGeo;
using RoomAndRoomItems;

namespace RoomAndRoomItems
{
	/**
	* This file contains all the revised room item types.
	* A custom item must be inherited via Wall, LinearRoomItem, RectangularRoomItem,
	* RoundRoomItem or directly from RoomItem if inheritance is too restrictive.
	* Inheriting from the non-abstract types prevents the need to implement
	* all functions.
	* New intermediate custom types may be added to ease further growth.
	*/

	#region class Wall : LinearRoomItem

	/// <summary>
	/// Represents a wall room item which indexes rooms with boundaries.
	/// </summary>
	public class Wall : LinearRoomItem{

		/// <summary>
		/// Default wall is 200 px high, which is 1.0 scene unit in __Draw3D.
		/// </summary>
		public Wall() : base() {
			this.Color=Color.Black;
			this.height=200;
		}

		protected override void __Draw2D(Graphics g) {
			Pen pen=new Pen(this.Color, 1.0f);
			g.DrawLine(pen, P1, P2);
			if(Selected) {
				// Selected ends get solid 7x7 handles centred on the end point; the 6x6 outlines
				// below also cover 7x7 pixels with a 1 px pen, so both states have the same size.
				g.FillRectangle(Brushes.Black, P1.X-3, P1.Y-3, 7, 7);
				g.FillRectangle(Brushes.Black, this.P2.X-3, this.P2.Y-3, 7, 7);
			}
			else {
				g.DrawRectangle(pen, P1.X-3, P1.Y-3, 6, 6);
				g.DrawRectangle(pen, this.P2.X-3, this.P2.Y-3, 6, 6);
			}
			pen.Dispose();
		}

		protected override void __Draw3D() {
			// calculate transformation from pixels to in-scene units
			double x1=(P1.X-222)/200.0, z1=(P1.Y-197)/200.0, x2=(P2.X-222)/200.0, z2=(P2.Y-197)/200.0, y=this.height/200.0;

			OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, parent.glc.view.texture[0]);

			// Black is the default wall colour. Under the default texture modulate mode it would
			// render the texture black, so white is used to show the texture unchanged.
			if(this.Color==Color.Black)
				OpenGL.glColor3f(1.0f, 1.0f, 1.0f);
			else
				OpenGL.glColor3f((this.Color.R)/255.0f, (this.Color.G)/255.0f, (this.Color.B)/255.0f);
			// One textured quad: the bottom edge runs P1 to P2, then it comes back along the top
			// edge, so the texture spans the whole wall once.
			OpenGL.glBegin(OpenGL.GL_POLYGON);
				OpenGL.glTexCoord2f(0.0f, 0.0f);
				OpenGL.glVertex3f((float)x1, 0.0f, (float)z1);
				OpenGL.glTexCoord2f(1.0f, 0.0f);
				OpenGL.glVertex3f((float)x2, 0.0f, (float)z2);
				OpenGL.glTexCoord2f(1.0f, 1.0f);
				OpenGL.glVertex3f((float)x2, (float)y, (float)z2);
				OpenGL.glTexCoord2f(0.0f, 1.0f);
				OpenGL.glVertex3f((float)x1 , (float)y, (float)z1);
			OpenGL.glEnd();
		}
	}
	#endregion Wall : LinearRoomItem

	#region class Column : RectangularRoomItem

	/// <summary>
	/// Represents a column room item which indexes room items without boundaries inside
	/// </summary>
	public class RectangularColumn : RectangularRoomItem{

		/// <summary>
		/// Initializes a new default column room item.
		/// </summary>
		public RectangularColumn() : base() {
			this.Color=Color.LightGray;
			this.height=200;
		}

		/// <summary>
		/// Returns true if this item's boundaries create a distinct
		/// room object
		/// </summary>
		public override bool SetsBoundary() {
			return true;
		}

		/// <summary>
		/// Determines if this columns satisfies room bounderies,
		/// namely, if at least 2 out of the four connection points have
		/// more than 2 connections
		/// </summary>
		/// <returns>true if this column may function, false otherwise</returns>
		public override bool BoundaryConnected(Hashtable pointMap, bool[][] connectivityMatrix) {
			int count2=0;
			// Every corner must be a key of pointMap. Unboxing the result for a missing corner
			// throws.
			Point[] mine=this.Corners;

			for(int i=0; i<mine.Length; i++) {
				int count=0, index=(int)pointMap[mine[i]];

				// This assumes each matrix row has at least pointMap.Count entries.
				for(int j=0; j<pointMap.Count; j++) {
					if (connectivityMatrix[index][j])
                        count++;
				}

				// A corner counts when it has three or more connections. The column needs two such
				// corners out of four.
				if (count >= 3)
					count2++;
			}

			return count2>=2;
		}

		/// <summary>
		/// Returns the contents of this item formatted draw-ready for the
		/// D2Panel surface, at least capable of function Graphics.DrawImage(new Bitmap(),
		/// this.P1)
		/// </summary>
		protected override void __Draw2D(Graphics g) {
			// not-so-native Refresh() code

			SolidBrush brush=new SolidBrush(this.Color);
			Pen pen=new Pen(Brushes.Black, 1.0f);

			Point[] points=new Point[]{P1, P2, P3, P4};

			g.FillPolygon(brush, points);
			g.DrawPolygon(pen, points);
			if(Selected) {
				g.FillRectangle(Brushes.Black, points[0].X-3, points[0].Y-3, 7, 7);
				g.FillRectangle(Brushes.Black, points[1].X-3, points[1].Y-3, 7, 7);
				g.FillRectangle(Brushes.Black, points[2].X-3, points[2].Y-3, 7, 7);
				g.FillRectangle(Brushes.Black, points[3].X-3, points[3].Y-3, 7, 7);
			}
			else {
				g.DrawRectangle(pen, points[0].X-3, points[0].Y-3, 6, 6);
				g.DrawRectangle(pen, points[1].X-3, points[1].Y-3, 6, 6);
				g.DrawRectangle(pen, points[2].X-3, points[2].Y-3, 6, 6);
				g.DrawRectangle(pen, points[3].X-3, points[3].Y-3, 6, 6);
			}
			brush.Dispose();
			pen.Dispose();
		}

		/// <summary>
		/// Applies openGL transformations required to properly draw this item.
		/// </summary>
		protected override void __Draw3D() {
			// calculate transformation from pixels to in-scene units
			double x1=(this.P1.X-222.0)/200.0, z1=(this.P1.Y-197.0)/200.0,
				x2=(this.P2.X-222.0)/200.0, z2=(this.P2.Y-197.0)/200.0,
				x3=(this.P3.X-222.0)/200.0, z3=(this.P3.Y-197.0)/200.0,
				x4=(this.P4.X-222.0)/200.0, z4=(this.P4.Y-197.0)/200.0,
				y=this.height/200.0;

			OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, parent.glc.view.texture[0]);

			OpenGL.glColor3f((this.Color.R)/255.0f, (this.Color.G)/255.0f, (this.Color.B)/255.0f);
			// Four side faces only, P1→P2, P2→P3, P3→P4 and P4→P1, each from floor to height.
			// There is no top or bottom face.
			OpenGL.glBegin(OpenGL.GL_POLYGON);
				OpenGL.glTexCoord2f(0.0f, 0.0f);
				OpenGL.glVertex3f((float)x1, 0.0f, (float)z1);
				OpenGL.glTexCoord2f(1.0f, 0.0f);
				OpenGL.glVertex3f((float)x2, 0.0f, (float)z2);
				OpenGL.glTexCoord2f(1.0f, 1.0f);
				OpenGL.glVertex3f((float)x2, (float)y, (float)z2);
				OpenGL.glTexCoord2f(0.0f, 1.0f);
				OpenGL.glVertex3f((float)x1 , (float)y, (float)z1);
			OpenGL.glEnd();


			OpenGL.glBegin(OpenGL.GL_POLYGON);
				OpenGL.glTexCoord2f(0.0f, 0.0f);
				OpenGL.glVertex3f((float)x2, 0.0f, (float)z2);
				OpenGL.glTexCoord2f(1.0f, 0.0f);
				OpenGL.glVertex3f((float)x3, 0.0f, (float)z3);
				OpenGL.glTexCoord2f(1.0f, 1.0f);
				OpenGL.glVertex3f((float)x3, (float)y, (float)z3);
				OpenGL.glTexCoord2f(0.0f, 1.0f);
				OpenGL.glVertex3f((float)x2 , (float)y, (float)z2);
			OpenGL.glEnd();
			
			OpenGL.glBegin(OpenGL.GL_POLYGON);
				OpenGL.glTexCoord2f(0.0f, 0.0f);
				OpenGL.glVertex3f((float)x3, 0.0f, (float)z3);
				OpenGL.glTexCoord2f(1.0f, 0.0f);
				OpenGL.glVertex3f((float)x4, 0.0f, (float)z4);
				OpenGL.glTexCoord2f(1.0f, 1.0f);
				OpenGL.glVertex3f((float)x4, (float)y, (float)z4);
				OpenGL.glTexCoord2f(0.0f, 1.0f);
				OpenGL.glVertex3f((float)x3 , (float)y, (float)z3);
			OpenGL.glEnd();

			OpenGL.glBegin(OpenGL.GL_POLYGON);
				OpenGL.glTexCoord2f(0.0f, 0.0f);
				OpenGL.glVertex3f((float)x4, 0.0f, (float)z4);
				OpenGL.glTexCoord2f(1.0f, 0.0f);
				OpenGL.glVertex3f((float)x1, 0.0f, (float)z1);
				OpenGL.glTexCoord2f(1.0f, 1.0f);
				OpenGL.glVertex3f((float)x1, (float)y, (float)z1);
				OpenGL.glTexCoord2f(0.0f, 1.0f);
				OpenGL.glVertex3f((float)x4 , (float)y, (float)z4);
			OpenGL.glEnd();
		}

	}
	#endregion Column : RectangularRoomItem

	#region class RoundRoomItem : RectangularRoomItem

	/// <summary>
	/// Represents a round room item, which is positioned by its left upper corner
	/// </summary>
	public abstract class RoundRoomItem : RectangularRoomItem{

		#region methods

		/// <summary>
		/// Length/height changing for create / fluid functions
		/// </summary>
		public override void DuringCreate(Point cursor) {
			// P1 is a property, so it is copied, changed and written back.
			Point p1=P1;
			this.width=cursor.X-p1.X;
			// Depth takes its sign from the vertical drag but its size from the width, so the box
			// stays square. P1=(100,100) with cursor (60,130) gives width -40 and depth 40.
			int depth=Math.Sign(cursor.Y-p1.Y)*Math.Abs(this.width); // keep square
			// With no vertical drag, depth takes the width with its sign.
			this.depth=depth==0?this.width:depth; // prevent zero-depth
			this.Refresh();
		}

		/// <summary>
		/// This normalises to positive width and depth with P1 at the upper left. P1=(100,100) with
		/// cursor (60,70) gives width 40, depth 40 and P1=(60,60).
		/// </summary>
		public override void AfterCreate(Point cursor) {
			Point p1=P1;
			this.width=cursor.X-p1.X;
			if(this.width<0) {
				this.width=-this.width;
				p1.X-=this.width;
			}

			this.depth=Math.Sign(cursor.Y-p1.Y)*this.width;
			this.depth=this.depth==0?this.width:this.depth; // prevent zero-depth
			if(this.depth<0) {
				this.depth=-this.depth;
				p1.Y-=this.depth;
			}

			// The adjusted P1 is written back only once both axes are normalised.
			this.P1=p1; // allow for circular changing
			this.Refresh();
		}

		/// <summary>
		/// Returns true if changing the cursor at point cursor is the present item's
		/// business.
		/// </summary>
		/// <param name="rayStart">initial point of the ray</param>
		/// <param name="rayDirection">the ray's total (x,z) displacement</param>
		/// <returns>true if the cursor should change shape, </returns>
		public override bool TestCollision(Vector3D rayStart, Vector3D rayDirection) {
			// Only the end of the ray (start plus displacement) is tested, as a plan point with 5
			// px tolerance.
			return this.Contains(new Point((int)(rayStart.X+rayDirection.X), (int)(rayStart.Z+rayDirection.Z)), 5);
		}

		#region property functions

		public override void ShowProperties() {
			parent.Prepare3Properties();

			parent.labProp1.Text="Radius";
			parent.labProp2.Text="Height";
			parent.labProp3.Text="Angle";
			parent.labCm1.Text="cm";
			parent.labCm2.Text="cm";
			parent.labCm3.Text="deg";

			// Each Tag keeps the value last shown. UpdateProperties treats Text differing from Tag
			// as a change. The radius uses integer division, so a width of 45 shows 22.
			parent.txtProp1.Tag=""+(Math.Abs(this.width)/2);
			parent.txtProp2.Tag=""+this.height;
			parent.txtProp3.Tag=""+this.Angle;
			parent.txtProp1.Text=(string)parent.txtProp1.Tag;
			parent.txtProp2.Text=(string)parent.txtProp2.Tag;
			parent.txtProp3.Text=(string)parent.txtProp3.Tag;

			parent.WriteItemDetails(ClassNameToText(this.GetType().ToString())+", P1:"+P1.ToString()+" P2:"+P2.ToString()+" P3:"+P3.ToString()+" P4:"+P4.ToString());
		}

		/// <summary>
		/// With updateTags false, a Tag is left alone, so the same edit is found again on the next
		/// call. Convert.ToInt32 throws on non-numeric text.
		/// </summary>
		public override void UpdateProperties(bool updateTags) {
			if(parent.txtProp1.Text!=(string)parent.txtProp1.Tag) { // radius changed
				refresh=true;
				if(updateTags)
					parent.txtProp1.Tag=parent.txtProp1.Text;
				// A radius sets both sides, so the item stays square: 22 gives 44 by 44.
				depth=width=2*Convert.ToInt32(parent.txtProp1.Text);
			}
			if(parent.txtProp2.Text!=(string)parent.txtProp2.Tag) { // height changed
				if(updateTags)
					parent.txtProp2.Tag=parent.txtProp2.Text;
				this.height=Convert.ToInt32(parent.txtProp2.Text);
			}
			if(parent.txtProp3.Text!=(string)parent.txtProp3.Tag) { // rotation angle changed
				refresh=true;
				if(updateTags)
					parent.txtProp3.Tag=parent.txtProp3.Text;
				this.Angle=Convert.ToInt32(parent.txtProp3.Text);
			}
			Refresh();
		}
		#endregion property functions

		#region user-interaction functions

		/// <summary>
		/// Identifies the nearest corner from a proposed point (optimally the
		/// position of a movable cursor). This function is aimed to locate the
		/// nearest corner to a point to allow user-drag and connectivity features.
		/// </summary>
		/// <param name="point">The proposed point</param>
		/// <returns>The nearest corner to point</returns>
		public override Point NearbyCorner(Point point) {
			// Round items have no corners, so callers always get (0,0).
			return Point.Empty;
		}

		#endregion user-interaction functions

		#endregion methods

		#region properties

		// for elipses points data is irrelevant
		public override Point[] Corners {
			get {
				// Corner-based loops see nothing for round items.
				return new Point[0];
			}
		}

		#endregion properties
	}

	#endregion RectangularRoomItem : RoomItem

	#region class RoundColumn : RoundRoomItem

	/// <summary>
	/// Represents a round column room item which indexes room items without boundaries inside
	/// </summary>
	public class RoundColumn : RoundRoomItem{

		/// <summary>
		/// Initializes a new default column room item.
		/// </summary>
		public RoundColumn() : base() {
			this.Color=Color.LightGray;
			this.height=200;
		}

		/// <summary>
		/// Returns the contents of this item formatted draw-ready for the
		/// D2Panel surface, at least capable of function Graphics.DrawImage(new Bitmap(),
		/// this.P1)
		/// </summary>
		protected override void __Draw2D(Graphics g) {
			// not-so-native Refresh() code
			SolidBrush brush=new SolidBrush(this.Color);
			Pen pen=new Pen(Brushes.Black, 1.0f);

			// The centre is the middle of the P1–P3 diagonal, and the circle has radius width/2.
			Point depthPoint=new Point((P1.X+P3.X)/2, (P1.Y+P3.Y)/2);
			int radius=width/2;
			g.FillEllipse(brush, depthPoint.X-radius, depthPoint.Y-radius, 2*radius, 2*radius);
			g.DrawEllipse(pen, depthPoint.X-radius, depthPoint.Y-radius, 2*radius, 2*radius);

			Point[] points=new Point[]{P1, P2, P3, P4};

			// The dash is set after the circle, so only the bounding box and the unselected
			// handles are dashed.
			pen.DashStyle=System.Drawing.Drawing2D.DashStyle.Dash;
			g.DrawPolygon(pen, points);

			if(Selected) {
				g.FillRectangle(Brushes.Black, P1.X-3, P1.Y-3, 7, 7);
				g.FillRectangle(Brushes.Black, P2.X-3, P2.Y-3, 7, 7);
				g.FillRectangle(Brushes.Black, P3.X-3, P3.Y-3, 7, 7);
				g.FillRectangle(Brushes.Black, P4.X-3, P4.Y-3, 7, 7);
			}
			else {
				g.DrawRectangle(pen, P1.X-3, P1.Y-3, 6, 6);
				g.DrawRectangle(pen, P2.X-3, P2.Y-3, 6, 6);
				g.DrawRectangle(pen, P3.X-3, P3.Y-3, 6, 6);
				g.DrawRectangle(pen, P4.X-3, P4.Y-3, 6, 6);
			}
			brush.Dispose();
			pen.Dispose();
		}

		/// <summary>
		/// Applies openGL transformations required to properly draw this item.
		/// </summary>
		protected override void __Draw3D() {
			double x1=(this.P1.X-222.0)/200.0, z1=(this.P1.Y-197.0)/200.0,
				x2=(this.P3.X-222.0)/200.0, z2=(this.P3.Y-197.0)/200.0;
			// (width/2)/200: radius in scene units.
			float radius=this.width/400.0f;

			OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, parent.glc.view.texture[0]);
			OpenGL.glColor3f((this.Color.R)/255.0f, (this.Color.G)/255.0f, (this.Color.B)/255.0f);

			// gluCylinder extends along local +z. Turning 90° about x points it down, so the
			// column runs from height down to the floor.
			OpenGL.glTranslatef((float)(x1+x2)/2, this.height/200.0f, (float)(z1+z2)/2);
			OpenGL.glRotatef(90.0f, 1.0f, 0.0f, 0.0f);

			GLU.gluCylinder(parent.glc.view.quadratic, radius, radius, this.height/200.0, 32, 32);

			// These undo the transforms in reverse order, so the matrix is back as it was for the
			// next item.
			OpenGL.glRotatef(-90.0f, 1.0f, 0.0f, 0.0f);
			OpenGL.glTranslatef((float)-(x1+x2)/2, -this.height/200.0f, (float)-(z1+z2)/2);
		}
	}
	#endregion

	#region class Door : LinearRoomItem

	/// <summary>
	/// Represents an openable door item.
	/// </summary>
	public abstract class Door : LinearRoomItem{

		public override Point[] Points {
			get {
				return new Point[]{P1, P2, P3, P4};
			}
		}

		/// <summary>
		/// Corners give the base class's points, not the four from Points.
		/// </summary>
		public override Point[] Corners {
			get {
				return base.Points;
			}
		}
	}
	#endregion Door : LinearRoomItem
}
