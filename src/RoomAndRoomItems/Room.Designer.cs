using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using AnalyticGeo;
using RoomDesigner;

namespace RoomAndRoomItems
{
	public partial class Room
	{
		public partial class Designer
		{
			private struct AppliedPattern
			{
				public int patternIndex;
				public int patternSelection;
				public int boundary;
				public Patterns.Pattern.ReturnInfo data;

				public AppliedPattern(int pI, int pS, int b, Patterns.Pattern.ReturnInfo d)
				{
					patternIndex = pI;
					patternSelection = pS;
					boundary = b;
					data = d;
				}
			}

			private struct Placement
			{
				public int Angle;
				public int itemID;
				public Point Position;
				public bool Fixed;

				public Placement(Point P, int A, bool F, int id)
				{
					Position = P;
					Angle = A;
					Fixed = F;
					itemID = id;
				}

				public override bool Equals(object obj)
				{
					return obj.GetType() == typeof(Placement) && ((Placement)obj) == this;
				}

				public override int GetHashCode()
				{
 					return base.GetHashCode();
				}

				public static bool operator==(Placement p1, Placement p2)
				{
					if (!p1.Fixed && !p2.Fixed)
						return true;
					else
						return (p1.Fixed && p2.Fixed && p1.Position == p2.Position && p1.Angle == p2.Angle);
				}

				public static bool operator!=(Placement p1, Placement p2)
				{
					return !(p1 == p2);
				}
			}

			private class FixedCountSort : IComparer
			{
				public int Compare(object x, object y)
				{
					if (x.GetType() != typeof(Placement[]) || y.GetType() != typeof(Placement[]))
						throw new ArgumentException();

					Placement[] xPlacement = (Placement[])x;
					Placement[] yPlacement = (Placement[])y;

					int xTotalFixed = 0, yTotalFixed = 0;

					for (int i = 0; i < xPlacement.Length; i++)
						xTotalFixed += xPlacement[i].Fixed ? 1 : 0;

					for (int i = 0; i < yPlacement.Length; i++)
						yTotalFixed += yPlacement[i].Fixed ? 1 : 0;

					if (xTotalFixed > yTotalFixed)
						return -1;

					if (xTotalFixed < yTotalFixed)
						return 1;

					return 0;
				}
			}

			private class PointSort : IComparer
			{
				bool X;

				public PointSort()
				{
					X = true;
				}

				public void SortByX()
				{
					X = true;
				}

				public void SortByY()
				{
					X = false;
				}

				public int Compare(object x, object y)
				{
					if (x.GetType() != typeof(Point) || y.GetType() != typeof(Point))
						throw new ArgumentException();

					if (X)
						return SortX((Point)x, (Point)y);
					else
						return SortY((Point)x, (Point)y);
				}

				private int SortX(Point x, Point y)
				{
					if (x.X < y.X)
						return -1;

					if (x.X > y.X)
						return 1;

					return 0;
				}

				private int SortY(Point x, Point y)
				{
					if (x.Y < y.Y)
						return -1;

					if (x.Y > y.Y)
						return 1;

					return 0;
				}
			}

			// directional angles of an object, i.e. the angle between the object's horizontal
			//  axis and the respective axis of the object, when the room is laid out in the
			//  typical cartesian plane
			private const int	West	= 0;
			private const int	North	= 1;
			private const int	East	= 2;
			private const int	South	= 3;
			// the room
			private Room room;
			// the room's bulding blocks, with columns removed
			private ArrayList items;
			// all patterns, user and predefined
			private Patterns.Pattern[] patterns;
			// all room corners of building blocks
			private Hashtable corners;
			// the corners matrix
			private bool[][] connMatrix;
			// the boundary lines
			private Line[] boundingLines;
			// a list of all placements
			private Placement[][] placements;
			// current placement in placements array
			private int placementIndex;

			public Designer(Room r)
			{
				room = r;
			}

			public void Run(bool useDefault, StatusBar statusBar, StatusBarPanel panel, ProgressBar progressBar)
			{
				room.SelectNone();
				
				// are the corners arranged to form a loop?
				if (!PlanComplete())
					throw new Exception("Room Plan is incomplete.");

				HorizontalAlignment defaultAlignment = panel.Alignment;
				panel.Alignment = HorizontalAlignment.Left;

				if (corners.Count != 0)
				{
					panel.Text = "  Discovering boundaries...";
					statusBar.Refresh();

					// create boundaries using corners
					if (!DiscoverBoundaries())
						throw new Exception("Unable to discover room boundaries.");

					if (!AllPlacementsValid())
						throw new Exception("Some items are placed outside room boundaries.");

					panel.Text = "  Loading patterns...";
					statusBar.Refresh();

					// load patterns from user file
					Patterns.Pattern[] userPatterns = Patterns.Pattern.LoadPatterns(Path.Combine(Application.StartupPath, "UserPatterns.txt"));
					if (userPatterns == null)
						throw new Exception("User design patterns file inaccesible or corrupt.");

					// load patterns from default file
					Patterns.Pattern[] defaultPatterns;
					if (useDefault)
					{
						defaultPatterns = Patterns.Pattern.LoadPatterns(Path.Combine(Application.StartupPath, "Patterns.txt"));
						if (defaultPatterns == null)
							throw new Exception("Design patterns file inaccesible or corrupt.");
					}
					else
						defaultPatterns = new Patterns.Pattern[] {};

					// combine 
					patterns = new Patterns.Pattern[defaultPatterns.Length + userPatterns.Length];
					for (int i = 0; i < userPatterns.Length; i++)
						patterns[i] = userPatterns[i];
					int index = userPatterns.Length;
					for (int i = 0; i < defaultPatterns.Length; i++)
					{
						patterns[index] = defaultPatterns[i];
						index++;
					}

					// start arranging
					if (!Design(statusBar, panel, progressBar))
						throw new Exception("No arrangements could be made.");
				}

				panel.Alignment = defaultAlignment;
				panel.Text = "Done.";
				statusBar.Refresh();

				room.SelectNone();
			}

			public int NumberOfPlacements
			{
				get
				{
					if (placements == null)
						return 0;

					return placements.Length;
				}
			}

			public int CurrentPlacement
			{
				get
				{
					return placementIndex;
				}
			}

			public void DisplayCurrentPlacement()
			{
				if (placementIndex < placements.Length)
				{
					int i = 0;
					IEnumerator enu = items.GetEnumerator();
					
					while (enu.MoveNext())
					{
						Placement placement = placements[placementIndex][i];
						RoomItem item = (RoomItem)enu.Current;
						item.Draw = false;
						item.Move(placement.Position);
						item.Angle = placement.Angle;
						item.Draw = placement.Fixed;
						i++;
					}

					// hightlight corresponding furniture entries
					// show only nondesigned items
					bool[] highlightFurniture = new bool[room.furniture.Count];
					enu = room.furniture.GetEnumerator();
					i = 0;
					while (enu.MoveNext())
						highlightFurniture[i++] = ((RoomItem)enu.Current).Draw;
					RoomItem.parent.HighlightDrawnFurniture(highlightFurniture);
				}
			}

