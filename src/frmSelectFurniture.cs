/*
 * Lets the user pick furniture for a room in a dialog with a fixed category tree (treeAll) and a
 * list of chosen items (treeSelected). Double-clicking a leaf, or dragging it onto the list, turns
 * its text into a class name. The item is then built through reflection and added to the room held
 * by RoomItem.parent. Each accepted item is listed both in the parent's treeSelected and in this
 * dialog's own list, which the constructor seeds by copying the parent's nodes. Icons come from
 * getImageIndex, which maps class names to positions in imgListAll.
 */
namespace RoomDesigner
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;

	public partial class frmSelectFurniture : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TreeView treeAll;
		private System.Windows.Forms.TreeView treeSelected;
		private System.Windows.Forms.Button btnDone;
        private System.Windows.Forms.ImageList imgListAll;
        private System.ComponentModel.IContainer components;

        //declare dragbox for initiation of dragging
        private System.Drawing.Rectangle dragBox;

		/// <summary>
		/// Adds an existing item through Room.AddFurniture. Only when the room accepts it is a node
		/// appended to the parent's treeSelected; otherwise false is returned and no node is added.
		/// </summary>
		public static bool addItem(RoomAndRoomItems.RoomItem item)
		{
            if(RoomAndRoomItems.RoomItem.parent.Room.AddFurniture(item))
            {
                int imageIndex = getImageIndex(item.GetType().ToString());
                string text = RoomAndRoomItems.RoomItem.ClassNameToText(
                    item.GetType().ToString());

                RoomAndRoomItems.RoomItem.parent.treeSelected.Nodes.Add(
                    new System.Windows.Forms.TreeNode(
                        text, imageIndex, imageIndex));

                //It the added item was automatically selected
                if (item.Draw)
                {
                    // The new node is the last one, so Count - 1 is its index.
                    int i = RoomAndRoomItems.RoomItem.parent.treeSelected.Nodes.Count - 1;
                    RoomAndRoomItems.RoomItem.parent.treeSelected.Nodes[i].BackColor =
                        Color.LimeGreen;
                }

                return true;
            }
            else
                return false;
		}

		/// <summary>
		/// Builds an item from a full class name such as "RoomAndRoomItems.Sofa". Returns false
		/// when GetConstructor gives null or the room refuses the item. The node goes only to the
		/// parent's list; callers add their own.
		/// </summary>
		public static bool addNewItem(string className)
        {
            System.Reflection.ConstructorInfo ci = RoomAndRoomItems.RoomItem.GetConstructor(className);
            if (ci != null)
            {
                // Invoke(null) calls the constructor with no arguments.
                RoomAndRoomItems.RoomItem newItem = (RoomAndRoomItems.RoomItem)ci.Invoke(null);
                if(RoomAndRoomItems.RoomItem.parent.Room.AddFurniture(newItem))
                {
                    int imageIndex = getImageIndex(className);
                    string text = RoomAndRoomItems.RoomItem.ClassNameToText(className);

                    RoomAndRoomItems.RoomItem.parent.treeSelected.Nodes.Add(
                        new System.Windows.Forms.TreeNode(text, imageIndex, imageIndex));

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Searches the parallel arrays: the namespace prefix is added to imageNames[i] and
        /// compared with className, and imageIndexes[i] is returned. For "RoomAndRoomItems.Chair",
        /// i is 4 and the result is 9. The match is exact, including case, and -1 is returned when
        /// nothing matches.
        /// </summary>
        private static int getImageIndex(string className)
        {
            string[] imageNames =
            {"Armchair", "Bedstand", "Bookcase", "Buffet", "Chair", "Chest", "CoffeeTable"
             ,"Cupboard", "Desk", "Dishwasher", "DoubleBed", "Drawers", "DressingTable"
             ,"RectangularTable", "Refrigerator", "RoundTable", "SingleBed", "Sofa", "Stool", "Stove"
             ,"TV", "Wardrobe", "WashingMachine", "Bath", "WasteBasket", "WC"};

            int[] imageIndexes = {0, 21, 5, 22, 9, 11, 43, 15, 18, 40, 3
                                  , 20, 23, 35, 28, 34, 2, 30, 8, 26, 39, 22, 41, 1, 36, 42};
            for (int i = 0; i < imageNames.Length; i++)
            {
                if ("RoomAndRoomItems." + imageNames[i] == className)
                {
                    return imageIndexes[i];
                }
            }
            return -1;
        }

		public frmSelectFurniture()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            //Copy the existing nodes to the selection.
            for(int i = 0; i < RoomAndRoomItems.RoomItem.parent.treeSelected.Nodes.Count; i++)
            {
                string nodeText = RoomAndRoomItems.RoomItem.parent.treeSelected.Nodes[i].Text;
                int index = RoomAndRoomItems.RoomItem.parent.treeSelected.Nodes[i].ImageIndex;
                treeSelected.Nodes.Add(new TreeNode(nodeText, index, index));
            }
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmSelectFurniture));
			System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Beds", 2, 2, new System.Windows.Forms.TreeNode[] {
																				new System.Windows.Forms.TreeNode("Double Bed", 3, 3),
																				new System.Windows.Forms.TreeNode("Single Bed", 2, 2)});
			System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("Electronical Appliances", 12, 12, new System.Windows.Forms.TreeNode[] {
																				new System.Windows.Forms.TreeNode("Dishwasher", 40, 40),
																				new System.Windows.Forms.TreeNode("Refrigerator", 28, 28),
																				new System.Windows.Forms.TreeNode("Stove", 26, 26),
																				new System.Windows.Forms.TreeNode("TV", 39, 39),
																				new System.Windows.Forms.TreeNode("Washing Machine", 41, 41)});
			System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("Miscellenaous", new System.Windows.Forms.TreeNode[] {
																				new System.Windows.Forms.TreeNode("Bath", 1, 1),
																				new System.Windows.Forms.TreeNode("Waste Basket", 36, 36),
																				new System.Windows.Forms.TreeNode("WC", 42, 42)});
			System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("Seats", 10, 10, new System.Windows.Forms.TreeNode[] {
																				new System.Windows.Forms.TreeNode("Armchair", 0, 0),
																				new System.Windows.Forms.TreeNode("Chair", 9, 9),
																				new System.Windows.Forms.TreeNode("Sofa", 30, 30),
																				new System.Windows.Forms.TreeNode("Stool", 8, 8)});
			System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("Storage Furniture", 14, 14, new System.Windows.Forms.TreeNode[] {
																				new System.Windows.Forms.TreeNode("Bedstand", 21, 21),
																				new System.Windows.Forms.TreeNode("Bookcase", 5, 5),
																				new System.Windows.Forms.TreeNode("Buffet", 22, 22),
																				new System.Windows.Forms.TreeNode("Chest", 11, 11),
																				new System.Windows.Forms.TreeNode("Cupboard", 15, 15),
																				new System.Windows.Forms.TreeNode("Drawers", 20, 20),
																				new System.Windows.Forms.TreeNode("Dressing Table", 23, 23),
																				new System.Windows.Forms.TreeNode("Wardrobe", 22, 22)});
			System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("Tables and Desks", 16, 16, new System.Windows.Forms.TreeNode[] {
																				new System.Windows.Forms.TreeNode("Coffee Table", 43, 43),
																				new System.Windows.Forms.TreeNode("Desk", 18, 18),
																				new System.Windows.Forms.TreeNode("Rectangular Table", 35, 35),
																				new System.Windows.Forms.TreeNode("Round Table", 34, 34)});
			this.treeAll = new System.Windows.Forms.TreeView();
			this.imgListAll = new System.Windows.Forms.ImageList(this.components);
			this.treeSelected = new System.Windows.Forms.TreeView();
			this.btnDone = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// treeAll
			// 
			this.treeAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left)));
			this.treeAll.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.treeAll.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.treeAll.ImageList = this.imgListAll;
			this.treeAll.Location = new System.Drawing.Point(4, 4);
			this.treeAll.Name = "treeAll";
			this.treeAll.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
																				treeNode1,
																				treeNode2,
																				treeNode3,
																				treeNode4,
																				treeNode5,
																				treeNode6});
			this.treeAll.Size = new System.Drawing.Size(200, 156);
			this.treeAll.TabIndex = 0;
			this.treeAll.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeAll_MouseDown);
			this.treeAll.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeAll_MouseUp);
			this.treeAll.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeAll_MouseMove);
			this.treeAll.DoubleClick += new System.EventHandler(this.treeAll_DoubleClick);
			// 
			// imgListAll
			// 
			this.imgListAll.ImageSize = new System.Drawing.Size(20, 20);
			this.imgListAll.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListAll.ImageStream")));
			this.imgListAll.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// treeSelected
			// 
			this.treeSelected.AllowDrop = true;
			this.treeSelected.Anchor = (((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.treeSelected.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.treeSelected.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.treeSelected.FullRowSelect = true;
			this.treeSelected.ImageList = this.imgListAll;
			this.treeSelected.Location = new System.Drawing.Point(209, 4);
			this.treeSelected.Name = "treeSelected";
			this.treeSelected.ShowPlusMinus = false;
			this.treeSelected.ShowRootLines = false;
			this.treeSelected.Size = new System.Drawing.Size(200, 156);
			this.treeSelected.TabIndex = 1;
			this.treeSelected.DragOver += new System.Windows.Forms.DragEventHandler(this.treeSelected_DragOver);
			this.treeSelected.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeSelected_DragDrop);
			// 
			// btnDone
			// 
			this.btnDone.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnDone.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnDone.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDone.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.btnDone.Location = new System.Drawing.Point(334, 164);
			this.btnDone.Name = "btnDone";
			this.btnDone.TabIndex = 3;
			this.btnDone.Text = "&Done";
			this.btnDone.Click += new System.EventHandler(this.btnDone_Click);
			// 
			// frmSelectFurniture
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnDone;
			this.ClientSize = new System.Drawing.Size(412, 189);
			this.Controls.Add(this.treeSelected);
			this.Controls.Add(this.treeAll);
			this.Controls.Add(this.btnDone);
			this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmSelectFurniture";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.Text = "Furniture Selection";
			this.ResumeLayout(false);

		}

		

		/// <summary>
		/// Selecting the node on press is what MouseMove and DoubleClick read later. The box is
		/// centred on the press point: with a 4 by 4 DragSize, a press at (50,30) gives a box
		/// starting at (48,28).
		/// </summary>
		private void treeAll_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			TreeNode n = treeAll.GetNodeAt(e.X, e.Y);
			if (n != null)
			{
				treeAll.SelectedNode = n;
				Size dragSize = SystemInformation.DragSize;
				dragBox = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
			}
		}

		/// <summary>
		/// Only leaves can be dragged, so category headings never start a drag. The node's text is
		/// the payload, which treeSelected_DragDrop turns into a class name.
		/// </summary>
		private void treeAll_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{

			// Mouse button is pressed and mouse is outside drag rectangle, get ready to drag.
			if((e.Button & MouseButtons.Left) == MouseButtons.Left &&
                treeAll.SelectedNode != null &&
                treeAll.SelectedNode.GetNodeCount(true) == 0 &&
				dragBox != Rectangle.Empty &&
				!dragBox.Contains(e.X, e.Y))
			{

				// Proceed with dragging.
                treeAll.DoDragDrop(treeAll.SelectedNode.Text, DragDropEffects.Copy);

			}
		}

		private void treeAll_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			dragBox = Rectangle.Empty;
		}

		// Test drop type at target control.
		private void treeSelected_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Test if Copyable Object.
			if (e.Data.GetDataPresent(typeof(string)))
			{
				// Allow copy.
				e.Effect = DragDropEffects.Copy;	
			}
			else 
			{
				// Do not allow copy.
				e.Effect = DragDropEffects.None;
			}
		}


		// Get data from draggable object.
		private void treeSelected_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Test if Copyable Object.
			if (e.Data.GetDataPresent(typeof(string)))
			{
                // Get the name from the draggable object.
                string s = (string)e.Data.GetData(typeof(string));

                // Add in target listbox if object is copyable.
                if (e.Effect == DragDropEffects.Copy)
                {
                    // Spaces are removed to form the class name: "Double Bed" becomes
                    // "RoomAndRoomItems.DoubleBed", whose image index is 3.
                    string className = "RoomAndRoomItems." + s.Replace(" ", "");
                    // addNewItem has already listed the item in the parent's tree; the node below
                    // keeps this dialog's own list in step.
                    if (addNewItem(className))
                    {
                        int imageIndex = getImageIndex(className);
                        treeSelected.Nodes.Add(
                            new System.Windows.Forms.TreeNode(
                            RoomAndRoomItems.RoomItem.ClassNameToText(className),
                            imageIndex, imageIndex));
                    }
                }
			}
		}

        /// <summary>
        /// Category nodes have children and are ignored. A leaf's text becomes the class name as in
        /// the drop handler, but here the new node keeps the leaf's own text.
        /// </summary>
        private void treeAll_DoubleClick(object sender, System.EventArgs e)
        {
            //Only detect double click on leafs in the tree
            if (treeAll.SelectedNode != null &&
                treeAll.SelectedNode.GetNodeCount(true) == 0)
            {
                string className = "RoomAndRoomItems." + treeAll.SelectedNode.Text.Replace(" ", "");
                if (addNewItem(className))
                {
                    int imageIndex = getImageIndex(className);
                    treeSelected.Nodes.Add(
                        new System.Windows.Forms.TreeNode(treeAll.SelectedNode.Text, 
                        imageIndex, imageIndex));
                }
            }
        }

		/// <summary>
		/// btnDone is also the form's CancelButton with DialogResult.Cancel, so Escape closes the
		/// dialog as well.
		/// </summary>
		private void btnDone_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
