namespace RoomAndRoomItems
{
	using System;
	using System.Drawing;
	using AnalyticGeo;
	using RoomDesigner;

	/// <summary>
	/// Represents a linear room item, such as a wall, or a sofa.
	/// </summary>
	public abstract class LinearRoomItem : RoomItem{

		#region members

		private Point p2;

		#endregion members

		#region initializater

		/// <summary>
		/// Creates a new LinearRoomItem
		/// </summary>
		public LinearRoomItem() {
			this.p2=Point.Empty;
		}

		#endregion initializer

		#region methods

		/// <summary>
		/// Compares kind and dimensions only. Position and endpoints are ignored.
		/// </summary>
		public override bool Same(RoomItem item) {
			return
				this.GetType()==item.GetType() &&
				this.Width==item.Width &&
				this.Height==item.Height &&
				this.Color==item.Color;
		}

		/// <summary>
		/// Same as CopyFrom, except that it copies TO
		/// another object and not to itself
		/// </summary>
		/// <param name="dest">The object to copu to</param>
		protected override void CopyTo(RoomItem dest) {
			base.CopyTo(dest);
			// Only copies p2 when dest is also linear. Non-linear targets get the base fields
			// only.
			if(dest.GetType().IsSubclassOf(typeof(LinearRoomItem))) {
				((LinearRoomItem)dest).p2=this.P2;
			}
		}

		/// <summary>
		/// ToString for this linear item.
		/// </summary>
		/// <example>
		/// For example, the string "50, Blue, Wall|310|143" is a string for a wall
		/// 310px length, 50cm height, colored blue, and positioned according
		/// to the point (310, 143).
		/// </example>
		public override string ToString() {
			// The two appended fields must stay last, because FromString reads them from the end.
			return base.ToString()+"|"+this.P2.X+"|"+this.P2.Y;
		}