			public bool PreviousPlacement()
			{
				placementIndex--;
				DisplayCurrentPlacement();
				return placementIndex > 0;
			}

			public bool NextPlacement()
			{
				placementIndex++;
				DisplayCurrentPlacement();
				return placementIndex < (placements.Length - 1);
			}
	
			public void LearnPattern()
			{
				// the placed furniture and the spaces among it, with their bounding boxes
				ArrayList learnt = new ArrayList();
				IEnumerator enu = room.furniture.GetEnumerator();
				while (enu.MoveNext())
					if (((RoomItem)enu.Current).Draw)
						learnt.Add(enu.Current);
				if (learnt.Count == 0)
					throw new Exception("No furniture is placed on the plan.");
				enu = room.buildingBlocks.GetEnumerator();
				while (enu.MoveNext())
					if (enu.Current.GetType() == typeof(Space))
						learnt.Add(enu.Current);

				RoomItem[] learntItems = (RoomItem[])learnt.ToArray(typeof(RoomItem));
				Rectangle[] boxes = new Rectangle[learntItems.Length];
				Point[] topLefts = new Point[learntItems.Length];
				for (int i = 0; i < learntItems.Length; i++)
				{
					Point[] p = learntItems[i].Points;
					int minX = p[0].X, minY = p[0].Y, maxX = p[0].X, maxY = p[0].Y;
					for (int j = 1; j < p.Length; j++)
					{
						minX = Math.Min(minX, p[j].X);
						minY = Math.Min(minY, p[j].Y);
						maxX = Math.Max(maxX, p[j].X);
						maxY = Math.Max(maxY, p[j].Y);
					}
					boxes[i] = Rectangle.FromLTRB(minX, minY, maxX, maxY);
					topLefts[i] = boxes[i].Location;
				}

				// items whose boxes overlap vertically share a row, horizontally a column
				Rectangle[] sorted = (Rectangle[])boxes.Clone();
				PointSort sort = new PointSort();
				sort.SortByY();
				Array.Sort(topLefts, sorted, sort);
				ArrayList rowStart = new ArrayList(), rowEnd = new ArrayList();
				for (int i = 0; i < sorted.Length; i++)
				{
					if (rowEnd.Count == 0 || sorted[i].Top >= (int)rowEnd[rowEnd.Count - 1])
					{
						rowStart.Add(sorted[i].Top);
						rowEnd.Add(sorted[i].Bottom);
					}
					else if (sorted[i].Bottom > (int)rowEnd[rowEnd.Count - 1])
						rowEnd[rowEnd.Count - 1] = sorted[i].Bottom;
				}
				sort.SortByX();
				Array.Sort(topLefts, sorted, sort);
				ArrayList columnStart = new ArrayList(), columnEnd = new ArrayList();
				for (int i = 0; i < sorted.Length; i++)
				{
					if (columnEnd.Count == 0 || sorted[i].Left >= (int)columnEnd[columnEnd.Count - 1])
					{
						columnStart.Add(sorted[i].Left);
						columnEnd.Add(sorted[i].Right);
					}
					else if (sorted[i].Right > (int)columnEnd[columnEnd.Count - 1])
						columnEnd[columnEnd.Count - 1] = sorted[i].Right;
				}

				// lay the items out on the grid
				int rows = rowStart.Count, columns = columnStart.Count;
				RoomItem[][] grid = new RoomItem[rows][];
				int[] gridWidths = new int[columns];
				int[] gridHeights = new int[rows];
				int[][] itemWidths = new int[rows][];
				int[][] itemHeights = new int[rows][];
				Point[][] gridTopLefts = new Point[rows][];
				Point[][] itemTopLefts = new Point[rows][];
				for (int c = 0; c < columns; c++)
					gridWidths[c] = (int)columnEnd[c] - (int)columnStart[c];
				for (int r = 0; r < rows; r++)
				{
					gridHeights[r] = (int)rowEnd[r] - (int)rowStart[r];
					grid[r] = new RoomItem[columns];
					itemWidths[r] = new int[columns];
					itemHeights[r] = new int[columns];
					gridTopLefts[r] = new Point[columns];
					itemTopLefts[r] = new Point[columns];
					for (int c = 0; c < columns; c++)
						gridTopLefts[r][c] = new Point((int)columnStart[c], (int)rowStart[r]);
				}
				for (int i = 0; i < learntItems.Length; i++)
				{
					Rectangle box = boxes[i];
					int r = 0, c = 0;
					while (box.Top >= (int)rowEnd[r])
						r++;
					while (box.Left >= (int)columnEnd[c])
						c++;
					if (grid[r][c] != null)
						throw new Exception("Items in the pattern overlap.");
					grid[r][c] = learntItems[i];
					itemWidths[r][c] = box.Width;
					itemHeights[r][c] = box.Height;
					itemTopLefts[r][c] = box.Location;
				}

				int[] boundaries = extractBoundaryAngles((int[])rowStart.ToArray(typeof(int)), (int[])rowEnd.ToArray(typeof(int)),
					(int[])columnStart.ToArray(typeof(int)), (int[])columnEnd.ToArray(typeof(int)));
				Patterns.Pattern pattern = Patterns.Pattern.CreatePattern(grid, gridWidths, gridHeights, itemWidths, itemHeights, gridTopLefts, itemTopLefts, boundaries);

				// append the pattern to the user's patterns
				string path = Path.Combine(Application.StartupPath, "UserPatterns.txt");
				Patterns.Pattern[] userPatterns = Patterns.Pattern.LoadPatterns(path);
				if (userPatterns == null)
					throw new Exception("User design patterns file inaccesible or corrupt.");
				Patterns.Pattern[] allPatterns = new Patterns.Pattern[userPatterns.Length + 1];
				userPatterns.CopyTo(allPatterns, 0);
				allPatterns[userPatterns.Length] = pattern;
				if (!Patterns.Pattern.SavePatterns(path, allPatterns))
					throw new Exception("User design patterns file inaccesible.");
			}

