/*
 * Arranges room items into reusable grid layouts. A Pattern holds a rectangular grid of
 * PatternNodes; each node names an item type, or nothing, or a Space, together with its margins
 * and alignment inside its cell. Initialize binds the nodes to the room's items of each type and
 * counts the possible assignments. Each Apply call decodes the current Selection into one
 * assignment, rotates and lays out the grid, moves the movable items into their cells and returns
 * a ReturnInfo with offsets from the piece's top-left. The nodes must come from CreatePattern or
 * LoadPatterns before Initialize, and Initialize must run before Apply; the Trigonometry calls
 * rely on SetAngle being called just before Cos and Sin are read.
 */
using System;
using System.Drawing;
using System.IO;
using System.Collections;
using RoomAndRoomItems;
using AnalyticGeo;
namespace Patterns
{
	public class Pattern
	{
		#region Variable Declarations

		//State variables
		public int Selection;
		/// <summary>
		/// Set by Initialize. It is false when some type with compulsory nodes has fewer room items
		/// than nodes; Apply then does nothing.
		/// </summary>
		private bool isApplicable;
		
		//Important stuff
		private Hashtable type2index;
		/// <summary>
		/// Grid of nodes. ToString and the width array in Apply take the column count from row 0,
		/// so all rows are expected to have the same length.
		/// </summary>
		private PatternNode[][] nodes;
		/// <summary>
		/// For each local type index, the room's items of that type, as handed over in sepItems.
		/// </summary>
		private ArrayList[] matchingItems;
		/// <summary>
		/// Sort key for PrioritySort, which puts higher values first. CreatePattern sets it to the
		/// number of item rows times 100.
		/// </summary>
		private int priority;
		/// <summary>
		/// Product of the per-type permutation counts, which is the number of distinct assignments
		/// Apply can step through.
		/// </summary>
		private int maxSelection;
		/// <summary>
		/// Smallest value of items divided by compulsory nodes over all types, or the total item
		/// count when no node is compulsory.
		/// </summary>
		private int maxConsecutive;

		//Used by Matching() to hold and evaluate occurances of MIs
		private int[] compulsoryCount;
		private int[] optionalCount;
		/// <summary>
		/// For each type, the number of ways its items can fill its compulsory and optional nodes.
		/// This is one digit's base in the mixed-radix decoding of Selection.
		/// </summary>
		private int[] permutations;

		//Identifies edges of the room grid
		private int[] boundaryAngles;

		#endregion

		public Pattern()
		{
			isApplicable = false;
			boundaryAngles = new int[] {-1,-1,-1,-1};
			priority = Selection = maxSelection = maxConsecutive = 0;
		}


		#region Properties

		/// <summary>
		/// Also true right after an Initialize that found the pattern not applicable, because both
		/// Selection and maxSelection are 0 then.
		/// </summary>
		public bool NeedsReset
		{
			get
			{
				return (Selection >= maxSelection);
			}
		}
		public int MaxSelection
		{
			get
			{
				return maxSelection;
			}
		}
		public int MaxConsecutive
		{
			get
			{
				return maxConsecutive;
			}
		}

		#endregion

		/// <summary>
		/// sepItems holds the room's items split into lists, and types maps a Type to its list's
		/// position in sepItems. Space nodes get no index, so they never receive items.
		/// </summary>
		public void Initialize(ArrayList[] sepItems, Hashtable types)
		{
			//Give every item type named by the nodes a local index
			Selection = 0;
			type2index = new Hashtable();
			for(int i = 0; i < nodes.Length; i++)
			{
				for(int j = 0; j < nodes[i].Length; j++)
				{
					Type t = nodes[i][j].Type;
					if(t != null && t != typeof(Space) && !type2index.ContainsKey(t))
					{
						type2index.Add(t, type2index.Count);
					}
				}
			}

			//Count the compulsory and optional nodes of each type and find the room's items of it
			int typeCount = type2index.Count;
			matchingItems = new ArrayList[typeCount];
			compulsoryCount = new int[typeCount];
			optionalCount = new int[typeCount];
			permutations = new int[typeCount];
			foreach(Type t in type2index.Keys)
			{
				int index = (int)type2index[t];
				// A type the room has no items of gets an empty list, which leaves its permutation
				// count at P(0,RC)=1.
				matchingItems[index] = types.ContainsKey(t) ? sepItems[(int)types[t]] : new ArrayList();
				for(int i = 0; i < nodes.Length; i++)
				{
					for(int j = 0; j < nodes[i].Length; j++)
					{
						if(nodes[i][j].Type == t)
						{
							if(nodes[i][j].Compulsory)
							{
								compulsoryCount[index]++;
							}
							else
							{
								optionalCount[index]++;
							}
						}
					}
				}
			}

			//The selections of each type multiply; the compulsory nodes limit the consecutive uses
			maxSelection = 1;
			maxConsecutive = -1;
			int itemCount = 0;
			foreach(Type t in type2index.Keys)
			{
				int index = (int)type2index[t];
				int N = matchingItems[index].Count;
				int RC = compulsoryCount[index];
				// Keeps the minimum of N/RC. For example, 5 chairs and 2 compulsory chair nodes
				// give 2, and integer division rounds down.
				if(RC > 0 && (maxConsecutive == -1 || N / RC < maxConsecutive))
				{
					maxConsecutive = N / RC;
				}
				itemCount += N;
				// Compulsory nodes take an ordered choice of RC from N items. The remaining N-RC
				// items are then ordered into the OR optional nodes. With N=3, RC=1, OR=2 this
				// gives P(3,1)*P(2,2)=3*2=6.
				permutations[index] = P(N,RC) * P(optionalCount[index],N - RC);
				maxSelection *= permutations[index];
			}
			// No type had compulsory nodes, so the limit falls back to the total number of items
			// across all types.
			if(maxConsecutive == -1)
			{
				maxConsecutive = itemCount;
			}
			//Without items for its compulsory nodes the pattern can't be applied
			isApplicable = (maxConsecutive > 0);
			// Zeroing maxSelection makes NeedsReset true and keeps Apply from trying any
			// assignment.
			if(!isApplicable)
			{
				maxSelection = 0;
			}
		}