		/// <summary>
		/// Initializes this Linear item according to textual itemData.
		/// </summary>
		/// <param name="itemData"></param>
		/// <returns>True, if everything went ok, false if there was an error parsing itemData</returns>
		protected override bool FromString(string itemData) {
			int ds2,dash1=itemData.LastIndexOf("|");
			// Splits from the right: the last two '|' fields are P2's X and Y and everything
			// before them goes to the base parser. For "50, Blue, Wall|310|143" the base gets "50,
			// Blue, Wall", X is 310 and Y is 143.
			if(!base.FromString(itemData.Substring(0, ds2=itemData.Substring(0, dash1).LastIndexOf("|"))))
				return false;
			try {
				this.p2.X=Convert.ToInt32(itemData.Substring(ds2+1, dash1-ds2-1));
				this.p2.Y=Convert.ToInt32(itemData.Substring(dash1+1));
			}
			catch {
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true if changing the cursor at point cursor is the present item's
		/// business.
		/// </summary>
		/// <param name="rayStart">initial point of the ray</param>
		/// <param name="rayDirection">the ray's total (x,z) displacement</param>
		/// <returns>true if the cursor should change shape, </returns>
		public override bool TestCollision(Vector3D rayStart, Vector3D rayDirection) {
			// Only the ray's end point is tested, projected onto the X/Z plane, with a 40-unit
			// tolerance.
			return this.Contains(new Point((int)(rayStart.X+rayDirection.X), (int)(rayStart.Z+rayDirection.Z)), 40);
		}


		#region create / fluid functions

		public override void DuringCreate(Point cursor) {
			Point p1=P1;
			int dx=cursor.X-p1.X, dy=cursor.Y-p1.Y;
			// Width is the rounded Euclidean length. For example, dx=3 and dy=4 give 5.
			width=Convert.ToInt32(Math.Sqrt(dx*dx+dy*dy));
			this.Angle=Convert.ToInt32(new Line(p1, cursor).Angle);
			this.p2=cursor;
			Refresh();
		}

		public override void AfterCreate(Point cursor) {
			Point p1=P1;
			int dx=cursor.X-p1.X, dy=cursor.Y-p1.Y;
			this.width=Convert.ToInt32(Math.Sqrt(dx*dx+dy*dy));
			this.Angle=Convert.ToInt32(new Line(p1, cursor).Angle);
			this.p2=cursor;
			Refresh();
		}

		/// <summary>
		/// Updates the this.PX coordinates according to this.PropX
		/// </summary>
		protected override void UpdatePoints() {
			// The endpoint is rebuilt from P1, Width and Angle, so edits to length or angle move
			// P2.
			this.p2=new Line(P1, this.Width, this.Angle).P2;

		}

		/// <summary>
		/// Checks if the a certain PointF point is within closeness (cm) px from this line's
		/// edge.. Useful for checking user clicks that were meant for this line.
		/// </summary>
		/// <param name="point">proposed point</param>
		/// <param name="closeness">distance from this line's seglent to test</param>
		/// <returns>true, if the point is within <b>closeness</b> px from this line segment</returns>
		public override bool Contains(PointF point, double closeness) {
			Point p1=this.P1, p2=this.P2;
			// This is a quick reject. It checks the segment's bounding box, grown by closeness,
			// before the more costly distance check.
			double x1=p1.X<p2.X?p1.X-closeness:p2.X-closeness,
				x2=p1.X>p2.X?p1.X+closeness:p2.X+closeness,
				y1=p1.Y<p2.Y?p1.Y-closeness:p2.Y-closeness,
				y2=p1.Y>p2.Y?p1.Y+closeness:p2.Y+closeness;
			if(point.X<x1 || point.X>x2 || point.Y<y1 || point.Y>y2)
				return false;
			double distance=(new Line(p1, p2)).Distance(point);
			// The check is strict, so a point exactly at closeness does not count.
			return distance<closeness;
		}

		/// <summary>
		/// Returns true if this item's boundaries create a distinct
		/// room object
		/// </summary>
		public override bool SetsBoundary() {
			return true;
		}

		public override bool BoundaryConnected(System.Collections.Hashtable pointMap, bool[][] connectivityMatrix) {
			Point[] mine=this.Corners;

			for(int i=0; i<mine.Length; i++) {
				// pointMap gives each corner its row in connectivityMatrix. Each endpoint needs at
				// least two true entries in that row.
				int count=0, index=(int)pointMap[mine[i]];

				for(int j=0; j<pointMap.Count; j++) {
                    if (connectivityMatrix[index][j])
                        count++;
				}

				if (count < 2)
					return false;
			}
			return true;
		}

		#endregion create / fluid functions

		#region property functions

		public override void ShowProperties() {
			parent.Prepare3Properties();

			parent.labProp1.Text="Length";
			parent.labProp2.Text="Height";
			parent.labProp3.Text="Angle";
			parent.labCm1.Text="cm";
			parent.labCm2.Text="cm";
			parent.labCm3.Text="deg";

			// Tag keeps the shown value so UpdateProperties can apply only the fields the user
			// changed.
			parent.txtProp1.Tag=""+this.width;
			parent.txtProp2.Tag=""+this.height;
			parent.txtProp3.Tag=""+this.Angle;
			parent.txtProp1.Text=(string)parent.txtProp1.Tag;
			parent.txtProp2.Text=(string)parent.txtProp2.Tag;
			parent.txtProp3.Text=(string)parent.txtProp3.Tag;

			parent.WriteItemDetails(ClassNameToText(this.GetType().ToString())+", P1:"+P1.ToString()+" P2:"+P2.ToString());
		}

		public override void UpdateProperties(bool updateTags) {
			// Only length and angle set refresh, since they move P2. Height does not.
			if(parent.txtProp1.Text!=(string)parent.txtProp1.Tag) {
				refresh=true;
				if(updateTags)
					parent.txtProp1.Tag=parent.txtProp1.Text;
				this.width=Convert.ToInt32(parent.txtProp1.Text);
			}
			if(parent.txtProp2.Text!=(string)parent.txtProp2.Tag) {
				if(updateTags)
					parent.txtProp2.Tag=parent.txtProp2.Text;
				this.height=Convert.ToInt32(parent.txtProp2.Text);
			}
			if(parent.txtProp3.Text!=(string)parent.txtProp3.Tag) {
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
			Point p1=P1, p2=P2;
			// The box is 6x6 around each endpoint, and P1 wins when both boxes match. Point.Empty
			// means no corner is near.
			if(new Rectangle(p1.X-3, p1.Y-3, 6, 6).Contains(point))
				return p1;
			if(new Rectangle(p2.X-3, p2.Y-3, 6, 6).Contains(point))
				return p2;
			return Point.Empty;
		}

		#endregion user-interaction functions

		#endregion methods

		#region properties

		protected override Point P2 {
			get {
				// An empty p2 at (0,0) means "not set yet", so the item reads as zero-length at
				// P1. A real endpoint at (0,0) cannot be told apart from this.
				if(!this.p2.IsEmpty)
					return this.p2;
				return P1;
			}
		}

		protected override Point P3 {
			get {
				return Point.Empty;
			}
		}

		protected override Point P4 {
			get {
				return Point.Empty;
			}
		}

		/// <summary>
		/// Returns true if this item has no boundaries.
		/// </summary>
		public override bool isEmpty {
			get {
				return this.width==0;
			}
		}

		/// <summary>
		/// Gets the actual line objects of this room item
		/// </summary>
		public override Line[] Boundaries {
			get {
				return new Line[]{new Line(P1, this.width, this.Angle)};
			}
		}

		/// <summary>
		/// Returns all the points involved in the present (linear) item
		/// </summary>
		public override Point[] Points {
			get {
				return new Point[]{P1, P2};
			}
		}

		/// <summary>
		/// Get the points involved in the present
		/// (linear) item, in precison form (double floating points).
		/// </summary>
		public override PointF[] PrecisionPoints {
			get {
				Line line=new Line(P1, this.width, this.Angle);
				// The end point is computed from width and angle to keep its fractional part,
				// which the integer p2 loses.
				return new PointF[]{P1, line.PrecisionP2};
			}
		}

		/// <summary>
		/// Returns all the connectable points involved in the present item
		/// In this case, the same as this.Points
		/// </summary>
		public override Point[] Corners {
			get {
				return this.Points;
			}
		}

		#endregion properties
	}
}