			// convenience function for filling in the boundaries with corresponding angles
			//  of the walls that form them
			private int[] extractBoundaryAngles(int[] rowStart, int[] rowEnd, int[] columnStart, int[] columnEnd)
			{
				int rows, columns;
				int[] bound;

				rows = rowStart.Length - 1;
				columns = columnStart.Length - 1;
				bound = new int[4] {-1, -1, -1, -1};

				IEnumerator enu = room.buildingBlocks.GetEnumerator();
				while (enu.MoveNext())
				{
					RoomItem rItem = (RoomItem)enu.Current;
					
					if (rItem.GetType() == typeof(Wall))
					{
						Point[] p = rItem.Points;

						bool Xp1LeftmostColumn, Yp1TopRow, Xp1RightmostColumn, Yp1BottomRow;
						bool Xp2LeftmostColumn, Yp2TopRow, Xp2RightmostColumn, Yp2BottomRow;

						Xp1LeftmostColumn = Xp1RightmostColumn = false;
						Yp1TopRow = Yp1BottomRow = false;
						Xp2LeftmostColumn = Xp2RightmostColumn = false;
						Yp2TopRow = Yp2BottomRow = false;

						if (p[0].X < columnStart[0])
							Xp1LeftmostColumn = true;
						else if (p[0].X > columnEnd[columns])
							Xp1RightmostColumn = true;
						if (p[0].Y < rowStart[0])
							Yp1TopRow = true;
						else if (p[0].Y > rowEnd[rows])
							Yp1BottomRow = true;

						if (p[1].X < columnStart[0])
							Xp2LeftmostColumn = true;
						else if (p[1].X > columnEnd[columns])
							Xp2RightmostColumn = true;
						if (p[1].Y < rowStart[0])
							Yp2TopRow = true;
						else if (p[1].Y > rowEnd[rows])
							Yp2BottomRow = true;

						// assume that all walls are within the bounding walls
						if (Yp1TopRow && Yp2TopRow && !(Xp1RightmostColumn && Xp2RightmostColumn) && !(Xp1LeftmostColumn && Xp2LeftmostColumn))
						{
							if (bound[North] != -1 || p[0].X == p[1].X)
								throw new Exception("Incorrect boundary in pattern.");
							bound[North] = (p[0].X < p[1].X ? rItem.Angle : Trigonometry.Standardize(rItem.Angle + 180));
						}
						else if (Yp1BottomRow && Yp2BottomRow && !(Xp1RightmostColumn && Xp2RightmostColumn) && !(Xp1LeftmostColumn && Xp2LeftmostColumn))
						{
							if (bound[South] != -1 || p[0].X == p[1].X)
								throw new Exception("Incorrect boundary in pattern.");
							bound[South] = (p[0].X > p[1].X ? rItem.Angle : Trigonometry.Standardize(rItem.Angle + 180));
						}
						else if (Xp1LeftmostColumn && Xp2LeftmostColumn && !(Yp1TopRow && Yp2TopRow) && !(Yp1BottomRow && Yp2BottomRow))
						{
							if (bound[West] != -1 || p[0].Y == p[1].Y)
								throw new Exception("Incorrect boundary in pattern.");
							bound[West] = (p[0].Y > p[1].Y ? rItem.Angle : Trigonometry.Standardize(rItem.Angle + 180));
						}
						else if (Xp1RightmostColumn && Xp2RightmostColumn && !(Yp1TopRow && Yp2TopRow) && !(Yp1BottomRow && Yp2BottomRow))
						{
							if (bound[East] != -1 || p[0].Y == p[1].Y)
								throw new Exception("Incorrect boundary in pattern.");
							bound[East] = (p[0].Y < p[1].Y ? rItem.Angle : Trigonometry.Standardize(rItem.Angle + 180));
						}
						else
							// doesn't fit within boundaries i.e. illegal arrangement point
							throw new Exception("Incorrect boundary in pattern.");
					}
				}

				return bound;
			}
			
			private bool PlanComplete()
			{
				int ID = 0;
				int i, j;
				
				// ignore any items that don't set boundaries
				items = new ArrayList();
				corners = new Hashtable();
				IEnumerator enu = room.buildingBlocks.GetEnumerator();
				while (enu.MoveNext())
				{
					RoomItem item = (RoomItem)enu.Current;
					if (item.SetsBoundary())
					{
						Point[] itemCorners = item.Corners;
						for (i = 0; i < itemCorners.Length; i++)
						{
							// if we haven't entered this corner already, enter it into the list
							if (!corners.ContainsKey(itemCorners[i]))
							{
								corners.Add(itemCorners[i], ID);
								ID++;
							}
						}
						
						items.Add(item);
					}
				}

				// create the corners matrix
				connMatrix = new bool[corners.Count][];
				for (i = 0; i < corners.Count; i++)
				{
					connMatrix[i] = new bool[corners.Count];
					for (j = 0; j < corners.Count; j++)
						connMatrix[i][j] = false;
				}

				enu = items.GetEnumerator();
				while (enu.MoveNext())
				{
					Point[] itemCorners = ((RoomItem)enu.Current).Corners;
					for (i = 0; i < itemCorners.Length; i++)
					{
						// connection from this point to the previous
						int row, prevCol, nextCol;
						row = (int)corners[itemCorners[i]];
						prevCol = (int)corners[itemCorners[(i - 1 < 0 ? itemCorners.Length - 1 : i - 1)]];
						connMatrix[row][prevCol] = connMatrix[prevCol][row] = true;
						// connection from this point to the next
						nextCol = (int)corners[itemCorners[(i + 1 >= itemCorners.Length ? 0 : i + 1)]];
						connMatrix[row][nextCol] = connMatrix[nextCol][row] = true;
					}
				}

				// create a list for all columns
				ArrayList columns = new ArrayList();

				// check if corners form a loop
				// mark all unconnected columns to be removed
				// if an unconnected corner is found that isn't a column return false
				bool loop = true;
				enu.Reset();
				while (loop && enu.MoveNext())
				{
					RoomItem item = (RoomItem)enu.Current;
					Type t = item.GetType();
					if (t == typeof(RectangularColumn))
						columns.Add(item);

					if (!item.BoundaryConnected(corners, connMatrix))
					{
						// if it's a column
						if (t == typeof(RectangularColumn))
						{
							// remove all corners
							Point[] p = item.Points;
							for (i = 0; i < p.Length; i++)
								corners.Remove(p[i]);
						}
						else
							loop = false;
					}
					else if (t.IsSubclassOf(typeof(Door)) || t.IsSubclassOf(typeof(Window)))
						// keep in output the boundary-connected doors and windows with the columns
						columns.Add(item);
				}

				// remove the unconnected columns from our items
				items = columns;

				return loop;
			}
			
			private bool DiscoverBoundaries()
			{
				bool done;
				int i;
				Point current;

				// define the four sides/boundaries
				ArrayList[] candidates = new ArrayList[4];
				ArrayList[] boundaries = new ArrayList[4];
				for (i = 0; i < 4; i++)
				{
					candidates[i] = new ArrayList();
					boundaries[i] = new ArrayList();
				}

				// stage one: collection candidates for all boundaries
				ArrayList pointList = new ArrayList(corners.Keys);
				bool[] bIncomp = new bool[4]{true, true, true, true};
				while ((bIncomp[North] || bIncomp[South] || bIncomp[East] || bIncomp[West]) && pointList.Count != 0)
				{
					// find the minimum points on each axis
					current = (Point)pointList[0];
					int minX	= current.X;
					int maxX	= current.X;
					int minY	= current.Y;
					int maxY	= current.Y;
					for (i = 1; i < pointList.Count; i++)
					{
						current = (Point)pointList[i];
						if (bIncomp[West])
							minX = (current.X < minX ? current.X : minX);
						if (bIncomp[East])
							maxX = (current.X > maxX ? current.X : maxX);
						if (bIncomp[North])
							minY = (current.Y < minY ? current.Y : minY);
						if (bIncomp[South])
							maxY = (current.Y > maxY ? current.Y : maxY);
					}


					// go through list, adding points to candidates on the first match, and remove that point
					//  otherwise do nothing
					for (i = 0; i < pointList.Count; i++)
					{
						done = false;
						current = (Point)pointList[i];

						if (bIncomp[West] && current.X == minX)
						{
							candidates[West].Add(current);
							done = true;
						}
						if (bIncomp[East] && current.X == maxX)
						{
							candidates[East].Add(current);
							done = true;
						}
						if (bIncomp[North] && current.Y == minY)
						{
							candidates[North].Add(current);
							done = true;
						}
						if (bIncomp[South] && current.Y == maxY)
						{
							candidates[South].Add(current);
							done = true;
						}

						if (done)
						{
							pointList.RemoveAt(i);
							--i;
						}
					}

					if (bIncomp[West])
						bIncomp[West] = !processCandidates(boundaries, candidates, pointList, bIncomp, West);
					if (bIncomp[North])
						bIncomp[North] = !processCandidates(boundaries, candidates, pointList, bIncomp, North);
					if (bIncomp[East])
						bIncomp[East] = !processCandidates(boundaries, candidates, pointList, bIncomp, East);
					if (bIncomp[South])
						bIncomp[South] = !processCandidates(boundaries, candidates, pointList, bIncomp, South);
				}

				if (bIncomp[North] || bIncomp[South] || bIncomp[East] || bIncomp[West])
					return false;

				// put list in cw order
				ArrayList list = ArrangeClockwise(boundaries);

				// initialize boundary lines
				boundingLines = new Line[list.Count];
				for (i = 0; i < list.Count; i++)
				{
					Point p1 = (Point)list[i];
					Point p2 = (Point)list[((i + 1) % list.Count)];
					boundingLines[i] = new Line(p1, p2);
				}

				list.Clear();

				return true;
			}