		/// <summary>
		/// Returns Applied=false once selections run out. An Applied=true result can still be
		/// empty: this happens when no node has a movable item, when fixed items disagree on the
		/// angle, or when a fixed item does not fit its cell.
		/// </summary>
		public ReturnInfo Apply()
		{
			ReturnInfo retInfo = new ReturnInfo();
			if(isApplicable && Selection < maxSelection)
			{
				retInfo.Applied = true;
				ArrayList placedItems = new ArrayList();
				ArrayList insertedSpaces = new ArrayList();
				// Decodes the current Selection before it is incremented, so the first call after
				// Initialize uses assignment 0.
				ComputeSelectedItems();
				Selection++;
				//first scan all the nodes and check if all the nodes are empty or fixed
				//if yes, then there is nothing to place
				bool isEmpty = true;
				// The pattern has nothing to place when every node is either unfilled or holds a
				// fixed item.
				for(int i = 0; isEmpty && i < nodes.Length; i++)
				{
					for(int j = 0; isEmpty && j < nodes[i].Length; j++)
					{
						PatternNode current = nodes[i][j];
						if(!current.isEmpty && !current.Item.Fixed)
						{
							isEmpty = false;
						}
					}
				}
				if(isEmpty)
				{
					return retInfo;
				}

				//Determine the angle at which this pattern will be placed
				int ang = -1, r = -1, c = -1;
				bool isAngleAvail = true;
				for(int i = 0; i < nodes.Length && isAngleAvail != false; i++)
				{
					for(int j = 0; j < nodes[i].Length && isAngleAvail != false; j++)
					{
						PatternNode current = nodes[i][j];
						if(!current.isEmpty && current.Item.Fixed)
						{
							if(ang == -1)
							{
								ang = current.ExtractPatternAngle();
								r = i;
								c = j;
							}
							else
							{
								isAngleAvail &= current.AnglesMatch(ang);
							}
						}
					}
				}
				if(!isAngleAvail)
				{
					return retInfo;
				}

				bool useFirst = false;
				retInfo.isFixed = true;
				retInfo.angle = ang;
				// Without fixed items the piece is free. It is laid out at angle 0 and anchored on
				// the first movable item, and angle -1 together with isFixed=false tells the
				// caller so.
				if(ang == -1)
				{
					retInfo.isFixed = false;
					r = c = 0;
					useFirst = true;
					ang = 0;
					retInfo.angle = -1;
				}

				//Rotate all the items to point in compliance with the current pattern
				for(int i = 0; i < nodes.Length; i++)
				{
					for(int j = 0; j < nodes[i].Length; j++)
					{
						PatternNode current = nodes[i][j];
						// Every node, including empty and Space nodes, gets the angle, because
						// SetTopLeft, RequiresSpace and AlignItemToGrid all read it.
						current.PatternAngle = ang;
						if(!current.isEmpty && !current.Item.Fixed)
						{
							if(useFirst)
							{
								useFirst = false;
								r = i; c = j;
							}
							// Row-major order here fixes the order of placedItems, and pIOffsets
							// follows that same order.
							placedItems.Add(current.Item);
							current.RotateItem();
						}
					}
				}

				//Initialize Two arrays that will hold the height and width of each row and column in the peice
				int[] height = new int[nodes.Length];
				int[] width = new int[(nodes.Length == 0) ? 0 : nodes[0].Length];
				for(int i = 0; i < height.Length; i++)
				{
					height[i] = 0;
				}
				for(int i = 0; i < width.Length; i++)
				{
					width[i] = 0;
				}

				//Populate the height and width arrays and find the dimensions of the peice
				for(int i = 0; i < nodes.Length; i++)
				{
					for(int j = 0; j < nodes[i].Length; j++)
					{
						PatternNode current = nodes[i][j];
						if(current.PatternHeight > height[i])
						{
							height[i] = current.PatternHeight;
						}
						if(current.PatternWidth > width[j])
						{
							width[j] = current.PatternWidth;
						}
					}
				}
				retInfo.height = retInfo.width = 0;
				for(int i = 0; i < height.Length; i++)
				{
					retInfo.height += height[i];
				}
				for(int i = 0; i < width.Length; i++)
				{
					retInfo.width += width[i];
				}

				//Find the topleft of the peice. This will then be passed to the pattern.
				//Each node will use this to determine it's own topleft and then place
				//itself accordingly : well, it's not really placing the items itself ofcourse
				nodes[r][c].ComputeTopLeft(height[r],width[c]);
				PointF p = nodes[r][c].TopLeft;
				int l1, l2;
				l1 = 0;
				l2 = 0;
				for(int i = c-1; i >= 0; i--)
				{
					l1 += width[i];
				}
				for(int i = r-1; i >= 0; i--)
				{
					l2 += height[i];
				}
				Trigonometry.SetAngle(ang);
				p.X -= (int)(l1 * Trigonometry.Cos);
				p.Y -= (int)(l1 * Trigonometry.Sin);
				Trigonometry.SetAngle(ang + 90);
				p.X -= (int)(l2 * Trigonometry.Cos);
				p.Y -= (int)(l2 * Trigonometry.Sin);
				retInfo.topleft = p;

				// Lays out the cell top-lefts, advancing by each column width along the angle.
				// After a row ends, it restarts from that row's first cell and steps down by the
				// row height along angle+90.
				for(int i = 0; i < nodes.Length; i++)
				{
					for(int j = 0; j < nodes[i].Length; j++)
					{
						nodes[i][j].SetTopLeft(p,height[i],width[j]);
						Trigonometry.SetAngle(ang);
						p.X += (int)(width[j] * Trigonometry.Cos);
						p.Y += (int)(width[j] * Trigonometry.Sin);
					}
					p = nodes[i][0].TopLeft;
					Trigonometry.SetAngle(ang + 90);
					p.X += (int)(height[i] * Trigonometry.Cos);
					p.Y += (int)(height[i] * Trigonometry.Sin);
				}

				//Now move all selected items to align with the pattern
				bool alignable = true;
				// Stops at the first cell whose fixed item does not fit. Both result lists are
				// then emptied, so the caller receives no items or spaces.
				for(int i = 0; alignable && i < nodes.Length; i++)
				{
					for(int j = 0; alignable && j < nodes[i].Length; j++)
					{
						alignable = nodes[i][j].AlignItemToGrid(height[i],width[j]);
						//If item can be fit into the pattern, then add the space required
						if(alignable)
						{
							// Cells that have a type but no chosen item are filled with a Space of
							// the cell's size. These are unfilled optional nodes and Space nodes.
							Space iSpace = nodes[i][j].RequiresSpace(height[i],width[j]);
							if(iSpace != null)
							{
								insertedSpaces.Add(iSpace);
							}
						}
						//else empty the contents of both lists
						else
						{
							placedItems.Clear();
							insertedSpaces.Clear();
						}
					}
				}

				//Convert the lists to arrays
				retInfo.placedItems = (RoomItem[])placedItems.ToArray(typeof(RoomItem));
				retInfo.insertedSpaces = (Space[])insertedSpaces.ToArray(typeof(Space));

				// Also derives initialBoundary from the four entries.
				retInfo.SetBoundaryAngles(boundaryAngles);

				// Stored as pairs [x0,y0,x1,y1,...]: each item's Position minus the piece
				// top-left. RotateItems reads them back as distances along the angle and angle+90
				// axes.
				retInfo.pIOffsets = new int[retInfo.placedItems.Length * 2];
				for(int i = 0 ; i < retInfo.placedItems.Length; i++)
				{
					Point pp = retInfo.placedItems[i].Position;
					int xDiff = (int)(pp.X - retInfo.topleft.X);
					int yDiff = (int)(pp.Y - retInfo.topleft.Y);
					retInfo.pIOffsets[i*2] = xDiff;
					retInfo.pIOffsets[i*2+1] = yDiff;
				}

				retInfo.iSOffsets = new int[retInfo.insertedSpaces.Length * 2];
				for(int i = 0; i < retInfo.insertedSpaces.Length; i++)
				{
					Point pp = retInfo.insertedSpaces[i].Position;
					int xDiff = (int)(pp.X - retInfo.topleft.X);
					int yDiff = (int)(pp.Y - retInfo.topleft.Y);
					retInfo.iSOffsets[i*2] = xDiff;
					retInfo.iSOffsets[i*2+1] = yDiff;
				}
			}
			return retInfo;
		}
		/// <summary>
		/// Falling factorial n*(n-1)*...*(n-r+1). It stops early when n reaches 0, and returns 1
		/// for r&lt;=0. P(5,2)=20, and P(2,3)=2.
		/// </summary>
		private int P(int n, int r)
		{
			int product = 1;
			while(r-- > 0 && n > 0)
			{
				product *= n--;
			}
			return product;
		}
		/// <summary>
		/// Treats Selection as a mixed-radix number whose digit bases are the per-type permutation
		/// counts. It peels off one digit per type in key order, and that digit picks the item for
		/// each of the type's nodes.
		/// </summary>
		private void ComputeSelectedItems()
		{
			//Selection is an integer that needs to be used to select elements from a
			//Cartesian product of MI occurrance combinations

			int modSelection = this.Selection;
			int modMaxSelection = this.maxSelection;

			//Compute the number of times each single MI can occur in tha pattern
			foreach(Type t in type2index.Keys)
			{
				int index = (int)type2index[t];
				int N = matchingItems[index].Count;
				int RC = compulsoryCount[index];
				int OR = optionalCount[index];
				// Candidate list: item indices 0..N-1, followed by one -1 placeholder for each
				// slot that will stay empty. If there are more items than slots, no placeholders
				// are added.
				ArrayList available = new ArrayList();
				for(int i = 0; i < N; i++)
				{
					available.Add(i);
				}
				for(int i = 0; i < (RC + OR - N); i++)
				{
					available.Add(-1);
				}

				ArrayList masterlist = new ArrayList();

				// After this division, modMaxSelection is the combined base of the types not yet
				// decoded, so the quotient is this type's digit.
				modMaxSelection /= permutations[index];
				int selection = modSelection / modMaxSelection;
				
				// Picks items one at a time, compulsory slots first. The number of completions
				// left, Pnr*qnr, is the block size, and the quotient indexes the candidate list.
				// Example with N=2, RC=1, OR=1 and digit 1: Pnr=qnr=1, so item 1 is picked and the
				// digit becomes 0.
				while(N > 1)
				{
					if(RC > 0)
					{
						N--;
						RC--;
						int Pnr = P(N,RC);
						int qnr = P(OR,N-RC);
						int item = (int)available[selection / (Pnr * qnr)];
						available.RemoveAt(selection / (Pnr * qnr));
						masterlist.Add(item);
						selection %= (Pnr * qnr);
					}
					else
					{
						N--;
						OR--;
						int Pnr = P(N,RC);
						int qnr = P(OR,N-RC);
						int item = (int)available[selection / (Pnr * qnr)];
						available.RemoveAt(selection / (Pnr * qnr));
						masterlist.Add(item);
						// Picking a placeholder uses an optional slot but no item, so the item
						// count is restored.
						if(item < 0)
						{
							N++;
						}
						selection %= (Pnr * qnr);
					}
				}
				// The slots left after the loop stay empty except the one at position selection,
				// which takes the last candidate. In the example above, the list becomes [1,0].
				int remaining = optionalCount[index] + compulsoryCount[index] - masterlist.Count;
				for(int i = 0; i < remaining; i++)
				{
					masterlist.Add((i != selection) ? -1 : available[0]);
				}


				N = 0;
				Type curType = t;
				//Update compulsory ones
				for(int i = 0; i < nodes.Length; i++)
				{
					for(int j = 0; j < nodes[i].Length; j++)
					{
						PatternNode current = nodes[i][j];
						if(current.Type == curType && current.Compulsory)
						{
							int index2 = (int)masterlist[N++];
							current.SetItem((RoomItem)matchingItems[index][index2]);
						}
					}
				}
				//Update Optional ones
				for(int i = 0; i < nodes.Length; i++)
				{
					for(int j = 0; j < nodes[i].Length; j++)
					{
						PatternNode current = nodes[i][j];
						if(current.Type == curType && !current.Compulsory)
						{
							int index2 = (int)masterlist[N++];
							if(index2 != -1)
							{
								RoomItem r = (RoomItem)matchingItems[index][index2];
								// A fixed item drawn for an optional node is left out. The node
								// stays unfilled, and Apply later covers it with a Space.
								current.SetItem(r.Fixed ? null : r);
							}
							else
							{
								current.SetItem(null);
							}
						}
					}
				}
				// Carries the remainder on to the remaining types.
				modSelection %= modMaxSelection;
			}
		}
		#region ToString() / CreatePattern()
		/// <summary>
		/// Text form read back by LoadPatterns. The first line is height, width and priority, the
		/// second line holds the four boundary angles, and then comes one line per node in
		/// row-major order, with a trailing CRLF.
		/// </summary>
		public override string ToString()
		{
			int height = nodes.Length;
			int width  = (height == 0) ? 0 : nodes[0].Length;

			string s = height +" "+width+" "+priority+"\r\n";
			for(int i = 0; i < 4; i++)
			{
				s += boundaryAngles[i]+((i != 3) ? " " : "");
			}
			for(int i = 0; i < height; i++)
			{
				for(int j = 0; j < width; j++)
				{
					s+="\r\n" + nodes[i][j].ToString();
				}
			}
			s += "\r\n";
			return s;
		}
		/// <summary>
		/// Builds a pattern from a captured grid in which null marks an empty cell. The array
		/// arguments are indexed like items, and boundaryAngles needs at least four entries.
		/// </summary>
		public static Pattern CreatePattern(RoomItem[][] items, int[] gridWidths, 
			int[] gridHeights, int[][] itemWidths, int[][] itemHeights,
			Point[][] gridTopLefts, Point[][] itemTopLefts, int[] boundaryAngles)
		{
			//Use the params to initialize fields of the Pattern
			int height = gridTopLefts.Length;
			int width  = gridTopLefts[0].Length;

			Pattern p = new Pattern();
			p.priority = items.Length * 100;

			p.nodes = new PatternNode[height][];
			for(int i = 0; i < height; i++)
			{
				p.nodes[i] = new PatternNode[width];
				for(int j = 0; j < width; j++)
				{
					//If the current one is a space, the row/column grid widths/heights are to be zeroed
					bool simpleSpace = true;
					bool onlyColumn = true;
					if(items[i][j] != null && items[i][j].GetType() == typeof(Space))
					{
						for(int k = 0; simpleSpace && k < height; k++)
						{
							if(k != i)
							{
								simpleSpace &= (items[k][j] == null);
							}
						}
						for(int k = 0; onlyColumn && k < width; k++)
						{
							if(k != j)
							{
								onlyColumn &= (items[i][k] == null);
							}
						}
					}
					p.nodes[i][j] = new PatternNode(items[i][j], (simpleSpace) ? gridWidths[j] : 0, 
						(onlyColumn) ? gridHeights[i] : 0, itemWidths[i][j], itemHeights[i][j], 
						gridTopLefts[i][j], itemTopLefts[i][j]);
				}
			}
			// Copied into the new pattern's own array, so later changes to the argument do not
			// reach it.
			boundaryAngles.CopyTo(p.boundaryAngles,0);
			
			return p;
		}
		/// <summary>
		/// Writes the pattern count, then each pattern's ToString text. Any exception, including
		/// one from a pattern without nodes, yields false.
		/// </summary>
		public static bool SavePatterns(string filepath, Pattern[] patterns)
		{
			try
			{
				FileStream fs = File.Create(filepath);
				try
				{
					StreamWriter sw = new StreamWriter(fs);
					try
					{
						sw.WriteLine("{0}",patterns.Length);
						for(int i = 0; i <  patterns.Length; i ++)
						{
							sw.Write(patterns[i].ToString());
						}
					}
					finally
					{
						sw.Close();
					}
				}
				finally
				{
					fs.Close();
				}
			}
			catch
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Returns null when the file is missing, empty or malformed. A missing line also ends in
		/// null, through the catch.
		/// </summary>
		public static Pattern[] LoadPatterns(string filepath)
		{
			string nextLine;
			string[] lineComps;

			bool error = false;
			ArrayList alPatterns = new ArrayList();
			try
			{
				FileStream fs = File.Open(filepath,FileMode.Open,FileAccess.Read);
				try
				{
					StreamReader sr = new StreamReader(fs);
					try
					{
						nextLine = sr.ReadLine();	//## of patterns in the file
						if(nextLine == null)
						{
							throw new Exception();
						}
						int numpats = Convert.ToInt32(nextLine);
						for(int i = 0; i < numpats; i++)
						{
							nextLine = sr.ReadLine();
							lineComps = nextLine.Split(' ');
							//Each pattern starts with 3 numbers height, width and priority
							if(lineComps.Length == 3)
							{
								int height = Convert.ToInt32(lineComps[0]);
								int width = Convert.ToInt32(lineComps[1]);
								int priority = Convert.ToInt32(lineComps[2]);

								//The next line has 4 numbers denpicting boundaryAngles
								nextLine = sr.ReadLine();
								if(nextLine == null)
								{
									throw new Exception();
								}
								lineComps = nextLine.Split(' ');
								if(lineComps.Length == 4)
								{
									Pattern pat = new Pattern();
									pat.priority = priority;

									int openSpaces = 0;
									for(int j = 0; j < 4; j++)
									{
										pat.boundaryAngles[j] = Convert.ToInt32(lineComps[j]);
										if(pat.boundaryAngles[j] == -1)
										{
											openSpaces++;
										}
									}
									// Two open sides facing each other, 0 with 2 or 1 with 3, are
									// rejected and fail the whole load.
									if(openSpaces == 2)
									{
										if(pat.boundaryAngles[0] == -1 && pat.boundaryAngles[2] == -1
											|| pat.boundaryAngles[1] == -1 && pat.boundaryAngles[3] == -1)
										{
											throw new Exception();
										}
									}
									pat.nodes = new PatternNode[height][];
									for(int j = 0; j < height; j++)
									{
										pat.nodes[j] = new PatternNode[width];
										//Next is height*width blocks, one for each pattern node
										for(int k = 0; k < width; k++)
										{
											nextLine = sr.ReadLine();
											if(nextLine == null)
											{
												throw new Exception();
											}
											pat.nodes[j][k] = new PatternNode();
											if(!(pat.nodes[j][k].FromString(nextLine)))
											{
												throw new Exception();
											}
										}
									}
									alPatterns.Add(pat);
								}
								else
								{
									throw new Exception();
								}
							}
							else
							{
								throw new Exception();
							}
						}
					}
					finally
					{
						sr.Close();
					}
				}
				finally
				{
					fs.Close();
				}
			}
			catch
			{
				error = true;
				alPatterns.Clear();
			}
			//sort patterns on priority...
			if(!error)
			{
				// Highest priority first.
				alPatterns.Sort(new PrioritySort());
				return (Pattern[])alPatterns.ToArray(typeof(Pattern)); 
			}
			return null;
		}

		/// <summary>
		/// Result of one Apply, or a single item wrapped as its own piece. It lets the caller move
		/// the whole piece later through RotateItems.
		/// </summary>
		public class ReturnInfo
		{
			/*	Return Info contains:
				topleft, height, width
					- peice being returned is a rectangle
				placedItems
					- an array of roomitems that refer to their selves
					- these need to be considered seriously when app is
					drawn, these items are just oriented NOT moved
				insertedSpaces - array of spaces that need to be inserted to make empty space

			*/
			#region Variable Declarations
			
			public PointF topleft;
			public bool isFixed, Applied;
			public RoomItem[] placedItems;
			public Space[] insertedSpaces;
			public int width, height;
			public int angle;
			/// <summary>
			/// Index of the boundary that SetBoundaryAngles derives; -1 until set.
			/// </summary>
			public int initialBoundary;
			public int[] pIOffsets, iSOffsets;

			public int[] boundaryAngles;

			#endregion

			public ReturnInfo()
			{
				topleft = Point.Empty;
				width = height = angle = 0;
				isFixed = Applied = false;
				placedItems = new RoomItem[0];
				insertedSpaces = new Space[0];
				pIOffsets = iSOffsets = new int[0];
				boundaryAngles = new int[] {-1,-1,-1,-1};
				initialBoundary = -1;
			}
			/// <summary>
			/// Wraps one item as a piece at its own position, with zero offsets and a single closed
			/// boundary of 270 in slot 0.
			/// </summary>
			public ReturnInfo(RoomItem item)
			{
				topleft = item.Position;
				width = item.Width;
				height = item.Depth;
				angle = 0;
				isFixed = Applied = true;
				placedItems = new RoomItem[] {item};
				insertedSpaces = new Space[0];
				pIOffsets = new int[2];
				iSOffsets = new int[0];
				boundaryAngles = new int[] {270,-1,-1,-1};
				initialBoundary = 0;
			}
			/// <summary>
			/// Indexes placed items first and inserted spaces after them; any index beyond both
			/// returns null.
			/// </summary>
			public RoomItem GetItem(int index)
			{
				if(index < placedItems.Length)
				{
					return placedItems[index];
				}
				if(index < placedItems.Length + insertedSpaces.Length)
				{
					return insertedSpaces[index-placedItems.Length];
				}
				return null;
			}
			/// <summary>
			/// With entry 0 open, takes the first closed entry going forward, for example
			/// [-1,-1,180,270] gives 2; all open gives 0. Otherwise it walks backward from 0 to the
			/// first open entry and takes the one after it, for example [90,-1,-1,0] gives 3; all
			/// closed gives 1.
			/// </summary>
			public void SetBoundaryAngles(int[] bA)
			{
				bA.CopyTo(boundaryAngles,0);

				int i;
				if(boundaryAngles[0] == -1)
				{
					for(i = 0; i < 4 && (boundaryAngles[i] == -1); i++);
					initialBoundary = i % 4;
				}
				else
				{
					int count = 0;
					for(i = 0; count < 4 && boundaryAngles[i] != -1;i = (i+3)%4, count++);
					initialBoundary = (i+1)%4;
				}
			}
			/// <summary>
			/// Inserted spaces are only tested against items that are not Spaces themselves.
			/// </summary>
			public bool Contains(RoomItem item)
			{
				for(int i = 0; i < placedItems.Length; i++)
				{
					if (placedItems[i].Contains(item))
					{
						return true;
					}
				}
				for(int i = 0; i < insertedSpaces.Length; i++)
				{
					if(item.GetType() != typeof(Space)  && insertedSpaces[i].Contains(item))
					{
						return true;
					}
				}
				return false;
			}
			/// <summary>
			/// Moves the whole piece to p. Each item keeps its turn relative to prevRotation,
			/// re-expressed about this.angle. It is placed at p plus offset x along the angle and
			/// offset y along angle+90. Returns the angle used.
			/// </summary>
			public int RotateItems(PointF p, int prevRotation)
			{
				topleft = p;
				for(int i = 0; i < placedItems.Length; i++)
				{
					int xDiff = 0, yDiff = 0;
					//Orient by the current angle
					int diffAng = placedItems[i].Angle - prevRotation;
					placedItems[i].Angle = Trigonometry.Standardize(this.angle + diffAng);

					Trigonometry.SetAngle(this.angle);
					xDiff += (int)(this.pIOffsets[i*2] * Trigonometry.Cos);
					yDiff += (int)(this.pIOffsets[i*2] * Trigonometry.Sin);
					Trigonometry.SetAngle(this.angle + 90);
					xDiff += (int)(this.pIOffsets[i*2+1] * Trigonometry.Cos);
					yDiff += (int)(this.pIOffsets[i*2+1] * Trigonometry.Sin);
					Point pTmp = new Point((int)topleft.X+xDiff,(int)topleft.Y+yDiff);
					placedItems[i].Move(pTmp);
				}
				for(int i = 0; i < insertedSpaces.Length; i++)
				{
					int xDiff = 0, yDiff = 0;
					//Orient by the current angle
					int diffAng = insertedSpaces[i].Angle - prevRotation;
					insertedSpaces[i].Angle = Trigonometry.Standardize(this.angle + diffAng);

					Trigonometry.SetAngle(this.angle);
					xDiff += (int)(this.iSOffsets[i*2] * Trigonometry.Cos);
					yDiff += (int)(this.iSOffsets[i*2] * Trigonometry.Sin);
					Trigonometry.SetAngle(this.angle + 90);
					xDiff += (int)(this.iSOffsets[i*2+1] * Trigonometry.Cos);
					yDiff += (int)(this.iSOffsets[i*2+1] * Trigonometry.Sin);
					Point pTmp = new Point((int)topleft.X+xDiff,(int)topleft.Y+yDiff);
					insertedSpaces[i].Move(pTmp);
				}
				return this.angle;
			}
			#region Properties

			public int Length
			{
				get
				{
					return placedItems.Length + insertedSpaces.Length;
				}
			}
			public bool isEmpty
			{
				get
				{
					return (Length == 0);
				}
			}
			/// <summary>
			/// A fresh empty result on each access, never a shared instance.
			/// </summary>
			public static ReturnInfo Blank
			{
				get
				{
					return new ReturnInfo();
				}
			}
			#endregion
		}
		#endregion

		/// <summary>
		/// The patterns might be saved in groups with similar priorities
		/// so sorting the patterns on priority will be essential
		/// </summary>
		class PrioritySort:IComparer
		{
			/// <summary>
			/// Orders patterns by descending priority. Arguments must be exactly of type Pattern,
			/// or an ArgumentException is thrown.
			/// </summary>
			public int Compare(Object x, Object y)
			{
				if((x.GetType() != typeof(Pattern)) || (y.GetType() != typeof(Pattern)))
				{
					throw new ArgumentException();
				}
				int i1 = ((Pattern)x).priority, i2 = ((Pattern)y).priority;
				if(i1 > i2)
				{
					return -1;
				}
				else if(i2 > i1)
				{
					return 1;
				}
				return 0;
			}
		}
		/// <summary>
		/// One grid cell. It names an item type, the item picked for the current selection, the
		/// cell margins and the item's alignment and angle relative to the pattern.
		/// </summary>
		private class PatternNode
		{
			#region Variable Declarations

			/// <summary>
			/// Alignment codes laid out as a 3x3 grid. The code divided by 3 gives the row (top,
			/// centre, bottom), and the code modulo 3 gives the column (left, centre, right).
			/// </summary>
			private const int T = 1, B = 7, L = 3, R = 5, C = 4;
			private const int TL = 0, TR = 2, BL = 6, BR = 8;

			//Representations
			private RoomItem item;
			/// <summary>
			/// True only for nodes built from a real item; empty and Space nodes are optional.
			/// </summary>
			private bool compulsory;
			private Type itemType;
			/// <summary>
			/// topleft is the cell's top-left corner, and actual is where the item's reference
			/// corner belongs inside the cell.
			/// </summary>
			PointF topleft, actual;

			//Grid orientation and size
			private int patAng;	//angle as orientated by pattern
			private int relAng; //angle with perspective to grid
			//Grid spaces
			private int right, left, top, bottom;

			//This nodes own box!!!!!
			private int emptyWidth, emptyHeight;
			/// <summary>
			/// One of the nine codes above; FindAlignment sets it from the margins.
			/// </summary>
			private int alignment;
			#endregion

			/// <summary>
			/// Empty Pattern Node
			/// </summary>
			public PatternNode()
			{
				this.item = null;
				this.itemType = null;
				this.compulsory = false;
				this.topleft = this.actual = Point.Empty;
				this.relAng = this.right = this.left = this.top = this.bottom = 0;
				this.emptyWidth = this.emptyHeight = 0;
				this.alignment = C;
			}
			/// <summary>
			/// Margins are measured from the cell corner: left = item X minus grid X, right = gW
			/// minus iW minus left. With gW=100, iW=60 and left 25, right is 15, and since they
			/// differ by 10 or more the item counts as right-aligned.
			/// </summary>
			public PatternNode(RoomItem i, int gW, int gH, int iW, int iH, 
				Point gTL, Point iTL)
			{
				this.item = null;
				this.topleft = this.actual = Point.Empty;

				//If Empty node
				if(i == null)
				{
					this.itemType = null;
					this.compulsory = false;
					this.relAng = this.right = this.left = this.top = this.bottom = 0;
					this.emptyWidth = this.emptyHeight = 0;
					this.alignment = C;
					return;
				}
				//If node is a space
				if(i.GetType() == typeof(Space))
				{
					this.itemType = i.GetType();
					this.compulsory = false;
					this.relAng = this.right = this.left = this.top = this.bottom = 0;
					this.emptyWidth = gW;
					this.emptyHeight = gH;
					this.alignment = C;
					return;
				}
				//for all other nodes
				this.itemType = i.GetType();
				this.compulsory = true;
				this.relAng = i.Angle;
				this.left = iTL.X - gTL.X;
				this.right = gW - iW - this.left;
				this.top = iTL.Y - gTL.Y;
				this.bottom = gH - iH - this.top;
				int vertical, horizontal;
				// Margins within 10 of each other count as centred. The smaller one is subtracted
				// from both, so left 20 and right 14 become 6 and 0.
				if(Math.Abs(this.right - this.left) < 10)
				{
					if(this.right > this.left)
					{
						this.right -= this.left;
						this.left = 0;
					}
					else
					{
						this.left -= this.right;
						this.right = 0;
					}
					horizontal = C;
				}
				else
				{
					horizontal = this.left < this.right ? L : R ;
				}
				if(Math.Abs(this.top - this.bottom) < 10)
				{
					if(this.top > this.bottom)
					{
						this.top -= this.bottom;
						this.bottom = 0;
					}
					else
					{
						this.bottom -= this.top;
						this.top = 0;
					}
					vertical = C;
				}
				else
				{
					vertical = this.top < this.bottom ? T : B;
				}
				this.FindAlignment(vertical,horizontal);

				//Give some liberty in the matching process
				if(this.left < 100 && this.left >= 10)
					{}
				else
					this.left = 0;

				if(this.right < 100 && this.right >= 10)
					{}
				else
					this.right = 0;
				
				if(this.top < 100 && this.top >= 10)
					{}
				else
					this.top = 0;
				
				if(this.bottom < 100 && this.bottom >= 10)
					{}
				else
					this.bottom = 0;
			}
			/// <summary>
			/// The output is "None", "Space,width,height", or ten comma-separated fields with the
			/// full type name first. FromString reads these same forms.
			/// </summary>
			public override string ToString()
			{
				if(this.itemType == null)
				{
					return "RoomAndRoomItems.None";
				}
				if(this.itemType == typeof(Space))
				{
					return "RoomAndRoomItems.Space," + emptyWidth + "," + emptyHeight;
				}
				return this.itemType+","+this.alignment+","+this.compulsory+","+
					this.relAng+","+	this.right+","+this.left+","+
					this.top+","+this.bottom+","+
					this.emptyWidth+","+this.emptyHeight;
			}
			public bool FromString(string patternData)
			{
				this.item = null;
				this.topleft = this.actual = Point.Empty;
				string[] ln = patternData.Split(',');
				if(ln.Length == 1 && ln[0] == "RoomAndRoomItems.None")
				{
					this.itemType = null;
					this.compulsory = false;
					this.relAng = this.right = this.left = this.top = this.bottom = 0;
					this.emptyWidth = this.emptyHeight = 0;
					this.alignment = C;
					return true;
				}
				// These conversions are not guarded here. Bad numbers throw, and LoadPatterns
				// catches that as a failed load.
				if(ln.Length == 3 && ln[0] == "RoomAndRoomItems.Space")
				{
					this.itemType = typeof(Space);
					this.emptyWidth = Convert.ToInt32(ln[1]);
					this.emptyHeight = Convert.ToInt32(ln[2]);
					this.compulsory = false;
					this.relAng = this.right = this.left = this.top = this.bottom = 0;
					this.alignment = C;
					return true;
				}
				if(ln.Length == 10)
				{
					// An unknown type name makes the line invalid.
					this.itemType = RoomItem.ClassNameToType(ln[0]);
					if(this.itemType == null)
					{
						return false;
					}
					try
					{
						this.alignment = Convert.ToInt32(ln[1]);
						this.compulsory = Convert.ToBoolean(ln[2]);
						this.relAng = Convert.ToInt32(ln[3]);
						this.right = Convert.ToInt32(ln[4]);
						this.left = Convert.ToInt32(ln[5]);
						this.top = Convert.ToInt32(ln[6]);
						this.bottom = Convert.ToInt32(ln[7]);
						this.emptyWidth = Convert.ToInt32(ln[8]);
						this.emptyHeight = Convert.ToInt32(ln[9]);
					}
					catch
					{
						return false;
					}
					return true;
				}
				return false;
			}

			public void SetItem(RoomItem newItem)
			{
				this.item = newItem;
			}
			/// <summary>
			/// The item's absolute angle is the pattern angle plus the node's relative angle.
			/// </summary>
			public void RotateItem()
			{
				if(this.item != null)
				{
					this.item.Angle = Trigonometry.Standardize(this.patAng + this.relAng);
				}
			}
			/// <summary>
			/// Returns a cell-sized Space turned to the pattern angle for a typed node that got no
			/// item. Nodes with an item, nodes with no type and compulsory non-Space nodes yield
			/// null.
			/// </summary>
			public Space RequiresSpace(int height, int width)
			{
				//only return a space if this node is a no item(meant for filling empty spaces)
				if(this.item == null && this.itemType != null)
				{
					//if node has an item mentioned, it would either be Fixed, in which case a space is to be placed
					//or if it's not to be an optional item, one needs to be placed in this space
					if(!this.compulsory || this.itemType == typeof(Space))
					{
						Space s = new Space(width,height);
						s.Angle = this.patAng;
						s.Move(new Point((int)topleft.X, (int)topleft.Y));
						return s;
					}
				}
				return null;
			}
			/// <summary>
			/// Inverse of SetTopLeft, used on the anchor node. It finds the item's reference corner
			/// from its current corners, then backs off by the alignment slack and the left and top
			/// margins to reach the cell's top-left.
			/// </summary>
			public void ComputeTopLeft(int height, int width)
			{
				//Topleft of an item is such that the top most/leftmost corner of the item is at origin(0,0)
				//while the item has 0 rotation
				//Now since an item might be rotated by 90,180 or 270 left, the origin varies
				int side = (359 - relAng) / 90;
				int nSide = (side + 1) % 4;
				Point[] p = item.Points;
				//Now the top of the item is the side : nSide
				Trigonometry.SetAngle(90 - relAng % 90);
				Line l = new Line(p[side],p[nSide]);
				double xDiff = l.Length * Trigonometry.Cos;
				Trigonometry.SetAngle(patAng);
				actual.X = (float)(p[nSide].X - xDiff * Trigonometry.Cos);
				actual.Y = (float)(p[nSide].Y - xDiff * Trigonometry.Sin);
				
				topleft.X = actual.X;
				topleft.Y = actual.Y;
				double yAlign = 0, xAlign = 0;
				switch(this.HorizontalAlignment())
				{
					case C:
						xAlign = 0.5;
						break;
					case R:
						xAlign = 1.0;
						break;
				}
				switch(this.VerticalAlignment())
				{
					case C:	yAlign = 0.5;
						break;
					case B: yAlign = 1.0;
						break;
				}
				// Slack is the cell size less the margins and the item's box. A centred item in a
				// 100-wide cell with no margins and width 60 backs off 20.
				width -= this.left + this.right;
				height-= this.top + this.bottom;
				int w = this.ItemWidth;
				Trigonometry.SetAngle(this.patAng);
				topleft.X -= (int)((width - w) * Trigonometry.Cos * xAlign);
				topleft.Y -= (int)((width - w) * Trigonometry.Sin * xAlign);
				int h = this.ItemHeight;
				Trigonometry.SetAngle(this.patAng + 90);
				topleft.X -= (int)((height - h) * Trigonometry.Cos * yAlign);
				topleft.Y -= (int)((height - h) * Trigonometry.Sin * yAlign);

				Trigonometry.SetAngle(this.patAng);
				topleft.X -= (float)(this.left*Trigonometry.Cos);
				topleft.Y -= (float)(this.left*Trigonometry.Sin);
				Trigonometry.SetAngle(this.patAng + 90);
				topleft.X -= (float)(this.top*Trigonometry.Cos);
				topleft.Y -= (float)(this.top*Trigonometry.Sin);
			}
			/// <summary>
			/// Records the cell corner and places actual at it plus the left and top margins plus
			/// the alignment slack. With width 100, left 10, right 0, item 60 and right alignment,
			/// actual lands 40 along the row axis.
			/// </summary>
			public void SetTopLeft(PointF p, int height, int width)
			{
				this.topleft = p;
				this.actual.X = topleft.X;
				this.actual.Y = topleft.Y;
				Trigonometry.SetAngle(this.patAng);
				this.actual.X += (float)(left * Trigonometry.Cos);
				this.actual.Y += (float)(left * Trigonometry.Sin);
				Trigonometry.SetAngle(this.patAng + 90);
				this.actual.X += (float)(top * Trigonometry.Cos);
				this.actual.Y += (float)(top * Trigonometry.Sin);

				double yAlign = 0, xAlign = 0;
				switch(this.HorizontalAlignment())
				{
					case C:
						xAlign = 0.5;
						break;
					case R:
						xAlign = 1.0;
						break;
				}
				switch(this.VerticalAlignment())
				{
					case C:	yAlign = 0.5;
						break;
					case B: yAlign = 1.0;
						break;
				}
				width -= this.left + this.right;
				height-= this.top + this.bottom;
				int w = this.ItemWidth;
				Trigonometry.SetAngle(this.patAng);
				actual.X += (int)((width - w) * Trigonometry.Cos * xAlign);
				actual.Y += (int)((width - w) * Trigonometry.Sin * xAlign);
				int h = this.ItemHeight;
				Trigonometry.SetAngle(this.patAng + 90);
				actual.X += (int)((height - h) * Trigonometry.Cos * yAlign);
				actual.Y += (int)((height - h) * Trigonometry.Sin * yAlign);
			}
			/// <summary>
			/// Fixed items stay put and only need to fit, with 2 units of tolerance measured by
			/// Line.Distance against the cell's four edges. Movable items are shifted so their
			/// reference corner lands on actual.
			/// </summary>
			public bool AlignItemToGrid(int height, int width)
			{
				if(this.item != null)
				{
					//Fixed items are not moved, only checked to fit within the grid cell
					if(this.item.Fixed)
					{
						Line l1 = new Line(this.topleft, width, this.patAng);
						Line l2 = new Line(this.topleft, height, this.patAng + 90);
						Line l3 = new Line(l1.P2, height, this.patAng + 90);
						Line l4 = new Line(l2.P2, width, this.patAng);
						Point[] corners = this.item.Points;
						for(int i = 0; i < corners.Length; i++)
						{
							if(l1.Distance(corners[i]) > (height + 2))
							{
								return false;
							}
							if(l2.Distance(corners[i]) > (width + 2))
							{
								return false;
							}
							if(l3.Distance(corners[i]) > (width + 2))
							{
								return false;
							}
							if(l4.Distance(corners[i]) > (height + 2))
							{
								return false;
							}
						}
						return true;
					}
					//actual will be the position that is to become topleft of item once moved
					//while items topleft will move elsewhere
					int side = (359 - relAng) / 90;
					int nSide = (side + 1) % 4;
					Point[] p = item.Points;
					//Now the top of the item is the side : nSide
					Trigonometry.SetAngle(90 - relAng % 90);
					Line l = new Line(p[side],p[nSide]);
					double xDiff = l.Length * Trigonometry.Cos;
					Trigonometry.SetAngle(patAng);
					PointF newTL = new PointF();
					newTL.X = (float)(actual.X + xDiff * Trigonometry.Cos);
					newTL.Y = (float)(actual.Y + xDiff * Trigonometry.Sin);
					// The delta between the target and the reference corner is added to the first
					// corner, and that point is passed to Move.
					int changeInX = (int)(newTL.X - p[nSide].X);
					int changeInY = (int)(newTL.Y - p[nSide].Y);
					this.item.Move(new Point(p[0].X + changeInX, p[0].Y + changeInY));
					return true;
				}
				return true;
			}
			/// <summary>
			/// Derives the pattern angle from this node's item. For example, item angle 100 with
			/// relAng 90 gives 10. With no item it returns 0.
			/// </summary>
			public int ExtractPatternAngle()
			{
				if(this.item != null)
				{
					this.patAng = Trigonometry.Standardize(this.item.Angle - this.relAng);
				}
				else
				{
					this.patAng = 0;
				}
				return this.patAng;
			}
			/// <summary>
			/// Empty and movable nodes impose no constraint; a fixed item must be within ±10
			/// degrees of patternAngle plus relAng.
			/// </summary>
			public bool AnglesMatch(int patternAngle)
			{
				if(this.item == null || !this.item.Fixed)
				{
					return true;
				}
				return Trigonometry.inRange(this.item.Angle, patternAngle + this.relAng - 10, patternAngle + this.relAng + 10);
			}
			#region Properties / Correlations for Top, Left, Right and Bottom
			private int HorizontalAlignment()
			{
				switch(this.alignment % 3)
				{
					case 0:
						return L;
					case 1:
						return C;
					case 2:
						return R;
				}
				return -1;
			}
			private int VerticalAlignment()
			{
				switch(this.alignment / 3)
				{
					case 0:
						return T;
					case 1:
						return C;
					case 2:
						return B;
				}
				return -1;
			}
			public Type Type
			{
				get
				{
					return this.itemType;
				}
			}
			public RoomItem Item
			{
				get
				{
					return this.item;
				}
			}
			public PointF TopLeft
			{
				get
				{
					return this.topleft;
				}
			}
			public int PatternAngle
			{
				set
				{
					this.patAng = value;
				}
			}
			/// <summary>
			/// Width of the item's box when turned by relAng, |Depth·sin|+|Width·cos|, where each
			/// term is truncated first. At 90 degrees this is the Depth.
			/// </summary>
			private int ItemWidth
			{
				get
				{
					if(this.item != null)
					{
						Trigonometry.SetAngle(relAng);
						int h = (int)(item.Depth * Trigonometry.Sin);
						int w = (int) (item.Width * Trigonometry.Cos);				
						return Math.Abs(h) + Math.Abs(w);
					}
					return 0;
				}
			}
			private int ItemHeight
			{
				get
				{
					if(this.item != null)
					{
						Trigonometry.SetAngle(this.relAng);
						int h = (int)(item.Depth * Trigonometry.Cos);
						int w = (int)(item.Width * Trigonometry.Sin);	
						return Math.Abs(h) + Math.Abs(w);
					}
					return 0;
				}
			}
			/// <summary>
			/// For a node without a current item this returns emptyWidth. That value is 0 for typed
			/// and empty nodes and the stored cell size for Space nodes.
			/// </summary>
			public int PatternWidth
			{
				get
				{
					if(this.item != null)
					{
						return this.ItemWidth + right + left;
					}
					return this.emptyWidth;
				}
			}
			public int PatternHeight
			{
				get
				{
					if(this.item != null)
					{
						return this.ItemHeight + top + bottom;
					}
					return this.emptyHeight;
				}
			}
			public bool Compulsory
			{
				get
				{
					return this.compulsory;
				}
			}
			/// <summary>
			/// True whenever no item is assigned for the current selection, even if the node names
			/// a type.
			/// </summary>
			public bool isEmpty
			{
				get
				{
					return (this.item == null);
				}
			}
			/// <summary>
			/// Combines the two codes so that alignment%3 and alignment/3 recover them. For
			/// example, top with right gives TR=2, and 2%3 maps to R while 2/3 maps to T.
			/// </summary>
			private void FindAlignment(int vertical, int horizontal)
			{
				switch(vertical)
				{
					case T:
						switch(horizontal)
						{
							case L: this.alignment = TL; 
								break;
							case C: this.alignment = T;
								break;
							case R: this.alignment = TR;
								break;
						}
						break;
					case C:
						switch(horizontal)
						{
							case L: this.alignment = L; 
								break;
							case C: this.alignment = C;
								break;
							case R: this.alignment = R;
								break;
						}
						break;
					case B:
						switch(horizontal)
						{
							case L: this.alignment = BL; 
								break;
							case C: this.alignment = B;
								break;
							case R: this.alignment = BR;
								break;
						}
						break;
				}
			}
			#endregion
		}
	}
}
