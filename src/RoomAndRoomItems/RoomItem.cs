/*
 * Defines the base class for furnishings and fixtures in the room designer, plus a rectangular
 * base that most shapes can build on. Items are saved as one text line: the full type name, then
 * '|'-separated fields. On load, the type name picks a parameterless constructor through
 * reflection, and FromString fills the fields in layers from base to subclass. Geometric setters
 * compare the old and new value, set the refresh and propUpdate flags and recompute the cached
 * corners through UpdatePoints. Nothing reaches the screen until Refresh runs, which then shows
 * properties or redraws the plan on the static designer form. The overlap tests combine edge
 * intersection with point-in-item checks built on each subclass's Boundaries, PrecisionPoints and
 * Contains.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Collections;
using CsGL.OpenGL;
using AnalyticGeo;

namespace RoomAndRoomItems
{
	/// <summary>
	/// Abstract base class for all room items.
	/// </summary>
	public abstract class RoomItem
	{
		/// <summary>
		/// Designer form shared by every item; Refresh, ShowProperties and the property-pane
		/// helpers all work through it, so it must be set before any of them runs.
		/// </summary>
		public static RoomDesigner.frmRoomDesigner parent = null;

		/// <summary>
		/// Set by any changed setter; Refresh acts only while this is true and then clears it.
		/// </summary>
		protected bool refresh;			// did item properties change?
		/// <summary>
		/// Marks a change that the property pane must show; Refresh shows properties only when this
		/// and selected are both true.
		/// </summary>
		protected bool propUpdate;		// has a property changed?

		private bool selected;			// is this item selected?
		private bool draw;				// should this item be drawn?
		/// <summary>
		/// FromString and the Draw setter both set this to match draw, while the Fixed setter can
		/// change it on its own.
		/// </summary>
		private bool _fixed;			// was this item built into the plan?

		/// <summary>
		/// Anchor corner of the item (P1); the other corners are derived from it, width, depth and
		/// angle.
		/// </summary>
		private Point p;				// position

		// Properties:
		private int w, d, h;			// width, depth, height
		/// <summary>
		/// Stored after Trigonometry.Standardize, so it may differ from the value last assigned.
		/// </summary>
		private int a;					// rotation angle
		private Color color;			// color
		

		#region Static Methods

		/// <summary>
		/// Expects "TypeName fields": the split at the first space only, so spaces inside the field
		/// part stay in data[1]. Returns null for a null string, an unknown type name or fields the
		/// runtime type's FromString rejects.
		/// </summary>
		public static RoomItem CreateItemFromString(string itemData)
		{
			// Create a properly typed RoomItem object from its data string.
			// If item data has an error, null is returned.

			// Parse the item type...
			if (itemData == null) {
                return null;
            }
            string[] data = itemData.Split(new[] { ' ' }, 2);

            // Retrieve the proper constructor...
            ConstructorInfo cInfo = GetConstructor(data[0]);
			if(cInfo == null) {
                return null;
            }
			// Create an object from the constructor...
			RoomItem item = (RoomItem) cInfo.Invoke(null);
			// Determine all item properties from the data string...
			if(!item.FromString(data[1])) {
                return null;
            }

			return item;
		}

		/// <summary>
		/// The two arrays are parallel and must keep the same order and length, because a match at
		/// classNames[i] returns classes[i]. The name must carry the "RoomAndRoomItems." prefix, as
		/// Type.ToString produces in ToString.
		/// </summary>
		public static Type ClassNameToType(string className)
		{
			// Convert a RoomItem classname into the proper 
			// type of this class.

			string[] classNames = { "Armchair", "Bedstand", "Bookcase", "Buffet", "Chair", "Chest", 
									"CoffeeTable", "Cupboard", "Desk", "Dishwasher", 
									"Door1Wing", "Door2Wing", "DoorSliding", "DoubleBed", "Drawers", "DressingTable", 
									"Fireplace", "Radiator", "RectangularColumn", "RectangularStairs", 
									"RectangularTable", "Refrigerator", "RoundColumn", "RoundStairs", "RoundTable", 
									"SingleBed", "Sofa", "Space", "Stool", "Stove", "TV", "Wall", "Wardrobe", 
									"WashingMachine", "Window1Wing", "Window2Wing", "WindowSliding", "Bath",
                                    "WasteBasket", "WC" };
			Type[] classes = { typeof(Armchair), typeof(Bedstand), typeof(Bookcase), typeof(Buffet), typeof(Chair), typeof(Chest), 
								  typeof(CoffeeTable), typeof(Cupboard), typeof(Desk), typeof(Dishwasher), 
								  typeof(Door1Wing), typeof(Door2Wing), typeof(DoorSliding), typeof(DoubleBed), typeof(Drawers), typeof(DressingTable), 
								  typeof(Fireplace), typeof(Radiator), typeof(RectangularColumn), typeof(RectangularStairs), 
								  typeof(RectangularTable), typeof(Refrigerator), typeof(RoundColumn), typeof(RoundStairs), typeof(RoundTable), 
								  typeof(SingleBed), typeof(Sofa), typeof(Space), typeof(Stool), typeof(Stove), typeof(TV), typeof(Wall), typeof(Wardrobe), 
								  typeof(WashingMachine), typeof(Window1Wing), typeof(Window2Wing), typeof(WindowSliding), typeof(Bath),
                                    typeof(WasteBasket), typeof(WC) };
			
			for(int i = 0; i < classNames.Length; i++)
				if(className == "RoomAndRoomItems." + classNames[i])
					return classes[i];

			// Reached for any name without an exact, case-sensitive match.
			return null;
		}

		/// <summary>
		/// Asks for the public parameterless constructor, which CreateItemFromString and Clone both
		/// invoke with no arguments.
		/// </summary>
		public static ConstructorInfo GetConstructor(string className)
		{
			//Get a constructor info object of some RoomItem...
			Type type = ClassNameToType(className);

			if(type != null)
				return type.GetConstructor(Type.EmptyTypes);

			return null;
		}

		/// <summary>
		/// Returns null when the namespace prefix is absent, otherwise the last dot-separated
		/// segment, turned into display text.
		/// </summary>
		public static string ClassNameToText(string className)
		{
			// Convert a RoomItem type into the proper text to be 
			// displayed in the properties window.

			if(!className.StartsWith("RoomAndRoomItems."))
				return null;

			// Remove the namespace prefix...
			string[] values = className.Split('.');
			className = values[values.Length - 1];

			if(className == "CoffeeTable") return "Coffee Table";
			if(className == "DoubleBed") return "Double Bed";
			if(className == "DressingTable") return "Dressing Table";
			if(className == "RectangularTable") return "Rectangular Table";
			if(className == "RoundTable") return "Round Table";
			if(className == "SingleBed") return "Single Bed";
			if(className == "Bath") return "Bath";
			if(className == "WasteBasket") return "Waste Basket";
			if(className == "WC") return "WC";
			if(className == "WashingMachine") return "Washing Machine";
			if(className == "RectangularColumn") return "Rectangular Column";
			if(className == "RoundColumn") return "Round Column";
			if(className == "RectangularStairs") return "Rectangular Stairs";
            if (className == "RoundStairs") return "Round Stairs";
			// Every Door* type shows as "Door" and every Window* type as "Window", so the pane
			// does not tell their variants apart.
			if(className.StartsWith("Door")) return "Door";
			if(className.StartsWith("Window")) return "Window";

			// Names with no special case are shown unchanged, for example "Sofa".
			return className;
		}

		#endregion


		#region Constructor

		/// <summary>
		/// Starts as a zero-size, hidden, unselected item at the origin; FromString or creation by
		/// mouse fills in the real values.
		/// </summary>
		public RoomItem()
		{
			p = Point.Empty;
			w=d=h=a=0;
			color = Color.White;
			refresh = propUpdate = selected = draw = _fixed = false;
		}

		#endregion


		#region Basic Methods & Properties

		/// <summary>
		/// Builds a fresh instance of the runtime type, not of RoomItem, so a subclass needs a
		/// parameterless constructor. CopyTo then copies geometry and color.
		/// </summary>
		public RoomItem Clone()
		{
			// Clone this RoomItem...

			ConstructorInfo cInfo = this.GetType().GetConstructor(Type.EmptyTypes);

			RoomItem retVal = (RoomItem) cInfo.Invoke(null);
			// The clone comes back unselected, hidden and not fixed, so the caller must set Draw
			// before it appears.
			this.CopyTo(retVal);

			return retVal;
		}

		public abstract bool Same(RoomItem item);
		
		/// <summary>
		/// Writes the fields directly, bypassing the setters, so no flags are set and UpdatePoints
		/// does not run on dest; subclasses copy their own cached points.
		/// </summary>
		protected virtual void CopyTo(RoomItem dest)
		{
			// copy all attributes to another item...
			dest.p = this.p;
			dest.w = this.w;
			dest.d = this.d;
			dest.h = this.h;
			dest.a = this.a;
			dest.color = this.color;
			dest.selected = false;
			dest.refresh = false;
			dest.draw = false;
			dest._fixed = false;
		}


		/// <summary>
		/// Produces exactly eight '|'-separated fields after the type name, the count the base
		/// FromString requires. Example: "RoomAndRoomItems.Sofa 10|20|200|90|80|0|White|True".
		/// </summary>
		public override string ToString()
		{
			// Get a string value describing this RoomItem...

			string retVal = this.GetType().ToString();
			
			retVal += " " + p.X + "|" + p.Y + "|" + Width + "|" + Depth + "|" + Height + "|" + 
						Angle + "|" + (new ColorConverter()).ConvertToString(color) + "|" + draw;

			return retVal;
		}

		/// <summary>
		/// Takes the field part only, without the type name. Width, depth, height and angle go
		/// through the setters, so the change flags get set and UpdatePoints runs as the fields are
		/// read. Returns false on a wrong field count or on any conversion error.
		/// </summary>
		protected virtual bool FromString(string itemData)
		{
			// Read member variables of this RoomItem from string...

			string[] data = itemData.Split('|');

			// Subclasses that append fields must strip them before calling this, as
			// RectangularRoomItem.FromString does.
			if(data.Length != 8) return false;

			try
			{
				p.X = Convert.ToInt32(data[0]);
				p.Y = Convert.ToInt32(data[1]);
				width = Convert.ToInt32(data[2]);
				depth = Convert.ToInt32(data[3]);
				height = Convert.ToInt32(data[4]);
				Angle = Convert.ToInt32(data[5]);
				color = (Color) (new ColorConverter()).ConvertFromString(data[6]);
				draw = Convert.ToBoolean(data[7]);
				_fixed = draw;	// items drawn to the plan as defined in the text files are considered build-in
			} 
			catch { return false; }
		
			return true;
		}

		/// <summary>
		/// Setters such as width, depth and P1 only mark changes, so callers must call this
		/// afterwards. Both flags are cleared even when nothing was shown or redrawn.
		/// </summary>
		protected void Refresh()
		{
			if(refresh)
			{	// refresh the appearance of this item...
				if(propUpdate && selected)
					ShowProperties();
				if(draw)
					parent.RedrawRoomPlan();
			}

			// Reset all update flags...
			refresh = propUpdate = false;
		}

		/// <summary>
		/// Changing the anchor recomputes the cached corners but does not redraw.
		/// </summary>
		protected Point P1
		{		
			get { return p; }
			set 
			{ 
				if(p != value)
				{
					this.refresh = this.propUpdate = true;
					p = value;
					UpdatePoints();
				}
			}		
		}
		protected int width
		{
			get { return w; }
			set 
			{ 
				if(w != value) 
				{
					this.refresh = this.propUpdate = true;
					w = value;
					UpdatePoints();
				}
			}
		}
        /// <summary>
        /// Read-only outside the class; changes go through the protected width setter so the flags
        /// and cached points stay in step.
        /// </summary>
        public int Width
        {
            get { return w; }
        }

        protected int depth
		{
			get { return d; }
			set 
			{ 
				if(d != value) 
				{
					refresh = propUpdate = true;
					d = value;
					UpdatePoints();
				}
			}
        }
        public int Depth
        {
            get { return d; }
        }
		/// <summary>
		/// Unlike width and depth, a new height does not call UpdatePoints, since the 2D corners do
		/// not depend on it.
		/// </summary>
		protected int height
		{
			get { return h; }
			set 
				{ 
					if(h != value) 
					{
						refresh = propUpdate = true;
						h = value;
					}
				}
		}
        public int Height
        {
            get { return h; }
        }
		public int Angle
		{
			get { return a; }
			set 
				{ 
					if(a != value) 
					{
						refresh = propUpdate = true;
						// Standardized before storing, so a caller reading Angle back may see a
						// different number than it set.
						a = Trigonometry.Standardize(value);
						UpdatePoints();
					}
				}
		}
		public Color Color
		{
			get { return color; }
			set 
				{ 
					if(color != value) 
					{
						// Sets only refresh, not propUpdate, so a color change redraws the plan
						// but does not rewrite the property pane. It also calls Refresh at once.
						refresh = true;
						color = value;
						Refresh();
					}
				}
		}

		public bool Selected
		{
			get { return selected; }
			set 
				{ 
					if(selected != value) 
					{
						// propUpdate is set, so selecting an item shows its properties.
						// Deselecting also runs Refresh, but the selected check keeps the pane
						// from being rewritten.
						refresh = propUpdate = true;
						selected = value;
						Refresh();
					}
				}
		}

		public bool Draw
		{
			get { return draw; }
			set 
				{ 
					if(draw != value) 
					{
						refresh = true;
						// Turning drawing on or off also marks the item as fixed or not fixed.
						draw = _fixed = value;
						Refresh();
					}
				}
        }
        public bool Fixed
        {
            get { return _fixed; }
            // Plain assignment with no flags and no Refresh.
            set { _fixed = value; }
		}
		#endregion

		#region GeometryForRoomItems
		// Access to geometric properties for 2D visualization and interaction 

		protected abstract Point P2
		{		
			get; 
		}

		protected abstract Point P3
		{		
			get;
		}

		protected abstract Point P4
		{		
			get;
		}

		public abstract bool isEmpty
		{		
			get;
		}

		public abstract Line[] Boundaries
		{		
			get;
		}

		public Point Position
			//Position in floor plan
		{		
			get{ return p;}
		}

		public abstract Point[] Points
		{		
			get;
		}

		public abstract PointF[] PrecisionPoints
		{		
			get;
		}

		public abstract Point[] Corners
		{		
			get;
		}

		#endregion

		#region Drawing
		
		/// <summary>
		/// Hidden items (draw false) are skipped here, so subclasses only implement the actual
		/// drawing.
		/// </summary>
		public void Draw2D(Graphics g)
		{
			if(draw)
				__Draw2D(g);
		}

		protected abstract void __Draw2D(Graphics g);

		public void Draw3D()
		{
			if(draw)
				__Draw3D();
		}
		
		protected abstract void __Draw3D();

		#endregion

		#region Creation, Movement

		/// <summary>
		/// Goes through P1 so the corners are recomputed before Refresh redraws.
		/// </summary>
		public void Move(Point cursor)
		{
			//Sets position, force redraw
			this.P1 = cursor;
			Refresh();
		}

		/// <summary>
		/// The angle of the line from the anchor to the cursor is truncated to an int. Assigning it
		/// through Angle standardizes it and updates the corners.
		/// </summary>
		public void Rotate(Point cursor)
		{
			// Sets angle, force redraw
			Line rotateLine = new Line(p, cursor);
			Angle = (int)rotateLine.Angle;
			this.Refresh();
		}

		/// <summary>
		/// Empty by default; only items that can be mirrored override it.
		/// </summary>
		public virtual void Flip()
		{
			//use this function only to implement axis-symmetric items
		}

		public abstract void DuringCreate(Point cursor);

		public abstract void AfterCreate(Point cursor);

		protected abstract void UpdatePoints();

		#endregion
	
		#region CollisionTests

		public abstract bool Contains(PointF point, double closeness);

		public abstract bool TestCollision(Vector3D rayStart, Vector3D rayDirection);

		/// <summary>
		/// Uses a fixed tolerance of 3.0 units, so points just outside the shape still count as a
		/// hit.
		/// </summary>
		public bool Contains(Point point)
		// Determines if a point is contained in the interior of
		// a rectangle.
		{
			return Contains(point, 3.0);
		}

		/// <summary>
		/// Two items overlap if any edge of one intersects an edge of this item, or if points of
		/// either item fall inside or across the other. The test is symmetric.
		/// </summary>
		public bool Contains(RoomItem item)
		{
			Line[] myBoundaries = this.Boundaries;
			foreach(Line boundary in item.Boundaries)
			{
				if(boundary.Intersect(myBoundaries))
					return true;
			}
			if(this.ContainsPoint(item.PrecisionPoints))
				return true;
			if(item.ContainsPoint(this.PrecisionPoints))
				return true;
			return false;
		}

		/// <summary>
		/// First records, for each point, the index of the first boundary that passes through it,
		/// or -1 if none. A point on no boundary that lies inside (tolerance 0.0001) is enough for
		/// a true result.
		/// </summary>
		private bool ContainsPoint(PointF[] points)
		{
			Line[] boundaries = this.Boundaries;
			int[] lineIndex = new int[points.Length];
			for(int i = 0; i<points.Length; i++)
				lineIndex[i] = -1;
			for(int i = 0; i<points.Length; i++)
				for(int j = 0; (lineIndex[i] == -1) && (j<boundaries.Length); j++)
				{
					if(boundaries[j].PassesThrough(points[i]))
						lineIndex[i] = j;
				}
			// Points found on no edge have already failed the boundary check, so only a real
			// interior test counts here.
			for(int i = 0; i<points.Length; i++)
				if((lineIndex[i] == -1) && this.Contains(points[i], 0.0001))
					return true;
			bool allEqual = true;
			for(int i = 0; i<points.Length - 1; i++)
			{
				// Neighbouring points that lie on different edges may mean the line between them
				// crosses the inside.
				if((lineIndex[i] != -1) && (lineIndex[i + 1] != -1) && (lineIndex[i] != lineIndex[i + 1]))
				{
					int min1 = -1;
					int min2 = -1;
					// min1 and min2 end up as the highest-indexed boundary through each point,
					// starting from its first match. A corner point shared by two edges therefore
					// carries both indices, and the pair is treated as crossing only when the two
					// points have no edge in common.
					for(int k = lineIndex[i]; k<boundaries.Length; k++)
						if(boundaries[k].PassesThrough(points[i]))
							min1 = k;
					for(int k = lineIndex[i + 1]; k<boundaries.Length; k++)
						if(boundaries[k].PassesThrough(points[i + 1]))
							min2 = k;
					if((min1!=min2) && (min1 != lineIndex[i + 1]) && (min2 != lineIndex[i]))
						return true;
				}
				// Tracked only until an earlier return; it tells a single repeated point apart
				// from several distinct points.
				allEqual = allEqual && (points[i] == points[i + 1]);
			}
			bool allMatched = true;
			for(int i = 0; allMatched && i<points.Length; i++)
				allMatched = allMatched && (lineIndex[i] != -1);
			// Distinct points that all lie on this item's edges also count as contained, for
			// example an identical item placed exactly on top.
			if(!allEqual && allMatched)
				return true;
			return false;
		}

		/// <summary>
		/// Default for items that do not form part of the room's enclosing boundary.
		/// </summary>
		public virtual bool SetsBoundary()
        {
            return false;
        }

		public virtual bool BoundaryConnected(Hashtable pointMap, bool[][] connectivityMatrix)
		{
			return false;
		}

		#endregion

		#region PropertiesAndDetails

		public abstract void ShowProperties();
		// Shows the properties of this item in the properties pane. 

        public abstract void UpdateProperties(bool updateTags);
		// Update this item based on the values in the properties pane. 

		public abstract Point NearbyCorner(Point point);

        /// <summary>
        /// Hides the properties group and clears the details text on the shared form.
        /// </summary>
        public void HideProperties()
        {
            // make the properties pane invisible...

            RoomItem.parent.grpProperties.Visible = false;
            RoomItem.parent.WriteItemDetails("");
        }

        /// <summary>
        /// Each Tag holds the last committed text from ShowProperties or UpdateProperties(true), so
        /// this discards unsaved edits field by field.
        /// </summary>
        public void RestoreProperties()
        {
            // restore the property fields to their stored values...

            if (RoomItem.parent.txtProp1.Text != (string)RoomItem.parent.txtProp1.Tag)
                RoomItem.parent.txtProp1.Text = (string)RoomItem.parent.txtProp1.Tag;
            if(RoomItem.parent.txtProp2.Text != (string)RoomItem.parent.txtProp2.Tag)
                RoomItem.parent.txtProp2.Text = (string)RoomItem.parent.txtProp2.Tag;
            if (RoomItem.parent.txtProp3.Text != (string)RoomItem.parent.txtProp3.Tag)
                RoomItem.parent.txtProp3.Text = (string)RoomItem.parent.txtProp3.Tag;
            if (RoomItem.parent.txtProp4.Text != (string)RoomItem.parent.txtProp4.Tag)
                RoomItem.parent.txtProp4.Text = (string)RoomItem.parent.txtProp4.Tag;
        }

		#endregion
	}

	/// <summary>
	/// Rectangular RoomItem class. inherit this class from RoomItem
	/// </summary>
	public abstract class RectangularRoomItem : RoomItem
	{		
		/// <summary>
		/// Cached corners kept in step with P1, width, depth and angle by UpdatePoints; an empty
		/// value is read back as P1.
		/// </summary>
		private Point p2, p3, p4;		// coordinates of corner points

		/// <summary>
		/// Ignores position and angle, so two items of the same size in different places count as
		/// the same.
		/// </summary>
		public override bool Same(RoomItem item)
        {
            return this.GetType() == item.GetType() && this.Width == item.Width
                && this.Depth == item.Depth && this.Height == item.Height && this.Color == item.Color;
        }

		#region Constructor

		public RectangularRoomItem() : base()
		{
			p2 = Point.Empty;
			p3 = Point.Empty;
			p4 = Point.Empty;
		}

		#endregion;

		#region Save, Read

		/// <summary>
		/// Copies the corners through the P2–P4 getters, so an empty cached corner is copied as P1.
		/// </summary>
		protected override void CopyTo(RoomItem dest)
		{
			base.CopyTo(dest);
			if(dest.GetType().IsSubclassOf(typeof(RectangularRoomItem)))
			{
				((RectangularRoomItem) dest).p2 = this.P2;
				((RectangularRoomItem) dest).p3 = this.P3;
				((RectangularRoomItem) dest).p4 = this.P4;
			}
		}

		/// <summary>
		/// Appends six fields, giving fourteen in total after the type name.
		/// </summary>
		public override string ToString()
		{
			// Get a string value describing this RoomItem...
			string retVal = base.ToString();
			retVal += "|" + P2.X + "|" + P2.Y + "|" + P3.X + "|" + P3.Y + "|" + P4.X + "|" + P4.Y;

			return retVal;
		}

		/// <summary>
		/// Walks backwards over six '|' separators to split the string, so the base class receives
		/// exactly its eight leading fields.
		/// </summary>
		protected override bool FromString(string itemData)
		{
			// Parse the first part of the string for the base class...
			int idx = itemData.Length;
			// Each pass searches only the prefix before the last found bar. After six passes idx
			// points at the bar in front of the P2.X field.
			for(int i = 0; i < 6; i++) 
				idx = itemData.Substring(0, idx).LastIndexOf("|");
			// The base call recomputes p2–p4 through UpdatePoints; the stored values read below
			// then replace them.
			if(!base.FromString(itemData.Substring(0, idx)))
				return false;

			// Now do class-specific parsing...
			string rtStr = itemData.Substring(idx+1);
			string[] data = rtStr.Split('|');
			if(data.Length != 6) return false;
			try
			{
				p2.X = Convert.ToInt32(data[0]);
				p2.Y = Convert.ToInt32(data[1]);
				p3.X = Convert.ToInt32(data[2]);
				p3.Y = Convert.ToInt32(data[3]);
				p4.X = Convert.ToInt32(data[4]);
				p4.Y = Convert.ToInt32(data[5]);
			} 
			catch  { return false; }

			return true;
		}

		#endregion

		#region Creation, Rotation, Movement

		/// <summary>
		/// Called while dragging: the size may go negative if the cursor is left of or above the
		/// anchor, and Contains and the pane use Math.Abs for that case.
		/// </summary>
		public override void DuringCreate(Point cursor)
		{
			//u: width, v: height = d (depth)
			Point p1 = P1;
			width = cursor.X - p1.X;
			depth = cursor.Y - p1.Y;
			Refresh();
		}

		/// <summary>
		/// Makes width and depth positive by moving the anchor. Example: P1 (100,100) and cursor
		/// (40,130) give width −60, then width 60 and P1.X 40; depth stays 30.
		/// </summary>
		public override void AfterCreate(Point cursor)
		{
			Point p1 = P1;
			width = cursor.X - p1.X;
			depth = cursor.Y - p1.Y;

			if(width < 0)
			{
				width = -width;
				p1.X -= width;
			}
			if(depth < 0)
			{
				depth = -depth;
				p1.Y -= depth;
			}
			// Assigning P1 last recomputes the corners from the corrected anchor and size.
			P1 = p1;
			Refresh();
		}


		/// <summary>
		/// Walks the outline: P2 lies width along the angle from P1, P3 lies depth at angle+90 from
		/// P2, and P4 lies depth at angle+90 from P1. Each step goes through an integer endpoint,
		/// so rounding can add up.
		/// </summary>
		protected override void UpdatePoints() 
		{
			// update cached points P2-P4 according to P1, width, depth and angle...
			int angle = Angle;
			int v = depth;
			Point p1 = P1;

			p2 = (new Line(p1, width, angle)).P2;
			p3 = (new Line(p2, v, angle + 90)).P2;
			p4 = (new Line(p1, v, angle + 90)).P2;	
		}

		#endregion

		#region Collision Tests

		/// <summary>
		/// Accepts a point when its distances to each pair of opposite edges add up to no more than
		/// the gap between them plus twice the tolerance. For a point outside, the sum is larger.
		/// </summary>
		public override bool Contains(PointF point, double closeness) 
			// Determines if a point is contained in the interior of
			// a rectangle.
		{
			Line x = new Line(P1, P2);
			Line y = new Line(P3, P4);
			Line w = new Line(P1, P4);
			Line z = new Line(P2, P3);

			if(x.Distance(point) + y.Distance(point) <= Math.Abs(depth) + 2*closeness
				&& w.Distance(point) + z.Distance(point) <= Math.Abs(width) + 2*closeness)
				return true;
			return false;
		}

		#endregion
	
		#region Properties	

		/// <summary>
		/// Fills the four label, unit and value fields. Each value is put in both Tag and Text so
		/// that UpdateProperties and RestoreProperties can spot edits.
		/// </summary>
		public override void ShowProperties()
		{
			// Show the properties of a rectangular room item

			// 'Prepare' property pane
            parent.Prepare4Properties();

			// 1st property ... 
			parent.labProp1.Text = "Width";
			parent.labProp2.Text = "Depth";
			parent.labProp3.Text = "Height";
			parent.labProp4.Text = "Angle";

			// ... with units
            parent.labCm1.Text = "cm";
            parent.labCm2.Text = "cm";
            parent.labCm3.Text = "cm";
            parent.labCm4.Text = "deg";

			// ... and values
            int tmp = Math.Abs(this.width);
            parent.txtProp1.Tag = tmp.ToString();
            parent.txtProp1.Text = (string)parent.txtProp1.Tag;
			tmp = Math.Abs(this.depth);
            parent.txtProp2.Tag = tmp.ToString();
            parent.txtProp2.Text = (string)parent.txtProp2.Tag;
			tmp = this.height;
            parent.txtProp3.Tag = tmp.ToString();
            parent.txtProp3.Text = (string)parent.txtProp3.Tag;
			tmp = this.Angle;
            parent.txtProp4.Tag = tmp.ToString();
            parent.txtProp4.Text = (string)parent.txtProp4.Tag;

			// Write debugging information about this item somewhere...
			parent.WriteItemDetails(RoomItem.ClassNameToText(this.GetType().ToString()) + ", P1:" + this.P1.ToString() + 
				" P2:" + this.P2.ToString() + " P3:" + this.P3.ToString() + " P4:" + this.P4.ToString());
		}

        /// <summary>
        /// Checks the single point rayStart + rayDirection, projected onto the floor plan as (X, Z)
        /// and truncated to ints, with a tolerance of 10.
        /// </summary>
        public override bool TestCollision(Vector3D rayStart, Vector3D rayDirection)
        {
            bool retVal = false;

            Point testPoint = new Point((int)(rayStart.X + rayDirection.X), (int)(rayStart.Z + rayDirection.Z));

            retVal = this.Contains(testPoint, 10);


            return retVal;
        }

		/// <summary>
		/// Applies only the fields whose text differs from Tag. The text must be an integer, since
		/// Convert.ToInt32 throws otherwise. With updateTags true the new text becomes the
		/// committed value, so RestoreProperties will not revert it.
		/// </summary>
		public override void UpdateProperties(bool updateTags)
		{
			// Update the current item from the properties string...
			if(RoomItem.parent.txtProp1.Text != (string)RoomItem.parent.txtProp1.Tag)
			{
				this.refresh = true;
				if(updateTags)
					RoomItem.parent.txtProp1.Tag = RoomItem.parent.txtProp1.Text;
				this.width = Convert.ToInt32(RoomItem.parent.txtProp1.Text);
			}
			if(RoomItem.parent.txtProp2.Text != (string)RoomItem.parent.txtProp2.Tag)
			{
				this.refresh = true;
				if(updateTags)
					RoomItem.parent.txtProp2.Tag = RoomItem.parent.txtProp2.Text;
				this.depth = Convert.ToInt32(RoomItem.parent.txtProp2.Text);
			}
			// No explicit refresh here; the height setter sets refresh itself when the value
			// really changes.
			if(RoomItem.parent.txtProp3.Text != (string)RoomItem.parent.txtProp3.Tag)
			{                
				if(updateTags)
					RoomItem.parent.txtProp3.Tag = RoomItem.parent.txtProp3.Text;
				this.height = Convert.ToInt32(RoomItem.parent.txtProp3.Text);
			}
			if(RoomItem.parent.txtProp4.Text != (string)RoomItem.parent.txtProp4.Tag)
			{
				this.refresh = true;
				if(updateTags)
					RoomItem.parent.txtProp4.Tag = RoomItem.parent.txtProp4.Text;
				this.Angle = Convert.ToInt32(RoomItem.parent.txtProp4.Text);
			}
			// If necessary, redraw this item...
			Refresh();
		}

		/// <summary>
		/// Tests a 6×6 box around each corner in the order P1, P2, P3, P4 and returns the first
		/// match. Returns Point.Empty when none is near.
		/// </summary>
		public override Point NearbyCorner(Point point)
		{
			// returns the corner handle close to the given point

			Point P1 = this.P1;
			Point p2 = this.P2;
            Point p3 = this.P3;
			Point p4 = this.P4;
	
			// Rectangle.Contains excludes the right and bottom edges, so the box spans X−3 to X+2
			// and Y−3 to Y+2.
			if((new Rectangle(P1.X - 3, P1.Y - 3, 6, 6)).Contains(point))
				return P1;
			if((new Rectangle(p2.X - 3, p2.Y - 3, 6, 6)).Contains(point))
				return this.p2;
			if((new Rectangle(p3.X - 3, p3.Y - 3, 6, 6)).Contains(point))
				return this.p3;
			if((new Rectangle(p4.X - 3, p4.Y - 3, 6, 6)).Contains(point))
				return this.p4;
			return Point.Empty;
		}
		#endregion

		/// <summary>
		/// Falls back to P1 while no corner has been computed, for example right after
		/// construction.
		/// </summary>
		protected override Point P2
		{		
			get 
				{
					if(p2.IsEmpty)
						return this.P1;
					return p2;
				}
		}

		protected override Point P3
		{		
			get 
				{
					if(p3.IsEmpty)
						return this.P1;
					return p3;
				}
		}

		protected override Point P4
		{		
			get 
			{
				if(p4.IsEmpty)
					return this.P1;
				return p4;
			}
		}

		/// <summary>
		/// An item with zero width or zero depth has no area.
		/// </summary>
		public override bool isEmpty
		{		
			get 
			{
				return ((width == 0) || (depth == 0));
			}
		}

		/// <summary>
		/// Built from floating-point endpoints instead of the cached integer corners, and returned
		/// in order around the outline. Each pair of neighbouring edges shares a corner, which the
		/// index checks in ContainsPoint depend on.
		/// </summary>
		public override Line[] Boundaries
		{		
			get 
			{
				Line edge1 = new Line(this.P1, width, Angle);
				Line edge2 = new Line(edge1.PrecisionP2, depth, Angle+90);
				Line edge4 = new Line(this.P1, depth, Angle+90);
				return new Line[]{edge1, edge2, new Line(edge2.PrecisionP2, edge4.PrecisionP2), edge4};
			}
		}

		/// <summary>
		/// Integer corners from the cache, used for drawing handles and debug output.
		/// </summary>
		public override Point[] Points
		{		
			get 
				{
					return new Point[]{P1, P2, P3, P4};
				}
		}

		/// <summary>
		/// Uses the same construction as Boundaries, so each point lies exactly on those edges for
		/// the checks in ContainsPoint.
		/// </summary>
		public override PointF[] PrecisionPoints
		{		
			get 
			{
				Line edge1 = new Line(this.P1, width, Angle);
				Line edge2 = new Line(edge1.PrecisionP2, depth, Angle+90);
				Line edge4 = new Line(this.P1, depth, Angle+90);
				return new PointF[]{(PointF)P1, edge1.PrecisionP2, edge2.PrecisionP2, edge4.PrecisionP2};
			}
		}

		public override Point[] Corners
		{		
			get 
			{
				return Points;
			}
		}
	}
}