			// returns in panel order
			private Point[] createPath(ArrayList list, int side)
			{
				// given n posiible points
				if (list.Count == 0)
					return null;

				// path is only one point long
				if (list.Count == 1)
					return new Point[1] {(Point)list[0]};

				// find the fringe point
				Point point = Point.Empty;
				IEnumerator enu = list.GetEnumerator();
				while (enu.MoveNext())
				{
					int row = (int)corners[(Point)enu.Current];
					int connections = 0;
					for (int j = 0; j < list.Count; j++)
					{
						int col = (int)corners[(Point)list[j]];
						if (connMatrix[row][col])
							connections++;
					}
					if (connections == 1)
					{
						point = (Point)enu.Current;
						break;
					}
				}

				// isolated path point - all points are isolated connected with each other
				if (point.IsEmpty)
				{
					enu.Reset();
					enu.MoveNext();
					point = (Point)enu.Current;
					while (enu.MoveNext())
					{
						Point p = (Point)enu.Current;
						switch (side)
						{
							case West:
							{
								if (p.Y > point.Y || (p.Y == point.Y && p.X > point.X))
									point = p;
								break;
							}
							case North:
							{
								if (p.X < point.X || (p.X == point.X && p.Y > point.Y))
									point = p;
								break;
							}
							case East:
							{
								if (p.Y < point.Y || (p.Y == point.Y && p.X < point.X))
									point = p;
								break;
							}
							case South:
							{
								if (p.X > point.X || (p.X == point.X && p.Y < point.Y))
									point = p;
								break;
							}
						}
					}
				}

				// we have the fringe point
				// get all the points in order
				ArrayList path = new ArrayList();
				path.Add(point);
				list.Remove(point);
				for (int i = 0; i < list.Count; i++)
				{
					Point next = (Point)list[i];
					int row = (int)corners[point];
					int col = (int)corners[next];
					// add if connected
					if (connMatrix[row][col])
					{
						point = next;
						path.Add(next);
						list.RemoveAt(i);
						i = -1;
					}
				}

				if (list.Count == 0)
					return (Point[])path.ToArray(typeof(Point));

				return null;
			}
			
			private Point[] insertCandidates(ArrayList[] mainLists, ArrayList[] candLists, int side)
			{
				return insertCandidates(mainLists[side], candLists[side], candLists[side].Count, side);
			}

			private Point[] insertCandidates(ArrayList mainList, ArrayList candList, int maxDepth, int side)
			{
				if (mainList.Count == 0)
				{
					mainList.AddRange(candList);
					candList.Clear();
				}

				// got as many candidates in the main list as possible, and try to create path
				//  out of it
				if (candList.Count == 0 || maxDepth == 0)
				{
					Point[] out1 = createPath((ArrayList)mainList.Clone(), side);
					if (out1 != null)
						return out1;
				}

				// try to create path by adding more candidates
				for (int i = 1; i <= maxDepth; i++)
				{
					// add it to the main list, and see if it creates a path

					for (int j = 0; j < candList.Count; j++)
					{
						// add everything but candlist[j] to the candList, and candlist[j] to the mainlist
						ArrayList mCand = (ArrayList)mainList.Clone();
						ArrayList cCand = (ArrayList)candList.Clone();
						Point p = (Point)cCand[j];
						mCand.Add(p);
						cCand.RemoveAt(j);

						Point[] out2 = insertCandidates(mCand, cCand, i - 1, side);
						if (out2 != null)
							return out2;
					}
				}

				return null;
			}
			
			private bool boundaryComplete(ArrayList[] boundaries, bool[] bIncomp, int side)
			{
				// take these points and try to make contact with unfinished points
				int adjCWside = (side + 1) % 4;
				int adjCCWside = (side + 3) % 4;

				int sideTop = 0;
				bool oK = true;

				if (!bIncomp[adjCWside])
				{
					int sideTopi = (int)corners[boundaries[side][0]];
					int sideBotti = (int)corners[boundaries[side][boundaries[side].Count - 1]];

					int adjCWTopi = (int)corners[boundaries[adjCWside][0]];
					int adjCWBoti = (int)corners[boundaries[adjCWside][boundaries[adjCWside].Count - 1]];

					// if the top end matches either adjacent's ends
					if (sideTopi == adjCWTopi || sideTopi == adjCWBoti)
						sideTop = 0;
					// otherwise if the bottom one does
					else if (sideBotti == adjCWTopi || sideBotti == adjCWBoti)
						sideTop = boundaries[side].Count - 1;
					// otherwise one of the points is intended to be connected with one of the adj ends
					//  i.e. the adjacent end has > 2 points
					// we assume that the hanging end is intended to be a side, i.e. connecting the
					//  top and the bottom
					else if (connMatrix[sideTopi][adjCWTopi] || connMatrix[sideTopi][adjCWBoti])
						sideTop = 0;
					else if (connMatrix[sideBotti][adjCWTopi] || connMatrix[sideBotti][adjCWBoti])
						sideTop = boundaries[side].Count - 1;
					else
						oK = false;
				}

				if (oK && !bIncomp[adjCCWside])
				{
					if (!bIncomp[adjCWside])
					{
						int testi = (int)corners[boundaries[side][boundaries[side].Count - sideTop - 1]];
						int cCWopp1i = (int)corners[boundaries[adjCCWside][0]];
						int cCWopp2i = (int)corners[boundaries[adjCCWside][boundaries[adjCCWside].Count - 1]];

						if (testi != cCWopp1i && testi != cCWopp2i)
						{
							if (!connMatrix[testi][cCWopp1i] && !connMatrix[testi][cCWopp2i])
								oK = false;
						}
					}
					else
					{
						int sideTopi = (int)corners[boundaries[side][0]];
						int sideBotti = (int)corners[boundaries[side][boundaries[side].Count - 1]];
						int cCWTopi = (int)corners[boundaries[adjCCWside][0]];
						int cCWBoti = (int)corners[boundaries[adjCCWside][boundaries[adjCCWside].Count - 1]];

						// if neither end of the side seems connected
						if (sideTopi != cCWTopi && sideTopi != cCWBoti && !connMatrix[sideTopi][cCWTopi] && !connMatrix[sideTopi][cCWBoti]
							&& sideBotti != cCWTopi && sideBotti != cCWBoti && !connMatrix[sideBotti][cCWTopi] && !connMatrix[sideBotti][cCWBoti])
							oK = false;
					}
				}
				
				return oK;
			}
			
			private bool processCandidates(ArrayList[] mainLists, ArrayList[] candLists, ArrayList pointList, bool[] bIncomp, int side)
			{
				bool found = false;
				Point[] insertional = insertCandidates(mainLists, candLists, side);
				
				if (insertional != null)
				{
					mainLists[side].Clear();
					mainLists[side].AddRange(insertional);
					
					// check to see if comming boundary is complete
					found = boundaryComplete(mainLists, bIncomp, side);
					if (!found)
					{
						// remove ALL added points from candidates
						for (int j = 0; j < insertional.Length; j++)
							if (candLists[side].Contains(insertional[j]))
								candLists[side].Remove(insertional[j]);

						pointList.AddRange(candLists[side]);
					}
				}
				else
				{
					mainLists[side].AddRange(candLists[side]);
					found = false;
				}
				
				candLists[side].Clear();

				return found;
			}
			
			private ArrayList ArrangeClockwise(ArrayList[] lists)
			{
				// make sure west and north are in increasing point order
				//  south is in decreasing point order
				// make sure boundaries correspond directly with connMatrix values
				int i, j, k;

				// if W-N are disconnected
				i = (int)corners[lists[0][0]];
				j = (int)corners[lists[1][0]];
				k = (int)corners[lists[1][lists[1].Count - 1]];
				if ((i == j || i == k || (connMatrix[i][j] && !lists[0].Contains(lists[1][0]))) || (connMatrix[i][k] && !lists[0].Contains(lists[1][lists[1].Count - 1])))
					// change order of west
					lists[0].Reverse();

				// if N-E, E-S, or S-W are disconnected
				for (i = 0; i < 3; i++)
				{
					int m = (int)corners[lists[i][lists[i].Count - 1]];
					int j1 = (int)corners[lists[i + 1][0]];
					int j2 = (int)corners[lists[i + 1][lists[i + 1].Count - 1]];
					if (m != j1 && (m == j2 || connMatrix[m][j2]))
						// change order of the next side
						lists[i + 1].Reverse();
				}

				// create cw path
				ArrayList path = new ArrayList(lists[0]);
				lists[0].Clear();
				if ((Point)path[path.Count - 1] == (Point)lists[1][0])
					lists[1].RemoveAt(0);
				path.AddRange(lists[1]);
				lists[1].Clear();
				if ((Point)path[path.Count - 1] == (Point)lists[2][0])
					lists[2].RemoveAt(0);
				path.AddRange(lists[2]);
				lists[2].Clear();
				if ((Point)path[path.Count - 1] == (Point)lists[3][0])
					lists[3].RemoveAt(0);
				if (lists[3].Count != 0 && (Point)path[0] == (Point)lists[3][lists[3].Count - 1])
					lists[3].RemoveAt(lists[3].Count - 1);
				path.AddRange(lists[3]);
				lists[3].Clear();

				return path;
			}
			
			private bool insideBoundaries(PointF[] points)
			{
				for (int i = 0; i < points.Length; i++)
				{
					// is this point external?  find out by line position
					bool[] sideOverhang = new bool[4];
					for (int j = 0; j < boundingLines.Length; j++)
					{
						Line l = boundingLines[j];
						if (l.PrecisionP1 == points[i] || l.PrecisionP2 == points[i])
						{
							// this point may fit, but is misaligned in this rep so may not fit
							//  boundary points must fit in all placements
							sideOverhang[West] = sideOverhang[East] = sideOverhang[North] = sideOverhang[South] = true;
							break;
						}

						Line.Position lp = l.GetPosition(points[i]);
						switch (lp) 
						{
							case Line.Position.Through:
							{
								// also potentially faulty
								sideOverhang[West] = sideOverhang[East] = sideOverhang[North] = sideOverhang[South] = true;
								break;
							}
							case Line.Position.Top:
							{
								sideOverhang[West] = true;
								break;
							}
							case Line.Position.Right:
							{
								sideOverhang[North] = true;
								break;
							}
							case Line.Position.Bottom:
							{
								sideOverhang[East] = true;
								break;
							}
							case Line.Position.Left:
							{
								sideOverhang[South] = true;
								break;
							}
							case Line.Position.TopLeft:
							{
								sideOverhang[West] = sideOverhang[South] = true;
								break;
							}
							case Line.Position.TopRight:
							{
								sideOverhang[North] = sideOverhang[West] = true;
								break;
							}
							case Line.Position.BottomRight:
							{
								sideOverhang[North] = sideOverhang[East] = true;
								break;
							}
							case Line.Position.BottomLeft:
							{
								sideOverhang[East] = sideOverhang[South] = true;
								break;
							}
						}

						if (sideOverhang[West] && sideOverhang[East] && sideOverhang[North] && sideOverhang[South])
							break;
					}

					if (!(sideOverhang[West] && sideOverhang[East] && sideOverhang[North] && sideOverhang[South]))
						return false;
				}

				return true;
			}

			private bool AllPlacementsValid()
			{
				// check corner integrity
				IEnumerator enu = items.GetEnumerator();
				while (enu.MoveNext())
				{
					RoomItem item = (RoomItem)enu.Current;
					Point[] p = item.Corners;
					PointF[] inside = new PointF[p.Length];
					for (int i = 0; i < p.Length; i++)
						inside[i] = p[i];
					if (!insideBoundaries(inside))
					{
						items.Clear();
						return false;
					}
				}

				// check all non boundary buildingblocks
				enu = room.buildingBlocks.GetEnumerator();
				while (enu.MoveNext())
				{
					RoomItem item = (RoomItem)enu.Current;
					if (!item.SetsBoundary())
					{
						PointF[] p = item.PrecisionPoints;
						if (!insideBoundaries(p))
						{
							items.Clear();
							return false;
						}
						items.Add(item);
					}
				}

				// check to be designated
				enu = room.furniture.GetEnumerator();
				while (enu.MoveNext())
				{
					RoomItem item = (RoomItem)enu.Current;
					if (item.Draw)
					{
						PointF[] p = item.PrecisionPoints;
						if (!insideBoundaries(p))
						{
							items.Clear();
							return false;
						}
					}
					items.Add(item);
				}

				return true;
			}

			private bool Design(StatusBar statusBar, StatusBarPanel panel, ProgressBar progressBar)
			{
				panel.Text = "  Initializing...";
				statusBar.Refresh();
				System.Collections.IEnumerator iEnum;
				int i;

				// define item types used in a predictable fashion
				Hashtable types = new Hashtable();
				int typeCount = 0;
				iEnum = items.GetEnumerator();
				while (iEnum.MoveNext())
				{
					Type t = iEnum.Current.GetType();
					if (!types.ContainsKey(t))
						types.Add(t, typeCount++);
				}

				// create list of items to send to a new round of Initialize()
				ArrayList[] sepItems = new ArrayList[typeCount];
				for (i = 0; i < typeCount; i++)
					sepItems[i] = new ArrayList();

				i = 0;
				iEnum.Reset();
				while (iEnum.MoveNext())
				{
					Type t = iEnum.Current.GetType();
					if (types.ContainsKey(t))
					{
						int index = (int)types[t];
						sepItems[index].Add(items[i]);
					}
					i++;
				}

				// ID items for placementsList
				int[] itemIDs = new int[items.Count];
				for (i = 0; i < itemIDs.Length; i++)
					itemIDs[i] = -1;

				int maxID = 0;
				for (i = 0; i < itemIDs.Length; i++)
				{
					RoomItem item1 = (RoomItem)items[i];

					if (itemIDs[i] == -1)
						itemIDs[i] = maxID++;

					for (int j = i + 1; j < itemIDs.Length; j++)
					{
						RoomItem item2 = (RoomItem)items[j];

						if (item1.Same(item2))
							itemIDs[j] = itemIDs[i];
					}
				}

				// Initialize, Prep all patterns before trying to arange
				for (i = 0; i < patterns.Length; i++)
				{
					patterns[i].Initialize(sepItems, types);
				}

				// remove all patterns with default MaxSel values
				int count = patterns.Length;
				for (i = 0; i < count; i++)
				{
					if (patterns[i].MaxSelection == 0)
					{
						for (int j = i; j < count - 1; j++)
						{
							patterns[j] = patterns[j + 1];
						}
						count--;
						i--;
						patterns[count] = null;
					}
				}

				// check for fixed items - initialize Pattern.ReturnInfo
				ArrayList fixedItems = new ArrayList();
				int startingCount = 0;
				iEnum.Reset();
				while (iEnum.MoveNext())
				{
					if (((RoomItem)iEnum.Current).Fixed)
						fixedItems.Add((RoomItem)iEnum.Current);
					else
						startingCount++;
				}
				Patterns.Pattern.ReturnInfo placedFixedItems = new Patterns.Pattern.ReturnInfo();
				placedFixedItems.isFixed = placedFixedItems.Applied = true;
				placedFixedItems.placedItems = (RoomItem[])fixedItems.ToArray(typeof(RoomItem));

				// create list of applied patterns with placedFixedItems at the front
				Stack appliedPatterns = new Stack();
				appliedPatterns.Push(placedFixedItems);

				// create element to match at every boundary need for PlacePattern()
				RoomItem m = new RectangularColumn();
				m.Move(new Point(0, 0));
				m.AfterCreate(new Point(30, 1));
				Patterns.Pattern.ReturnInfo match = new Patterns.Pattern.ReturnInfo(m);

				// for faster calculations in several cases during recursion
				double[][] availBoundaryLength = new double[boundingLines.Length][];
				PointF[][] availBoundaryStart = new PointF[boundingLines.Length][];

				int rotateAngle = 0;
				for (i = 0; i < boundingLines.Length; i++)
				{
					// go through each boundary in cw order 
					ArrayList sizeList = new ArrayList();
					ArrayList startingPointList = new ArrayList();
					int boundaryAngle = Convert.ToInt32(boundingLines[i].Angle);
					int chsdAngle = Trigonometry.Standardize(boundaryAngle + 180);

					match.angle = Trigonometry.Standardize(boundaryAngle - match.boundaryAngles[match.initialBoundary]);
					
					// find the size of this boundary
					PointF startingPoint = boundingLines[i].PrecisionP2;
					double size = 0;
                    for (double j = 0; j < boundingLines[i].Length; j++)
                    {
                        rotateAngle = match.RotateItems(startingPoint, rotateAngle);

						bool placement = PlacementValid(match, appliedPatterns);

						if (size == 0)
						{
							if (placement)
								startingPointList.Add(startingPoint);
						}
						
						// if we got a placment, size gets bigger
						if (placement)
							size++;

						// if we don't get a placement, and we have a size, record size and reset
						if (size != 0 && !placement)
						{
							sizeList.Add(size);
							size = 0;
						}

						Trigonometry.SetAngle(chsdAngle);
						startingPoint.X += (float)Trigonometry.Cos;
						startingPoint.Y += (float)Trigonometry.Sin;
					}

					if (startingPointList.Count != sizeList.Count)
						sizeList.Add(size);

					availBoundaryLength[i] = (double[])sizeList.ToArray(typeof(double));
					availBoundaryStart[i] = (PointF[])startingPointList.ToArray(typeof(PointF));
				}

				ArrayList placementsList = new ArrayList();

				// now go on placing items
		
				panel.Text = "  Arranging furniture...";
				statusBar.Refresh();
				ExecutePattern(0, 0, 0, count, startingCount, startingCount, itemIDs, availBoundaryLength, availBoundaryStart, placementsList, appliedPatterns, progressBar);

				// remove equivilants
				panel.Text = " Removing duplicates...";
				statusBar.Refresh();
				progressBar.Visible = true;
				RemoveDuplicatePlacements(placementsList, maxID, progressBar);
				progressBar.Visible = false;

				if (placements.Length != 0)
				{
					DisplayCurrentPlacement();
					return true;
				}

				return false;
			}

			private void ExecutePattern(int index, int selection, int startDepth, int patternCount, int notFixed, int initialNotFixed, int[] itemIDs, double[][] availBoundaryLength, PointF[][] availBoundaryStart, ArrayList placementsList, Stack appliedPatterns, ProgressBar progressBar)
			{
                // if we used all items or went through all the patterns, we should
				//  record our placements and leave
				if (notFixed == 0 || index == patternCount)
				{
					if (notFixed < initialNotFixed)
						RecordPlacement(itemIDs, placementsList);

					return;
				}

				Patterns.Pattern current = patterns[index];
				// set item first
				current.Selection = selection;

				int startingBoundary = 0;
				int pC = startDepth;
				// initialize conditions for loop
				do
				{
					// if pattern at index has to reset
					//  go on to the next pattern
					if (current.NeedsReset)
						ExecutePattern(index + 1, 0, 0, patternCount, notFixed, initialNotFixed, itemIDs, availBoundaryLength,availBoundaryStart, placementsList, appliedPatterns, progressBar);
					else
					{
						// apply the filter to get new placement info
						Patterns.Pattern.ReturnInfo output = current.Apply();

						pC++;

						// create new bounding data for specific pattern
						//  set bool for whether or not to call Recurse again
						bool gotPlacement = true;
						while (gotPlacement && startingBoundary < boundingLines.Length)
						{
							// backup the current size and starting data so that it can 
							//  be restored at the end of recursion
							
							// backup of currentData.  Used bt original caller only
							double[][] backLength;
							PointF[][] backStart;

							if (output.isEmpty)
							{
								backLength = new double[0][];
								backStart = new PointF[0][];
								startingBoundary = -1;
							}
							else
							{
								// clone the current data
								backLength = new double[boundingLines.Length][];
								backStart = new PointF[boundingLines.Length][];
								for (int i = 0; i < boundingLines.Length; i++)
								{
									backLength[i] = (double[])availBoundaryLength[i].Clone();
									backStart[i] = (PointF[])availBoundaryStart[i].Clone();
								}

								startingBoundary = PlacePattern(output, appliedPatterns, startingBoundary, availBoundaryLength, availBoundaryStart);
							}

							// do we want to place it this way
							gotPlacement = (startingBoundary != -1);

							// if we got a placement, we use notFixed and setFixed
							//  to our advantage
							if (gotPlacement)
							{
								for (int set = 0; set < output.placedItems.Length; set++)
									output.placedItems[set].Fixed = true;
								notFixed -= output.placedItems.Length;
								appliedPatterns.Push(output);
							}

							// apply startDepth if pC (phaseCount) hasn't reached 
							//  pattern's max consecutive use
							// reset index to 0 & selection to 0 (return to original)
							if (pC == current.MaxConsecutive || current.NeedsReset)
								ExecutePattern(index + 1, 0, 0, patternCount, notFixed, initialNotFixed, itemIDs, availBoundaryLength,availBoundaryStart, placementsList, appliedPatterns, progressBar);
							// keep index the same & pass on allowed # of consecutive phases
							//  remembering to keep selection
							else
							{
								int selno = current.Selection;
								ExecutePattern(index, current.Selection, pC, patternCount, notFixed, initialNotFixed, itemIDs, availBoundaryLength,availBoundaryStart, placementsList, appliedPatterns, progressBar);
								current.Selection = selno;
							}
							
							// after we're done with this placement, we must remove it
							//  from appliedPatterns and reset notFixed, and setFixed
							if (gotPlacement)
							{
								appliedPatterns.Pop();
								for (int set = 0; set < output.placedItems.Length; set++)
									output.placedItems[set].Fixed = false;
								notFixed += output.placedItems.Length;
								// reset sizes to next starting placement
								backLength.CopyTo(availBoundaryLength, 0);
								backStart.CopyTo(availBoundaryStart, 0);
							}
						}

						pC--;
						startingBoundary = 0;
					}

					// this condition is used to skip exiting based on pattern reset if pC == -1
					//  because we haven't iterrated this pattern at all
					// this is also good extra pruning condition
				} while (pC != startDepth || !current.NeedsReset);
				
				// last round - to go to other patterns after given pattern has been exhausted
				ExecutePattern(index + 1, 0, 0, patternCount, notFixed, initialNotFixed, itemIDs, availBoundaryLength,availBoundaryStart, placementsList, appliedPatterns, progressBar);
			}

			private void RecordPlacement(int[] itemIDs, ArrayList placementsList)
			{
				Placement[] placement = new Placement[items.Count];
				for (int i = 0; i < items.Count; i++)
				{
					RoomItem item = (RoomItem)items[i];
					placement[i] = new Placement(item.Position, item.Angle, item.Fixed, itemIDs[i]);
				}
				placementsList.Add(placement);
			}

			private int PlacePattern(Patterns.Pattern.ReturnInfo data, Stack appliedPatterns, int startBoundary, double[][] availBoundaryLength, PointF[][] availBoundaryStart)
			{
				// if not a fixed placement, we need to try to place it on walls
				if (!data.isFixed)
				{
					int initialBoundary = data.initialBoundary;
					int boundCount = startBoundary;
					int rotateAngle = (data.angle == -1 ? 0 : data.angle);
					
					// size for this check!!!
					if (data.boundaryAngles[initialBoundary] == -1)
						return -1;

					// try to match boundaries up, starting at intial initialBoundary, and starting through boundingLines
					//  at boundCount
					bool[] matchFound = new bool[4];
					while (boundCount < boundingLines.Length)
					{
						// find the next set of boundaries that match the ones specified in data
						boundCount = MatchBoundaries(data, matchFound, initialBoundary, boundCount);

						// we couldn't match every boundary - no placement exists on walls
						for (int i = 0; i < 4; i++)
						{
							if (data.boundaryAngles[i] != -1 && !matchFound[i])
								return -1;
						}
						
						// we've found the correct boundaries, check lengths
						// lengths can't be stored in any native data structures, so we'll have to look
						//  through all the stored boundary length ranges
						double fit = 0, size = 0;
						int k;
						// fit - length we're trying to fit
						// size - travelling variable for fit
						for (k = 0; k < availBoundaryLength[boundCount - 1].Length; k++)
						{
							fit = availBoundaryLength[boundCount - 1][k];
							size = (initialBoundary == Room.Designer.West || initialBoundary == Room.Designer.East ? 
								data.height : data.width);

							// if we find a set of boundaries that is the same size
							if (size <= fit)
								break;
						}

						// if we found this segment, try to place it in it
						if (k != availBoundaryLength[boundCount - 1].Length)
						{
							int boundaryAngle, cwsAngle;
							PointF start = availBoundaryStart[boundCount - 1][k];
							
							// rotate the matched side so that it fits nicely with the known boundary
							switch (initialBoundary)
							{
								case Room.Designer.North:
								{
									// rotate W point to 0,0
									Trigonometry.SetAngle(data.angle);
									start.X -= (float)(data.width * Trigonometry.Cos);
									start.Y -= (float)(data.width * Trigonometry.Sin);
									break;
								}
								case Room.Designer.East:
								{
									// rotate W point to 0,0
									Trigonometry.SetAngle(data.angle);
									start.X -= (float)(data.width * Trigonometry.Cos);
									start.Y -= (float)(data.width * Trigonometry.Sin);
									// go to N point
									Trigonometry.SetAngle(data.angle + 90);
									start.X -= (float)(data.height * Trigonometry.Cos);
									start.Y -= (float)(data.height * Trigonometry.Sin);
									break;
								}
								case Room.Designer.South:
								{
									// rotate N point to 0,0
									Trigonometry.SetAngle(data.angle + 90);
									start.X -= (float)(data.height * Trigonometry.Cos);
									start.Y -= (float)(data.height * Trigonometry.Sin);
									break;
								}
							}

							rotateAngle = data.RotateItems(start, rotateAngle);

							// check if it really fits in another patterns
							if (PlacementValid(data, appliedPatterns))
							{
								boundaryAngle = Trigonometry.Standardize(Convert.ToInt32(boundingLines[boundCount - 1].Angle));
								cwsAngle = Trigonometry.Standardize(boundaryAngle + 180);

								// update boundary lengths
								Trigonometry.SetAngle(cwsAngle);
								availBoundaryStart[boundCount - 1][k].X += (float)(size * Trigonometry.Cos);
								availBoundaryStart[boundCount - 1][k].Y += (float)(size * Trigonometry.Sin);
								availBoundaryLength[boundCount - 1][k] = fit - size;
									
								// record
								return boundCount;
							}
						}
						// otherwise, if we couldn't fit this data, continue on
					}

					// if we've exhausted all boundaryCounts, return -1
					return -1;
				}

				// we need to check if a data type that's already fixed fits correctly in this pattern
				if (PlacementValid(data, appliedPatterns))
					return boundingLines.Length;
				else
					return -1;
			}

			private void RemoveDuplicatePlacements(ArrayList placementsList, int maxID, ProgressBar progressBar)
			{
				// remove equivilant placements
				// sort placementsList to vectorize checking for equivilance - sort 4
				// fixed item freq bins
				placementsList.Sort(new FixedCountSort());

				// get rid of equal placements
				progressBar.Value = 0;
				progressBar.Maximum = placementsList.Count * 2;
				for (int i = 0; i < placementsList.Count; i++)
				{
					// count up to 2n and down to n (twice, for each - O(n^2))
					progressBar.PerformStep();

					Placement[] placements1 = (Placement[])placementsList[i];
					for (int j = i + 1; j < placementsList.Count; j++)
					{
						Placement[] placements2 = (Placement[])placementsList[j];

						// compare them
						bool equal = true;
						for (int k = 0; equal && k < items.Count; k++)
							equal &= placements1[k] == placements2[k];

						// if they're the same, remove one
						if (equal)
						{
							progressBar.Maximum = progressBar.Maximum - 2;
							placementsList.RemoveAt(j--);
						}
					}
				}

				// get rid of equivilant placements
				ArrayList positions1 = new ArrayList();
				ArrayList angles1 = new ArrayList();
				ArrayList positions2 = new ArrayList();
				ArrayList angles2 = new ArrayList();
				for (int i = 0; i < placementsList.Count; i++)
				{
					// count up to n and continuously down to 0
					progressBar.PerformStep();

					Placement[] placements1 = (Placement[])placementsList[i];
					for (int j = i + 1; j < placementsList.Count; j++)
					{
						Placement[] placements2 = (Placement[])placementsList[j];

						// compare them
						bool equiv = true;
						for (int k = 0; equiv && k < maxID; k++)
						{
							positions1.Clear();
							angles1.Clear();
							positions2.Clear();
							angles2.Clear();

							for (int l = 0; l < items.Count; l++)
							{
								if (placements1[l].Fixed && placements1[l].itemID == k)
								{
									positions1.Add(placements1[l].Position);
									angles1.Add(placements1[l].Angle);
								}

								if (placements2[l].Fixed && placements2[l].itemID == k)
								{
									positions2.Add(placements2[l].Position);
									angles2.Add(placements2[l].Angle);
								}
							}

							// if we find a corresponding point count, and have points to compare
							if (positions1.Count == positions2.Count)
							{
								bool everyPlacement =  true;
								for (int l = 0; everyPlacement && l < positions1.Count; l++)
								{
									bool foundPoint = false;
									for (int m = 0; !foundPoint && m < positions2.Count; m++)
									{
										if ((Point)positions2[m] == (Point)positions1[l])
											foundPoint |= (int)angles2[m] == (int)angles1[l];
									}
									everyPlacement &= foundPoint;
								}

								// k for loop condition
								equiv &= everyPlacement;
							}
							else
								// k for loop condition
								equiv = false;
						}

						// if it is the same, remove one
						if (equiv)
						{
							progressBar.Maximum = progressBar.Maximum - 1;
							placementsList.RemoveAt(j--);
						}
					}
				}

				// move placementsList to output members
				placements = (Placement[][])placementsList.ToArray(typeof(Placement[]));
				placementIndex = 0;
			}

			private int MatchBoundaries(Patterns.Pattern.ReturnInfo data, bool[] matchFound, int initialBoundary, int firstAttempt)
			{
				// index into boundingLines
				int attempt;

				// sync the angle of the entire pattern with the initial side
				// since my angles go from east(S) to north(E) we SUBTRACT the pattern angle from
				// the boundary angle to get the correct final rotation angle
				data.angle = -1;
				attempt = firstAttempt;
					
				// index int boundaryAngles
				int side = initialBoundary;
							
				// the last boundary matches if mod 4 (outcount) reached
				for (int j = 0; j < 4 && firstAttempt < boundingLines.Length; j++)
				{
					// mark whether or not this boundary is matched
					matchFound[side] = false;

					// if this boundary in dataInfo is insignificant
					// or doesn't exist
					if (data.boundaryAngles[side] != -1)
					{
						// the current boundary angle
						int currAngle = Convert.ToInt32(boundingLines[attempt].Angle);

						// should get angle of the boundaryOfData
						if (data.angle == -1)
							data.angle = Trigonometry.Standardize(currAngle - data.boundaryAngles[side]);

						// first check if angle is alright
						bool match = Trigonometry.inRange(currAngle, data.angle + data.boundaryAngles[side] - 10, data.angle + data.boundaryAngles[side] + 10);
						

						// we're checking for both angle offset between counterclockwise boundary
						//  (up to boundarays angle), and size offset of boundary clockwise before it
						// both orientations are ulikely to pass the length check
						if (match && (data.angle - currAngle) == Trigonometry.Standardize(360 - 90 * (side + 3)))
						{
							// match is positive if:
							//  actual length (x or y component) is greater than the size of the boundary
							//  only a candidate for previous boundary or a subpattern size casing problem
							Trigonometry.SetAngle(currAngle - data.angle);
							switch (side)
							{
								case Room.Designer.North:
								case Room.Designer.South:
								{
									match = (data.width <= Math.Abs(boundingLines[attempt].Length * Trigonometry.Cos));
									break;
								}
								default:
								{
									match = (data.height <= Math.Abs(boundingLines[attempt].Length * Trigonometry.Sin));
									break;
								}
							}
						}

						if (match)
						{
							attempt = (attempt + 1) % boundingLines.Length;
							matchFound[side] = true;
						}
						// no match, reset data and start from next init guess
						else
						{
							// can any boundary match be used initially?
							// this line would make things infinitely recursive
							side = (initialBoundary + 3) % 4;
							// now, set for loop index
							j = -1;
							data.angle = -1;
							firstAttempt += 1;
							attempt = firstAttempt;
						}
					}
					side = (side + 1) % 4;
				}

				// have to return +1 since MatchBoundaries() returns after it finds a match
				return firstAttempt + 1;
			}

			private bool PlacementValid(Patterns.Pattern.ReturnInfo data, Stack appliedPatterns)
			{
				// make sure all items are in boundaries, and don't intersect any boundary lines
				bool placementValid = true;

				// for easy access in loop
				int count = data.Length;
				for (int i = 0; placementValid && i < count; i++)
				{
					RoomItem item = data.GetItem(i);
					PointF[] p = item.PrecisionPoints;
					// check for boundaries
					placementValid &= insideBoundaries(p);
					Line[] itemLines = item.Boundaries;
					for (int j = 0; placementValid && j < boundingLines.Length; j++)
						placementValid &= !boundingLines[j].Intersect(itemLines);

					// check for boundaries within already placed patterns
					foreach (Patterns.Pattern.ReturnInfo pattern in appliedPatterns)
					{
						if (!placementValid)
							break;
						placementValid &= !pattern.Contains(item);
					}
				}

				return placementValid;
			}
		}
	}
}
