/*
 * Runs a room-plan editor: the toolbar sets a drawing or editing mode kept in pressedButton, and
 * mouse events on the plan picture box turn into Room calls that select, move, rotate or draw
 * items according to that mode. The panel around the picture paints small handles, and three of
 * them can be dragged to resize the plan. Furniture nodes in the tree are dragged onto the plan as
 * a string payload, and Room decides on each drag event whether the current point is valid. Menu
 * handlers create, load and save rooms, export a bitmap, open a 3D view and drive a Room.Designer
 * whose arrangements the user steps through. Main puts the form in RoomItem.parent before the
 * message loop starts, and the public Prepare*Properties, WriteItemDetails,
 * HighlightDrawnFurniture and RedrawRoomPlan methods update the form's controls.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using RoomAndRoomItems;

namespace RoomDesigner {
  public partial class frmRoomDesigner : System.Windows.Forms.Form {
        private System.Windows.Forms.MenuItem mnuFile;
        private System.Windows.Forms.MainMenu mnuMainMenu;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.StatusBar sbarInfoPanels;
        private System.Windows.Forms.StatusBarPanel sbarPanelXY;
    private System.Windows.Forms.ImageList imgToolbarImages;
    private System.Windows.Forms.ToolBar tbarButtons;
    private ToolBarButton tbarMove;
    private ToolBarButton tbarWall;
    private ToolBarButton tbarColumn;
    private ToolBarButton tbarRotate;
    private System.Windows.Forms.Panel pnlSelectFurniture;
    private System.Windows.Forms.PictureBox picRoomPlan;
    public System.Windows.Forms.TreeView treeSelected;
    private System.Windows.Forms.Label labSelected;
    public System.Windows.Forms.GroupBox grpProperties;
    public System.Windows.Forms.Label labCm3;
    public System.Windows.Forms.Label labCm2;
    public System.Windows.Forms.Label labCm1;
    public System.Windows.Forms.Label labProp3;
    public System.Windows.Forms.TextBox txtProp3;
    public System.Windows.Forms.Label labProp2;
    public System.Windows.Forms.TextBox txtProp2;
    public System.Windows.Forms.Label labProp1;
    public System.Windows.Forms.TextBox txtProp1;
    public System.Windows.Forms.Label labCm4;
    public System.Windows.Forms.Label labProp4;
    public System.Windows.Forms.TextBox txtProp4;
    public System.Windows.Forms.Label labCm5;
    public System.Windows.Forms.Label labProp5;
    public System.Windows.Forms.TextBox txtProp5;
    private System.Windows.Forms.MenuItem mnuActions;
    private ToolBarButton tbarDelete;
    private System.Windows.Forms.ContextMenu mnuColumn;
    private System.Windows.Forms.MenuItem mItemColumnRect;
    private System.Windows.Forms.ContextMenu mnuDoor;
    private System.Windows.Forms.MenuItem mItemDoor1Wing;
    private System.Windows.Forms.MenuItem mItemDoor2Wing;
    private System.Windows.Forms.MenuItem mItemDoorSliding;
    private ToolBarButton tbarDoor;
    private System.Windows.Forms.ContextMenu mnuWindow;
    private System.Windows.Forms.MenuItem mItemWindow1Wing;
    private System.Windows.Forms.MenuItem mItemWindow2Wing;
    private System.Windows.Forms.MenuItem mItemWindowSliding;
    private ToolBarButton tbarWindow;
    private ToolBarButton tbarFireplace;
    private ToolBarButton tbarRadiator;
    private System.Windows.Forms.ContextMenu mnuStairs;
    private System.Windows.Forms.MenuItem mItemStairsRect;
    private System.Windows.Forms.MenuItem mItemStairsRound;
    private ToolBarButton tbarStairs;
    private ToolBarButton tbarColors;
    private ToolBarButton tbarArrow;
    private ToolBarButton tbarSeperator;
    private System.Windows.Forms.MenuItem mnuSaveBitmap;
    private System.Windows.Forms.MenuItem mnuSaveState;
    private System.Windows.Forms.MenuItem mnuQuit;
    private System.Windows.Forms.MenuItem mnuAddFurniture;
    private System.Windows.Forms.MenuItem mItemColumnRound;
    private ToolBarButton tbarSpace;
    private ToolBarButton tbarFlip;
    private System.Windows.Forms.Panel pnlRoomPlan;
    private System.Windows.Forms.MenuItem mnuLoadState;
    private System.Windows.Forms.ImageList imgListAll;
    private System.Windows.Forms.MenuItem mnuView3D;
    private System.Windows.Forms.StatusBarPanel sbarPanelDetails;
    private System.Windows.Forms.ContextMenu mnuFurnitureDropDown;
    private System.Windows.Forms.MenuItem mItemFurnitureDropDownDelete;
    private System.Windows.Forms.MenuItem mItemFurnitureDropDownRemove;
    private System.Windows.Forms.MenuItem mnuDesigner;
    private System.Windows.Forms.MenuItem mnuNextArrangement;
    private System.Windows.Forms.MenuItem mnuPreviousArrangement;
    private System.Windows.Forms.MenuItem mnuDesign;
    private System.Windows.Forms.ProgressBar progressBar;
    private System.Windows.Forms.MenuItem mnuNewRoom;
    private System.Windows.Forms.MenuItem mnuLearnPattern;
        private System.Windows.Forms.MenuItem mnuUseDefaultPatterns;


    /// <summary>
    /// Set to a new 3D canvas on each "View room in 3D" click and disposed when that view ends, so
    /// afterwards it holds a disposed object.
    /// </summary>
    public openGLDrawing.GLCanvas glc;
    private Room room;
    /// <summary>
    /// Set during closing when the user chooses to save; mnuSaveState_Click then closes the form
    /// after saving, or clears it if the save dialog is cancelled.
    /// </summary>
    private bool quitting;
    /// <summary>
    /// Area around the tree mouse-down point that the pointer must leave before a drag starts;
    /// Rectangle.Empty means no drag is pending.
    /// </summary>
    private Rectangle dragBox;
    /// <summary>
    /// Point where the mouse was pressed on the plan; Point.Empty means no button is held, which
    /// stops picRoomPlan_MouseMove from changing the room.
    /// </summary>
    private Point ClickLocation;
    /// <summary>
    /// Names the plan-resize handle being dragged; None means no resize is in progress.
    /// </summary>
    private enum ResizeActions{
            None, Right, Bottom, BottomRight
    };
    private ResizeActions resizeState;
    /// <summary>
    /// Toolbar mode. From Wall onward the names double as item type names, because
    /// picRoomPlan_MouseDown builds "RoomAndRoomItems." plus the value name to find the class to
    /// create.
    /// </summary>
    private enum Buttons {
            None, Move, Rotate, Flip, Delete, Colors, Wall, Door1Wing, Door2Wing, DoorSliding, Window1Wing,
            Window2Wing, WindowSliding, RectangularColumn, RoundColumn, RectangularStairs, RoundStairs,
            Fireplace, Radiator, Space
    };
    private Buttons pressedButton;
    /// <summary>
    /// Bound to the current room object, so it has to be recreated whenever room is replaced, as
    /// mnuNewRoom_Click does.
    /// </summary>
    private Room.Designer designer;
    /// <summary>
    /// Number of property rows currently shown; it starts at 5 to match the designer layout, where
    /// all five rows exist.
    /// </summary>
    private int propertyCount;
    /// <summary>
    /// Offset from the selected item's position to the grab point in Move mode, so the item keeps
    /// its place under the cursor while it is dragged.
    /// </summary>
    private int xOff;
    private int yOff;

    /// <summary>
    /// Controls are built first; the room is then created before the designer because the designer
    /// is bound to it.
    /// </summary>
    public frmRoomDesigner() {
      InitializeComponent();
            xOff = 0;
            yOff = 0;
      quitting = false;
      room = new Room();
            propertyCount = 5;
            dragBox = Rectangle.Empty;
            ClickLocation = Point.Empty;
            pressedButton = Buttons.None;
            resizeState = ResizeActions.None;
            designer = new Room.Designer(room);
    }

    protected override void Dispose( bool disposing )
    {
      if(disposing)
      {
        if (components != null) 
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer-generated layout. Each toolbar button's Tag holds a Buttons value that
    /// tbarButtons_ButtonClick reads back. A drop-down button's Tag is its first variant, such as
    /// Door1Wing, and its menu items pick the others through dropDownMenuClick.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmRoomDesigner));
      this.sbarInfoPanels = new System.Windows.Forms.StatusBar();
      this.sbarPanelXY = new System.Windows.Forms.StatusBarPanel();
      this.sbarPanelDetails = new System.Windows.Forms.StatusBarPanel();
      this.mnuMainMenu = new System.Windows.Forms.MainMenu();
      this.mnuFile = new System.Windows.Forms.MenuItem();
      this.mnuNewRoom = new System.Windows.Forms.MenuItem();
      this.mnuLoadState = new System.Windows.Forms.MenuItem();
      this.mnuSaveState = new System.Windows.Forms.MenuItem();
      this.mnuSaveBitmap = new System.Windows.Forms.MenuItem();
      this.mnuQuit = new System.Windows.Forms.MenuItem();
      this.mnuActions = new System.Windows.Forms.MenuItem();
      this.mnuAddFurniture = new System.Windows.Forms.MenuItem();
      this.mnuLearnPattern = new System.Windows.Forms.MenuItem();
      this.mnuDesigner = new System.Windows.Forms.MenuItem();
      this.mnuDesign = new System.Windows.Forms.MenuItem();
      this.mnuPreviousArrangement = new System.Windows.Forms.MenuItem();
      this.mnuNextArrangement = new System.Windows.Forms.MenuItem();
      this.mnuView3D = new System.Windows.Forms.MenuItem();
      this.imgToolbarImages = new System.Windows.Forms.ImageList(this.components);
      this.tbarButtons = new System.Windows.Forms.ToolBar();
      this.tbarArrow = new ToolBarButton();
      this.tbarMove = new ToolBarButton();
      this.tbarRotate = new ToolBarButton();
      this.tbarFlip = new ToolBarButton();
      this.tbarDelete = new ToolBarButton();
      this.tbarColors = new ToolBarButton();
      this.tbarSeperator = new ToolBarButton();
      this.tbarWall = new ToolBarButton();
      this.tbarDoor = new ToolBarButton();
      this.mnuDoor = new System.Windows.Forms.ContextMenu();
      this.mItemDoor1Wing = new System.Windows.Forms.MenuItem();
      this.mItemDoor2Wing = new System.Windows.Forms.MenuItem();
      this.mItemDoorSliding = new System.Windows.Forms.MenuItem();
      this.tbarWindow = new ToolBarButton();
      this.mnuWindow = new System.Windows.Forms.ContextMenu();
      this.mItemWindow1Wing = new System.Windows.Forms.MenuItem();
      this.mItemWindow2Wing = new System.Windows.Forms.MenuItem();
      this.mItemWindowSliding = new System.Windows.Forms.MenuItem();
      this.tbarColumn = new ToolBarButton();
      this.mnuColumn = new System.Windows.Forms.ContextMenu();
      this.mItemColumnRect = new System.Windows.Forms.MenuItem();
      this.mItemColumnRound = new System.Windows.Forms.MenuItem();
      this.tbarStairs = new ToolBarButton();
      this.mnuStairs = new System.Windows.Forms.ContextMenu();
      this.mItemStairsRect = new System.Windows.Forms.MenuItem();
      this.mItemStairsRound = new System.Windows.Forms.MenuItem();
      this.tbarFireplace = new ToolBarButton();
      this.tbarRadiator = new ToolBarButton();
      this.tbarSpace = new ToolBarButton();
      this.pnlSelectFurniture = new System.Windows.Forms.Panel();
      this.grpProperties = new System.Windows.Forms.GroupBox();
      this.labCm5 = new System.Windows.Forms.Label();
      this.labProp5 = new System.Windows.Forms.Label();
      this.txtProp5 = new System.Windows.Forms.TextBox();
      this.labCm4 = new System.Windows.Forms.Label();
      this.labProp4 = new System.Windows.Forms.Label();
      this.txtProp4 = new System.Windows.Forms.TextBox();
      this.labCm3 = new System.Windows.Forms.Label();
      this.labCm2 = new System.Windows.Forms.Label();
      this.labCm1 = new System.Windows.Forms.Label();
      this.labProp3 = new System.Windows.Forms.Label();
      this.txtProp3 = new System.Windows.Forms.TextBox();
      this.labProp2 = new System.Windows.Forms.Label();
      this.txtProp2 = new System.Windows.Forms.TextBox();
      this.labProp1 = new System.Windows.Forms.Label();
      this.txtProp1 = new System.Windows.Forms.TextBox();
      this.treeSelected = new System.Windows.Forms.TreeView();
      this.mnuFurnitureDropDown = new System.Windows.Forms.ContextMenu();
      this.mItemFurnitureDropDownDelete = new System.Windows.Forms.MenuItem();
      this.mItemFurnitureDropDownRemove = new System.Windows.Forms.MenuItem();
      this.imgListAll = new System.Windows.Forms.ImageList(this.components);
      this.labSelected = new System.Windows.Forms.Label();
      this.pnlRoomPlan = new System.Windows.Forms.Panel();
      this.picRoomPlan = new System.Windows.Forms.PictureBox();
      this.progressBar = new System.Windows.Forms.ProgressBar();
      this.mnuUseDefaultPatterns = new System.Windows.Forms.MenuItem();
      ((System.ComponentModel.ISupportInitialize)(this.sbarPanelXY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.sbarPanelDetails)).BeginInit();
      this.pnlSelectFurniture.SuspendLayout();
      this.grpProperties.SuspendLayout();
      this.pnlRoomPlan.SuspendLayout();
      this.SuspendLayout();
      // 
      // sbarInfoPanels
      // 
      this.sbarInfoPanels.Location = new System.Drawing.Point(0, 441);
      this.sbarInfoPanels.Name = "sbarInfoPanels";
      this.sbarInfoPanels.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                                                                                      this.sbarPanelXY,
                                                                                      this.sbarPanelDetails});
      this.sbarInfoPanels.ShowPanels = true;
      this.sbarInfoPanels.Size = new System.Drawing.Size(648, 24);
      this.sbarInfoPanels.SizingGrip = false;
      this.sbarInfoPanels.TabIndex = 3;
      // 
      // sbarPanelXY
      // 
      this.sbarPanelXY.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
      this.sbarPanelXY.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
      this.sbarPanelXY.Text = "X: 0 cm Y: 0 cm";
      this.sbarPanelXY.Width = 93;
      // 
      // sbarPanelDetails
      // 
      this.sbarPanelDetails.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
      this.sbarPanelDetails.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
      this.sbarPanelDetails.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
      this.sbarPanelDetails.Width = 10;
      // 
      // mnuMainMenu
      // 
      this.mnuMainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                this.mnuFile,
                                                                                this.mnuActions,
                                                                                this.mnuDesigner});
      // 
      // mnuFile
      // 
      this.mnuFile.Index = 0;
      this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                            this.mnuNewRoom,
                                                                            this.mnuLoadState,
                                                                            this.mnuSaveState,
                                                                            this.mnuSaveBitmap,
                                                                            this.mnuQuit});
      this.mnuFile.Text = "&File";
      // 
      // mnuNewRoom
      // 
      this.mnuNewRoom.Index = 0;
      this.mnuNewRoom.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
      this.mnuNewRoom.Text = "&New Room";
      this.mnuNewRoom.Click += new System.EventHandler(this.mnuNewRoom_Click);
      // 
      // mnuLoadState
      // 
      this.mnuLoadState.Index = 1;
      this.mnuLoadState.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
      this.mnuLoadState.Text = "&Load Room...";
      this.mnuLoadState.Click += new System.EventHandler(this.mnuLoadState_Click);
      // 
      // mnuSaveState
      // 
      this.mnuSaveState.Index = 2;
      this.mnuSaveState.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
      this.mnuSaveState.Text = "&Save Room...";
      this.mnuSaveState.Click += new System.EventHandler(this.mnuSaveState_Click);
      // 
      // mnuSaveBitmap
      // 
      this.mnuSaveBitmap.Index = 3;
      this.mnuSaveBitmap.Text = "Save Room Plan as &Bitmap...";
      this.mnuSaveBitmap.Click += new System.EventHandler(this.mnuSaveBitmap_Click);
      // 
      // mnuQuit
      // 
      this.mnuQuit.Index = 4;
      this.mnuQuit.Shortcut = System.Windows.Forms.Shortcut.CtrlQ;
      this.mnuQuit.Text = "&Quit";
      this.mnuQuit.Click += new System.EventHandler(this.mnuQuit_Click);
      // 
      // mnuActions
      // 
      this.mnuActions.Index = 1;
      this.mnuActions.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                               this.mnuAddFurniture,
                                                                               this.mnuLearnPattern,
                                                                               this.mnuView3D});
      this.mnuActions.Text = "Actions";
      // 
      // mnuAddFurniture
      // 
      this.mnuAddFurniture.Index = 0;
      this.mnuAddFurniture.Shortcut = System.Windows.Forms.Shortcut.F5;
      this.mnuAddFurniture.Text = "Add Furniture...";
      this.mnuAddFurniture.Click += new System.EventHandler(this.mnuAddFurniture_Click);
      // 
      // mnuLearnPattern
      // 
      this.mnuLearnPattern.Index = 1;
      this.mnuLearnPattern.Shortcut = System.Windows.Forms.Shortcut.F6;
      this.mnuLearnPattern.Text = "Learn Pattern";
      this.mnuLearnPattern.Click += new System.EventHandler(this.mnuLearnPattern_Click);
      // 
      // mnuDesigner
      // 
      this.mnuDesigner.Index = 2;
      this.mnuDesigner.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                this.mnuDesign,
                                                                                this.mnuPreviousArrangement,
                                                                                this.mnuNextArrangement,
                                                                                this.mnuUseDefaultPatterns});
      this.mnuDesigner.Text = "&Designer";
      // 
      // mnuDesign
      // 
      this.mnuDesign.Index = 0;
      this.mnuDesign.Shortcut = System.Windows.Forms.Shortcut.F7;
      this.mnuDesign.Text = "&Design";
      this.mnuDesign.Click += new System.EventHandler(this.mnuDesign_Click);
      // 
      // mnuPreviousArrangement
      // 
      this.mnuPreviousArrangement.Enabled = false;
      this.mnuPreviousArrangement.Index = 1;
      this.mnuPreviousArrangement.Shortcut = System.Windows.Forms.Shortcut.F9;
      this.mnuPreviousArrangement.Text = "&Previous Arrangement";
      this.mnuPreviousArrangement.Click += new System.EventHandler(this.mnuPreviousArrangement_Click);
      // 
      // mnuNextArrangement
      // 
      this.mnuNextArrangement.Enabled = false;
      this.mnuNextArrangement.Index = 2;
      this.mnuNextArrangement.Shortcut = System.Windows.Forms.Shortcut.F10;
      this.mnuNextArrangement.Text = "&Next Arrangement";
      this.mnuNextArrangement.Click += new System.EventHandler(this.mnuNextArrangement_Click);
      // 
      // mnuView3D
      // 
      this.mnuView3D.Index = 2;
      this.mnuView3D.Text = "View room in 3D...";
      this.mnuView3D.Click += new System.EventHandler(this.mnuView3D_Click);
      // 
      // imgToolbarImages
      // 
      this.imgToolbarImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
      this.imgToolbarImages.ImageSize = new System.Drawing.Size(19, 19);
      this.imgToolbarImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgToolbarImages.ImageStream")));
      this.imgToolbarImages.TransparentColor = System.Drawing.Color.White;
      // 
      // tbarButtons
      // 
      this.tbarButtons.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
      this.tbarButtons.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
      this.tbarButtons.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                   this.tbarArrow,
                                                                                   this.tbarMove,
                                                                                   this.tbarRotate,
                                                                                   this.tbarFlip,
                                                                                   this.tbarDelete,
                                                                                   this.tbarColors,
                                                                                   this.tbarSeperator,
                                                                                   this.tbarWall,
                                                                                   this.tbarDoor,
                                                                                   this.tbarWindow,
                                                                                   this.tbarColumn,
                                                                                   this.tbarStairs,
                                                                                   this.tbarFireplace,
                                                                                   this.tbarRadiator,
                                                                                   this.tbarSpace});
      this.tbarButtons.ButtonSize = new System.Drawing.Size(25, 25);
      this.tbarButtons.Divider = false;
      this.tbarButtons.Dock = System.Windows.Forms.DockStyle.None;
      this.tbarButtons.DropDownArrows = true;
      this.tbarButtons.ImageList = this.imgToolbarImages;
      this.tbarButtons.Location = new System.Drawing.Point(1, 0);
      this.tbarButtons.Name = "tbarButtons";
      this.tbarButtons.ShowToolTips = true;
      this.tbarButtons.Size = new System.Drawing.Size(648, 29);
      this.tbarButtons.TabIndex = 4;
      this.tbarButtons.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbarButtons_ButtonClick);
      // 
      // tbarArrow
      // 
      this.tbarArrow.ImageIndex = 12;
      this.tbarArrow.Pushed = true;
      this.tbarArrow.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
      this.tbarArrow.Tag = frmRoomDesigner.Buttons.None;
      this.tbarArrow.ToolTipText = "Select Item";
      // 
      // tbarMove
      // 
      this.tbarMove.ImageIndex = 1;
      this.tbarMove.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
      this.tbarMove.Tag = frmRoomDesigner.Buttons.Move;
      this.tbarMove.ToolTipText = "Move Item";
      // 
      // tbarRotate
      // 
      this.tbarRotate.ImageIndex = 13;
      this.tbarRotate.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
      this.tbarRotate.Tag = frmRoomDesigner.Buttons.Rotate;
      this.tbarRotate.ToolTipText = "Rotate Item";
      // 
      // tbarFlip
      // 
      this.tbarFlip.ImageIndex = 14;
      this.tbarFlip.Tag = frmRoomDesigner.Buttons.Flip;
      this.tbarFlip.ToolTipText = "Flip Item";
      // 
      // tbarDelete
      // 
      this.tbarDelete.ImageIndex = 0;
      this.tbarDelete.Tag = frmRoomDesigner.Buttons.Delete;
      this.tbarDelete.ToolTipText = "Delete Item";
      // 
      // tbarColors
      // 
      this.tbarColors.ImageIndex = 11;
      this.tbarColors.Tag = frmRoomDesigner.Buttons.Colors;
      this.tbarColors.ToolTipText = "Change Color";
      // 
      // tbarSeperator
      // 
      this.tbarSeperator.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
      // 
      // tbarWall
      // 
      this.tbarWall.ImageIndex = 3;
      this.tbarWall.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
      this.tbarWall.Tag = frmRoomDesigner.Buttons.Wall;
      this.tbarWall.ToolTipText = "Draw Wall";
      // 
      // tbarDoor
      // 
      this.tbarDoor.DropDownMenu = this.mnuDoor;
      this.tbarDoor.ImageIndex = 6;
      this.tbarDoor.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
      this.tbarDoor.Tag = frmRoomDesigner.Buttons.Door1Wing;
      this.tbarDoor.ToolTipText = "Draw Door";
      // 
      // mnuDoor
      // 
      this.mnuDoor.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                            this.mItemDoor1Wing,
                                                                            this.mItemDoor2Wing,
                                                                            this.mItemDoorSliding});
      // 
      // mItemDoor1Wing
      // 
      this.mItemDoor1Wing.Index = 0;
      this.mItemDoor1Wing.Text = "one wing";
      this.mItemDoor1Wing.Click += new System.EventHandler(this.mItemDoor1Wing_Click);
      // 
      // mItemDoor2Wing
      // 
      this.mItemDoor2Wing.Index = 1;
      this.mItemDoor2Wing.Text = "two wings";
      this.mItemDoor2Wing.Click += new System.EventHandler(this.mItemDoor2Wing_Click);
      // 
      // mItemDoorSliding
      // 
      this.mItemDoorSliding.Index = 2;
      this.mItemDoorSliding.Text = "sliding";
      this.mItemDoorSliding.Click += new System.EventHandler(this.mItemDoorSliding_Click);
      // 
      // tbarWindow
      // 
      this.tbarWindow.DropDownMenu = this.mnuWindow;
      this.tbarWindow.ImageIndex = 7;
      this.tbarWindow.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
      this.tbarWindow.Tag = frmRoomDesigner.Buttons.Window1Wing;
      this.tbarWindow.ToolTipText = "Draw Window";
      // 
      // mnuWindow
      // 
      this.mnuWindow.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                              this.mItemWindow1Wing,
                                                                              this.mItemWindow2Wing,
                                                                              this.mItemWindowSliding});
      // 
      // mItemWindow1Wing
      // 
      this.mItemWindow1Wing.Index = 0;
      this.mItemWindow1Wing.Text = "one wing";
      this.mItemWindow1Wing.Click += new System.EventHandler(this.mItemWindow1Wing_Click);
      // 
      // mItemWindow2Wing
      // 
      this.mItemWindow2Wing.Index = 1;
      this.mItemWindow2Wing.Text = "two wings";
      this.mItemWindow2Wing.Click += new System.EventHandler(this.mItemWindow2Wing_Click);
      // 
      // mItemWindowSliding
      // 
      this.mItemWindowSliding.Index = 2;
      this.mItemWindowSliding.Text = "sliding";
      this.mItemWindowSliding.Click += new System.EventHandler(this.mItemWindowSliding_Click);
      // 
      // tbarColumn
      // 
      this.tbarColumn.DropDownMenu = this.mnuColumn;
      this.tbarColumn.ImageIndex = 5;
      this.tbarColumn.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
      this.tbarColumn.Tag = frmRoomDesigner.Buttons.RectangularColumn;
      this.tbarColumn.ToolTipText = "Draw Column";
      // 
      // mnuColumn
      // 
      this.mnuColumn.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                              this.mItemColumnRect,
                                                                              this.mItemColumnRound});
      // 
      // mItemColumnRect
      // 
      this.mItemColumnRect.Index = 0;
      this.mItemColumnRect.Text = "Rectangular";
      this.mItemColumnRect.Click += new System.EventHandler(this.mItemColumnRect_Click);
      // 
      // mItemColumnRound
      // 
      this.mItemColumnRound.Index = 1;
      this.mItemColumnRound.Text = "Round";
      this.mItemColumnRound.Click += new System.EventHandler(this.mItemColumnRound_Click);
      // 
      // tbarStairs
      // 
      this.tbarStairs.DropDownMenu = this.mnuStairs;
      this.tbarStairs.ImageIndex = 10;
      this.tbarStairs.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
      this.tbarStairs.Tag = frmRoomDesigner.Buttons.RectangularStairs;
      this.tbarStairs.ToolTipText = "Draw Stairs";
      // 
      // mnuStairs
      // 
      this.mnuStairs.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                              this.mItemStairsRect,
                                                                              this.mItemStairsRound});
      // 
      // mItemStairsRect
      // 
      this.mItemStairsRect.Index = 0;
      this.mItemStairsRect.Text = "Rectangular";
      this.mItemStairsRect.Click += new System.EventHandler(this.mItemStairsRect_Click);
      // 
      // mItemStairsRound
      // 
      this.mItemStairsRound.Index = 1;
      this.mItemStairsRound.Text = "Round";
      this.mItemStairsRound.Click += new System.EventHandler(this.mItemStairsRound_Click);
      // 
      // tbarFireplace
      // 
      this.tbarFireplace.ImageIndex = 8;
      this.tbarFireplace.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
      this.tbarFireplace.Tag = frmRoomDesigner.Buttons.Fireplace;
      this.tbarFireplace.ToolTipText = "Draw Fireplace";
      // 
      // tbarRadiator
      // 
      this.tbarRadiator.ImageIndex = 9;
      this.tbarRadiator.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
      this.tbarRadiator.Tag = frmRoomDesigner.Buttons.Radiator;
      this.tbarRadiator.ToolTipText = "Draw Radiator";
      // 
      // tbarSpace
      // 
      this.tbarSpace.ImageIndex = 4;
      this.tbarSpace.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
      this.tbarSpace.Tag = frmRoomDesigner.Buttons.Space;
      this.tbarSpace.ToolTipText = "Draw Space";
      // 
      // pnlSelectFurniture
      // 
      this.pnlSelectFurniture.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left)));
      this.pnlSelectFurniture.BackColor = System.Drawing.SystemColors.Control;
      this.pnlSelectFurniture.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pnlSelectFurniture.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                     this.grpProperties,
                                                                                     this.treeSelected,
                                                                                     this.labSelected});
      this.pnlSelectFurniture.Location = new System.Drawing.Point(1, 30);
      this.pnlSelectFurniture.Name = "pnlSelectFurniture";
      this.pnlSelectFurniture.Size = new System.Drawing.Size(175, 410);
      this.pnlSelectFurniture.TabIndex = 5;
      // 
      // grpProperties
      // 
      this.grpProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.grpProperties.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                this.labCm5,
                                                                                this.labProp5,
                                                                                this.txtProp5,
                                                                                this.labCm4,
                                                                                this.labProp4,
                                                                                this.txtProp4,
                                                                                this.labCm3,
                                                                                this.labCm2,
                                                                                this.labCm1,
                                                                                this.labProp3,
                                                                                this.txtProp3,
                                                                                this.labProp2,
                                                                                this.txtProp2,
                                                                                this.labProp1,
                                                                                this.txtProp1});
      this.grpProperties.Location = new System.Drawing.Point(18, 248);
      this.grpProperties.Name = "grpProperties";
      this.grpProperties.Size = new System.Drawing.Size(137, 142);
      this.grpProperties.TabIndex = 5;
      this.grpProperties.TabStop = false;
      this.grpProperties.Text = "Properties";
      this.grpProperties.Visible = false;
      // 
      // labCm5
      // 
      this.labCm5.Location = new System.Drawing.Point(107, 114);
      this.labCm5.Name = "labCm5";
      this.labCm5.Size = new System.Drawing.Size(24, 13);
      this.labCm5.TabIndex = 14;
      this.labCm5.Text = "cm";
      // 
      // labProp5
      // 
      this.labProp5.Location = new System.Drawing.Point(8, 113);
      this.labProp5.Name = "labProp5";
      this.labProp5.Size = new System.Drawing.Size(48, 16);
      this.labProp5.TabIndex = 13;
      this.labProp5.Text = "Angle";
      // 
      // txtProp5
      // 
      this.txtProp5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtProp5.Location = new System.Drawing.Point(56, 112);
      this.txtProp5.Name = "txtProp5";
      this.txtProp5.Size = new System.Drawing.Size(48, 20);
      this.txtProp5.TabIndex = 12;
      this.txtProp5.Tag = "0";
      this.txtProp5.Text = "0";
      this.txtProp5.TextChanged += new System.EventHandler(this.txtProp5_TextChanged);
      // 
      // labCm4
      // 
      this.labCm4.Location = new System.Drawing.Point(107, 90);
      this.labCm4.Name = "labCm4";
      this.labCm4.Size = new System.Drawing.Size(24, 13);
      this.labCm4.TabIndex = 11;
      this.labCm4.Text = "cm";
      // 
      // labProp4
      // 
      this.labProp4.Location = new System.Drawing.Point(8, 89);
      this.labProp4.Name = "labProp4";
      this.labProp4.Size = new System.Drawing.Size(48, 16);
      this.labProp4.TabIndex = 10;
      this.labProp4.Text = "Angle";
      // 
      // txtProp4
      // 
      this.txtProp4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtProp4.Location = new System.Drawing.Point(56, 88);
      this.txtProp4.Name = "txtProp4";
      this.txtProp4.Size = new System.Drawing.Size(48, 20);
      this.txtProp4.TabIndex = 9;
      this.txtProp4.Tag = "0";
      this.txtProp4.Text = "0";
      this.txtProp4.TextChanged += new System.EventHandler(this.txtProp4_TextChanged);
      // 
      // labCm3
      // 
      this.labCm3.Location = new System.Drawing.Point(107, 66);
      this.labCm3.Name = "labCm3";
      this.labCm3.Size = new System.Drawing.Size(24, 13);
      this.labCm3.TabIndex = 8;
      this.labCm3.Text = "cm";
      // 
      // labCm2
      // 
      this.labCm2.Location = new System.Drawing.Point(107, 42);
      this.labCm2.Name = "labCm2";
      this.labCm2.Size = new System.Drawing.Size(24, 17);
      this.labCm2.TabIndex = 7;
      this.labCm2.Text = "cm";
      // 
      // labCm1
      // 
      this.labCm1.Location = new System.Drawing.Point(107, 18);
      this.labCm1.Name = "labCm1";
      this.labCm1.Size = new System.Drawing.Size(24, 17);
      this.labCm1.TabIndex = 6;
      this.labCm1.Text = "cm";
      // 
      // labProp3
      // 
      this.labProp3.Location = new System.Drawing.Point(8, 66);
      this.labProp3.Name = "labProp3";
      this.labProp3.Size = new System.Drawing.Size(48, 16);
      this.labProp3.TabIndex = 5;
      this.labProp3.Text = "Depth";
      // 
      // txtProp3
      // 
      this.txtProp3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtProp3.Location = new System.Drawing.Point(56, 64);
      this.txtProp3.Name = "txtProp3";
      this.txtProp3.Size = new System.Drawing.Size(48, 20);
      this.txtProp3.TabIndex = 4;
      this.txtProp3.Tag = "0";
      this.txtProp3.Text = "0";
      this.txtProp3.TextChanged += new System.EventHandler(this.txtProp3_TextChanged);
      // 
      // labProp2
      // 
      this.labProp2.Location = new System.Drawing.Point(8, 42);
      this.labProp2.Name = "labProp2";
      this.labProp2.Size = new System.Drawing.Size(48, 16);
      this.labProp2.TabIndex = 3;
      this.labProp2.Text = "Height";
      // 
      // txtProp2
      // 
      this.txtProp2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtProp2.Location = new System.Drawing.Point(56, 40);
      this.txtProp2.Name = "txtProp2";
      this.txtProp2.Size = new System.Drawing.Size(48, 20);
      this.txtProp2.TabIndex = 2;
      this.txtProp2.Tag = "0";
      this.txtProp2.Text = "0";
      this.txtProp2.TextChanged += new System.EventHandler(this.txtProp2_TextChanged);
      // 
      // labProp1
      // 
      this.labProp1.Location = new System.Drawing.Point(8, 18);
      this.labProp1.Name = "labProp1";
      this.labProp1.Size = new System.Drawing.Size(48, 17);
      this.labProp1.TabIndex = 1;
      this.labProp1.Text = "Width";
      // 
      // txtProp1
      // 
      this.txtProp1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.txtProp1.Location = new System.Drawing.Point(56, 16);
      this.txtProp1.Name = "txtProp1";
      this.txtProp1.Size = new System.Drawing.Size(48, 20);
      this.txtProp1.TabIndex = 0;
      this.txtProp1.Tag = "0";
      this.txtProp1.Text = "0";
      this.txtProp1.TextChanged += new System.EventHandler(this.txtProp1_TextChanged);
      // 
      // treeSelected
      // 
      this.treeSelected.AllowDrop = true;
      this.treeSelected.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left)));
      this.treeSelected.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.treeSelected.ContextMenu = this.mnuFurnitureDropDown;
      this.treeSelected.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
      this.treeSelected.FullRowSelect = true;
      this.treeSelected.HideSelection = false;
      this.treeSelected.ImageList = this.imgListAll;
      this.treeSelected.Location = new System.Drawing.Point(3, 19);
      this.treeSelected.Name = "treeSelected";
      this.treeSelected.ShowPlusMinus = false;
      this.treeSelected.ShowRootLines = false;
      this.treeSelected.Size = new System.Drawing.Size(166, 221);
      this.treeSelected.TabIndex = 3;
      this.treeSelected.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeSelected_MouseDown);
      this.treeSelected.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeSelected_MouseUp);
      this.treeSelected.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeSelected_AfterSelect);
      this.treeSelected.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeSelected_MouseMove);
      // 
      // mnuFurnitureDropDown
      // 
      this.mnuFurnitureDropDown.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                         this.mItemFurnitureDropDownDelete,
                                                                                         this.mItemFurnitureDropDownRemove});
      // 
      // mItemFurnitureDropDownDelete
      // 
      this.mItemFurnitureDropDownDelete.Index = 0;
      this.mItemFurnitureDropDownDelete.Text = "&Delete";
      this.mItemFurnitureDropDownDelete.Click += new System.EventHandler(this.mItemFurnitureDropDownDelete_Click);
      // 
      // mItemFurnitureDropDownRemove
      // 
      this.mItemFurnitureDropDownRemove.Index = 1;
      this.mItemFurnitureDropDownRemove.Text = "&Remove From Plan";
      this.mItemFurnitureDropDownRemove.Click += new System.EventHandler(this.mItemFurnitureDropDownRemove_Click);
      // 
      // imgListAll
      // 
      this.imgListAll.ImageSize = new System.Drawing.Size(20, 20);
      this.imgListAll.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgListAll.ImageStream")));
      this.imgListAll.TransparentColor = System.Drawing.Color.Transparent;
      // 
      // labSelected
      // 
      this.labSelected.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
      this.labSelected.Location = new System.Drawing.Point(2, 2);
      this.labSelected.Name = "labSelected";
      this.labSelected.Size = new System.Drawing.Size(100, 14);
      this.labSelected.TabIndex = 4;
      this.labSelected.Text = "Selected Furniture";
      // 
      // pnlRoomPlan
      // 
      this.pnlRoomPlan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
      this.pnlRoomPlan.AutoScroll = true;
      this.pnlRoomPlan.AutoScrollMargin = new System.Drawing.Size(6, 6);
      this.pnlRoomPlan.BackColor = System.Drawing.SystemColors.ControlDark;
      this.pnlRoomPlan.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pnlRoomPlan.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                              this.picRoomPlan});
      this.pnlRoomPlan.Location = new System.Drawing.Point(182, 30);
      this.pnlRoomPlan.Name = "pnlRoomPlan";
      this.pnlRoomPlan.Size = new System.Drawing.Size(462, 410);
      this.pnlRoomPlan.TabIndex = 6;
      this.pnlRoomPlan.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pnlRoomPlan_MouseUp);
      this.pnlRoomPlan.Paint += new System.Windows.Forms.PaintEventHandler(this.pnlRoomPlan_Paint);
      this.pnlRoomPlan.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pnlRoomPlan_MouseMove);
      this.pnlRoomPlan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlRoomPlan_MouseDown);
      // 
      // picRoomPlan
      // 
      this.picRoomPlan.AllowDrop = true;
      this.picRoomPlan.BackColor = System.Drawing.Color.White;
      this.picRoomPlan.Cursor = System.Windows.Forms.Cursors.Arrow;
      this.picRoomPlan.Location = new System.Drawing.Point(6, 6);
      this.picRoomPlan.Name = "picRoomPlan";
      this.picRoomPlan.Size = new System.Drawing.Size(448, 396);
      this.picRoomPlan.TabIndex = 0;
      this.picRoomPlan.TabStop = false;
      this.picRoomPlan.DragEnter += new System.Windows.Forms.DragEventHandler(this.picRoomPlan_DragEnter);
      this.picRoomPlan.DragLeave += new System.EventHandler(this.picRoomPlan_DragLeave);
      this.picRoomPlan.Paint += new System.Windows.Forms.PaintEventHandler(this.picRoomPlan_Paint);
      this.picRoomPlan.DragDrop += new System.Windows.Forms.DragEventHandler(this.picRoomPlan_DragDrop);
      this.picRoomPlan.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picRoomPlan_MouseUp);
      this.picRoomPlan.DragOver += new System.Windows.Forms.DragEventHandler(this.picRoomPlan_DragOver);
      this.picRoomPlan.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picRoomPlan_MouseMove);
      this.picRoomPlan.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picRoomPlan_MouseDown);
      // 
      // progressBar
      // 
      this.progressBar.Anchor = (((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
      this.progressBar.Location = new System.Drawing.Point(182, 446);
      this.progressBar.Name = "progressBar";
      this.progressBar.Size = new System.Drawing.Size(463, 16);
      this.progressBar.Step = 1;
      this.progressBar.TabIndex = 7;
      this.progressBar.Visible = false;
      // 
      // mnuUseDefaultPatterns
      // 
      this.mnuUseDefaultPatterns.Checked = true;
      this.mnuUseDefaultPatterns.Index = 3;
      this.mnuUseDefaultPatterns.Text = "Use Default Patterns";
      this.mnuUseDefaultPatterns.Click += new System.EventHandler(this.mnuUseDefaultPatterns_Click);
      // 
      // frmRoomDesigner
      // 
      this.AllowDrop = true;
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.ClientSize = new System.Drawing.Size(648, 465);
      this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                  this.tbarButtons,
                                                                  this.progressBar,
                                                                  this.pnlRoomPlan,
                                                                  this.pnlSelectFurniture,
                                                                  this.sbarInfoPanels});
      this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(162)));
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Menu = this.mnuMainMenu;
      this.Name = "frmRoomDesigner";
      this.Text = "Room Designer";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.Closing += new System.ComponentModel.CancelEventHandler(this.frmRoomDesigner_Closing);
      ((System.ComponentModel.ISupportInitialize)(this.sbarPanelXY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.sbarPanelDetails)).EndInit();
      this.pnlSelectFurniture.ResumeLayout(false);
      this.grpProperties.ResumeLayout(false);
      this.pnlRoomPlan.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    [STAThread]
    static void Main()
    {
      // Stores the form in a static field on RoomItem before Application.Run shows it, so the same
      // instance is both reachable there and running the message loop.
      RoomItem.parent = new frmRoomDesigner();
            Application.Run(RoomItem.parent);
    }

    public Room Room {
            get { return room; }
    }

    /// <summary>
    /// Paints eight 4x4 navy squares just outside the picture box, at its corners and edge
    /// midpoints. With the picture at (6,6) and size 448x396, the right-middle square sits at
    /// x=454, y=6+198-2=202.
    /// </summary>
    private void pnlRoomPlan_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
      Graphics g = e.Graphics;
      g.FillRectangle(Brushes.Navy, picRoomPlan.Location.X - 4, picRoomPlan.Location.Y - 4, 4, 4);
      g.FillRectangle(Brushes.Navy, picRoomPlan.Location.X + picRoomPlan.Size.Width / 2 - 2, picRoomPlan.Location.Y - 4, 4, 4);
      g.FillRectangle(Brushes.Navy, picRoomPlan.Right, picRoomPlan.Location.Y - 4, 4, 4);
      g.FillRectangle(Brushes.Navy, picRoomPlan.Location.X - 4, picRoomPlan.Location.Y + picRoomPlan.Size.Height / 2 - 2, 4, 4);
      g.FillRectangle(Brushes.Navy, picRoomPlan.Right, picRoomPlan.Location.Y + picRoomPlan.Size.Height / 2 - 2, 4, 4);
      g.FillRectangle(Brushes.Navy, picRoomPlan.Location.X - 4, picRoomPlan.Bottom, 4, 4);
      g.FillRectangle(Brushes.Navy, picRoomPlan.Location.X + picRoomPlan.Size.Width / 2 - 2, picRoomPlan.Bottom, 4, 4);
      g.FillRectangle(Brushes.Navy, picRoomPlan.Right, picRoomPlan.Bottom, 4, 4);
    }

    /// <summary>
    /// Only three of the painted handles react: right-middle, bottom-middle and bottom-right. Their
    /// hit rectangles use the same formulas as the painted squares, in panel client coordinates.
    /// </summary>
    private void pnlRoomPlan_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      if (new Rectangle(picRoomPlan.Right, picRoomPlan.Location.Y + picRoomPlan.Size.Height / 2 - 2, 4, 4).Contains(e.X, e.Y))
        resizeState = ResizeActions.Right;
      else if (new Rectangle(picRoomPlan.Location.X + picRoomPlan.Size.Width / 2 - 2, picRoomPlan.Bottom, 4, 4).Contains(e.X, e.Y))
        resizeState = ResizeActions.Bottom;
      else if (new Rectangle(picRoomPlan.Right, picRoomPlan.Bottom, 4, 4).Contains(e.X, e.Y))
        resizeState = ResizeActions.BottomRight;
    }

    /// <summary>
    /// Width and height follow the pointer relative to the picture's top-left. For example, with
    /// Left=6 and the mouse at x=500, Width becomes 494. The panel is refreshed so the handles are
    /// repainted at the new edges.
    /// </summary>
    private void pnlRoomPlan_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
      if (resizeState == ResizeActions.Right || resizeState == ResizeActions.BottomRight)
        picRoomPlan.Width = e.X - picRoomPlan.Left;
      if (resizeState == ResizeActions.Bottom || resizeState == ResizeActions.BottomRight)
        picRoomPlan.Height = e.Y - picRoomPlan.Top;
      if (resizeState != ResizeActions.None)
        pnlRoomPlan.Refresh();
    }

    /// <summary>
    /// Ends any resize. ClickLocation is also cleared in case the button is released over the panel
    /// instead of the picture.
    /// </summary>
    private void pnlRoomPlan_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      resizeState = ResizeActions.None;
      ClickLocation = Point.Empty;
    }

    private void picRoomPlan_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
      // Paint the room
      room.Draw2D(e.Graphics);
    }

    /// <summary>
    /// The click point is stored first because picRoomPlan_MouseMove only acts while it is set.
    /// Select and Rotate modes only pick the item under the cursor. Move mode also records the grab
    /// offset. Every other mode creates a new item by type name, such as Buttons.Door1Wing giving
    /// "RoomAndRoomItems.Door1Wing", calls its constructor with no arguments and lets Room place
    /// it. A false result shows the No cursor.
    /// </summary>
    private void picRoomPlan_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      ClickLocation = new Point(e.X, e.Y);
      switch (pressedButton) {
        case Buttons.None:
        case Buttons.Rotate:
          room.SelectOnPlan(ClickLocation);
          break;
        case Buttons.Move:
          if (room.SelectOnPlan(ClickLocation)) {
            xOff = e.X - room.SelectedItemPosition.X;
            yOff = e.Y - room.SelectedItemPosition.Y;
          }
          break;
        default:
          RoomItem item = (RoomItem)RoomItem.GetConstructor("RoomAndRoomItems." + pressedButton).Invoke(null);
          changeCursor(room.CreateOnPlan(item, ClickLocation));
          break;
      }
    }

    /// <summary>
    /// Acts only while a press recorded in picRoomPlan_MouseDown is active. In Move mode the grab
    /// offset is subtracted: a click at (120,80) on an item at (100,60) gives an offset of (20,20),
    /// so a pointer at (150,90) moves the item to (130,70). Each Room call returns whether the
    /// change is valid, and that result sets the cursor.
    /// </summary>
    private void picRoomPlan_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
      if(Point.Empty != ClickLocation){
        bool noErrors;
        switch (pressedButton) {
          case Buttons.Move:
            noErrors = room.MoveSelectedItem(new Point(e.X - xOff, e.Y - yOff));
            changeCursor(noErrors);
            break;
          case Buttons.Rotate:
            noErrors = room.RotateSelectedItem(new Point(e.X, e.Y));
            changeCursor(noErrors);
            break;
          case Buttons.Wall:
          case Buttons.Door1Wing:
          case Buttons.Door2Wing:
          case Buttons.DoorSliding:
          case Buttons.Window1Wing:
          case Buttons.Window2Wing:
          case Buttons.WindowSliding:
          case Buttons.RectangularColumn:
          case Buttons.RoundColumn:
          case Buttons.RectangularStairs:
          case Buttons.RoundStairs:
          case Buttons.Fireplace:
          case Buttons.Radiator:
          case Buttons.Space:
            noErrors = room.ChangeOnPlan(new Point(e.X, e.Y));
            changeCursor(noErrors);
            break;
        }
      }
      // Plan pixel coordinates are shown directly as centimetres, and this is updated on every
      // move, even when no button is held.
      sbarInfoPanels.Panels[0].Text = "X:" + e.X + "cm Y:" + e.Y + "cm";
    }

    /// <summary>
    /// Drawing modes finish the shape being drawn at the release point. Every mode then restores
    /// the normal cursor and clears the offsets and click point, so later moves without a press
    /// change nothing.
    /// </summary>
    private void picRoomPlan_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      switch (pressedButton) {
        case Buttons.Wall:
        case Buttons.Door1Wing:
        case Buttons.Door2Wing:
        case Buttons.DoorSliding:
        case Buttons.Window1Wing:
        case Buttons.Window2Wing:
        case Buttons.WindowSliding:
        case Buttons.RectangularColumn:
        case Buttons.RoundColumn:
        case Buttons.RectangularStairs:
        case Buttons.RoundStairs:
        case Buttons.Fireplace:
        case Buttons.Radiator:
        case Buttons.Space:
          room.CompleteOnPlan (new Point (e.X, e.Y));
          break;
      }
      changeCursor(true);
      yOff = xOff = 0;
      ClickLocation = Point.Empty;
      sbarInfoPanels.Panels[0].Text = "X:" + e.X + "cm Y:" + e.Y + "cm";
    }

    /// <summary>
    /// The payload is the string produced by room.GetDragData in treeSelected_MouseMove, and only
    /// strings with the item namespace prefix are accepted. Drag coordinates are in screen space,
    /// so they are converted to picture-box client space before Room checks the point. The Move or
    /// None effect controls the cursor and whether a drop is allowed.
    /// </summary>
    private void picRoomPlan_DragEnter(object sender, System.Windows.Forms.DragEventArgs e) {
      // Check if data is dragged into picRoomPlan, and if it is text
      if(e.Data.GetDataPresent(typeof(System.String))){
        string itemString = (String)e.Data.GetData(typeof(System.String));

        // Check the dragged data is valid
        const string itemPrefix = "RoomAndRoomItems.";
        if(itemString.StartsWith(itemPrefix)){
          //Reposition mouse, because it was relative to (0,0) not picRoomPlan
          Point newPoint = picRoomPlan.PointToClient(new Point(e.X, e.Y));
          if(room.DragSelectedItem (newPoint))
            e.Effect = DragDropEffects.Move;
          else
            e.Effect = DragDropEffects.None;
        }
        else{
           e.Effect = DragDropEffects.None;
        }
      }
      else{
        e.Effect = DragDropEffects.None;
      }
    }

    /// <summary>
    /// Repeats the DragEnter check on every movement, so validity and the shown item follow the
    /// pointer.
    /// </summary>
    private void picRoomPlan_DragOver(object sender, System.Windows.Forms.DragEventArgs e) {
      // Check if data is dragged into picRoomPlan, and if it is text
      if(e.Data.GetDataPresent(typeof(System.String))){
        string itemString = (String)e.Data.GetData(typeof(System.String));

        //Check the dragged data is valid
        const string itemPrefix = "RoomAndRoomItems.";
        if(itemString.StartsWith(itemPrefix)){
          //Reposition mouse, because it was relative to (0,0) not picRoomPlan
          Point newPoint = picRoomPlan.PointToClient(new Point(e.X, e.Y));
          if(room.DragSelectedItem(newPoint))
            e.Effect = DragDropEffects.Move;
          else
            e.Effect = DragDropEffects.None;
        }
        else{
          e.Effect = DragDropEffects.None;
        }
      }
      else{
        e.Effect = DragDropEffects.None;
      }
    }

    /// <summary>
    /// Hides the preview item when the pointer leaves the plan without dropping.
    /// </summary>
    private void picRoomPlan_DragLeave(object sender, System.EventArgs e) {
       room.HideDraggedItem ();
    }

    /// <summary>
    /// No Room call is made here; only the tree and menu state change. The node selected in
    /// treeSelected_MouseDown is marked green as drawn, and the arrangement navigation is disabled
    /// with the plain title restored, as loading and New Room also do.
    /// </summary>
    private void picRoomPlan_DragDrop(object sender, System.Windows.Forms.DragEventArgs e) {
      treeSelected.SelectedNode.BackColor = Color.LimeGreen;
      mnuPreviousArrangement.Enabled = false;
      mnuNextArrangement.Enabled = false;
      this.Text = "Room Designer";
    }

    /// <summary>
    /// Public so other code can request a repaint; Refresh invalidates the picture box and paints
    /// it at once.
    /// </summary>
    public void RedrawRoomPlan() {
      picRoomPlan.Refresh();
    }

    private void txtProp1_TextChanged(object sender, System.EventArgs e) {
      updateProperty (txtProp1);
    }

    private void txtProp2_TextChanged(object sender, System.EventArgs e) {
      updateProperty (txtProp2);
    }

    private void txtProp3_TextChanged(object sender, System.EventArgs e) {
      updateProperty (txtProp3);
    }

    private void txtProp4_TextChanged(object sender, System.EventArgs e) {
      updateProperty (txtProp4);
    }

    private void txtProp5_TextChanged(object sender, System.EventArgs e) {
      updateProperty (txtProp5);
    }

    /// <summary>
    /// Tag holds the text taken as the baseline, "0" from the designer, and this method does not
    /// change it. Text that parses as an Int32 leads to a room.UpdateSelectedItem call with no
    /// arguments. Text that fails, such as "", "-", "12a" or a value past Int32 range, is replaced
    /// with Tag. That raises TextChanged again, and the second call stops because Text then equals
    /// Tag.
    /// </summary>
    private void updateProperty(TextBox t) {
      if (t.Text != (string) t.Tag) {
        try {
          Convert.ToInt32(t.Text);
          room.UpdateSelectedItem();
        }
        catch {
          t.Text = (string) t.Tag;
        }
      }
    }

    private void treeSelected_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
      // Room receives only the node's position in the tree, so tree order is what links a node to
      // an item.
      room.SelectOnFurnitureList(treeSelected.SelectedNode.Index);
    }

    /// <summary>
    /// Selects the node under the cursor first, so Room's selection is current before
    /// SelectedItemCanBeDragged is checked. The drag box is centred on the press point: with a 4x4
    /// system drag size, a press at (50,30) gives the rectangle (48,28,4,4).
    /// </summary>
    private void treeSelected_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
      TreeNode n = treeSelected.GetNodeAt(e.X, e.Y);
      if (n != null) {
        treeSelected.SelectedNode = n;
        if (room.SelectedItemCanBeDragged()) {
          Size dragSize = SystemInformation.DragSize;
          dragBox = new Rectangle(new Point(e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2), dragSize);
        }
      }
    }

    /// <summary>
    /// A drag starts only with the left button held, a pending drag box and the pointer outside it.
    /// DoDragDrop blocks until the drop or cancel finishes, and clearing dragBox afterwards means
    /// one press starts at most one drag.
    /// </summary>
    private void treeSelected_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
      TreeNode n = treeSelected.SelectedNode;
      if (0 != (e.Button & MouseButtons.Left))
      {
        if (n != null && dragBox != Rectangle.Empty && !dragBox.Contains(e.X, e.Y)) {
           string s = room.GetDragData();
           treeSelected.DoDragDrop(s , DragDropEffects.Move);
           dragBox = Rectangle.Empty;
        }
      }
    }

    private void treeSelected_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) {
      dragBox = Rectangle.Empty;
    }

    /// <summary>
    /// Delete, Flip and Colors act on the selected item once and leave the mode unchanged. Any
    /// other button changes the mode. Selection is dropped only when the mode actually changes. All
    /// other buttons are released, and the clicked one is pushed again so its mode stays visibly
    /// active even when clicked a second time. The four drop-down buttons are never left pushed.
    /// </summary>
    private void tbarButtons_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e) {
      Buttons button = (Buttons)e.Button.Tag;
      if (button == Buttons.Delete) {
        room.DeleteSelectedItem();
      }
      else {
        if (button == Buttons.Flip) {
          room.FlipSelectedItem();
        }
        else {
          if (button == Buttons.Colors) {
            ColorDialog colorDialog = new ColorDialog();
            colorDialog.AllowFullOpen = true;
            colorDialog.ShowHelp = true;
            if (room.AnItemSelected()) {
              // Focus is moved off the tree before the colour dialog opens whenever the tree has
              // it.
              if (treeSelected.Focused) {
                this.grpProperties.Focus();
              }
              colorDialog.Color = room.SelectedItemColor;
              if (colorDialog.ShowDialog() == DialogResult.OK) {
                room.SelectedItemColor = colorDialog.Color;
              }
            }
            colorDialog.Dispose();
          }
          else {
            if (button != pressedButton)
              room.SelectNone();
            for(int index = 0; index < tbarButtons.Buttons.Count; index++){
              if(tbarButtons.Buttons[index] != e.Button)
                tbarButtons.Buttons[index].Pushed = false;
              else{
                 if(e.Button != tbarDoor && e.Button != tbarWindow && e.Button != tbarColumn && e.Button != tbarStairs)
                   e.Button.Pushed = true;
              }
            }
            pressedButton = button;
            changeCursor (true);
          }
        }
      }
    }

    /// <summary>
    /// False is passed when Room reports an invalid action and shows the No cursor. Otherwise the
    /// cursor follows the mode, and all drawing modes share the cross.
    /// </summary>
    private void changeCursor (bool useNormal) {
      if (useNormal) {
        switch (pressedButton){
          case Buttons.None:
            picRoomPlan.Cursor = Cursors.Arrow;
            break;
          case Buttons.Move:
            picRoomPlan.Cursor = Cursors.SizeAll;
            break;
          case Buttons.Rotate:
            picRoomPlan.Cursor = Cursors.Hand;
            break;
          default:
            picRoomPlan.Cursor = Cursors.Cross;
            break;
        }
      }
      else {
        picRoomPlan.Cursor = Cursors.No;
      }
    }

    private void mItemColumnRect_Click(object sender, System.EventArgs e) {
      dropDownMenuClick (Buttons.RectangularColumn);
    }

    private void mItemColumnRound_Click(object sender, System.EventArgs e) {
      dropDownMenuClick (Buttons.RoundColumn);
    }

    private void mItemDoor1Wing_Click(object sender, System.EventArgs e) {
      dropDownMenuClick (Buttons.Door1Wing);
    }

    private void mItemDoor2Wing_Click(object sender, System.EventArgs e) {
      dropDownMenuClick (Buttons.Door2Wing);
    }

    private void mItemDoorSliding_Click(object sender, System.EventArgs e) {
      dropDownMenuClick (Buttons.DoorSliding);
    }

    private void mItemWindow1Wing_Click(object sender, System.EventArgs e) {
      dropDownMenuClick (Buttons.Window1Wing);
    }

    private void mItemWindow2Wing_Click(object sender, System.EventArgs e) {
      dropDownMenuClick (Buttons.Window2Wing);
    }

    private void mItemWindowSliding_Click(object sender, System.EventArgs e) {
      dropDownMenuClick (Buttons.WindowSliding);
    }

    private void mItemStairsRect_Click(object sender, System.EventArgs e) {
      dropDownMenuClick (Buttons.RectangularStairs);
    }

    private void mItemStairsRound_Click(object sender, System.EventArgs e) {
      dropDownMenuClick (Buttons.RoundStairs);
    }

    /// <summary>
    /// Selects a drop-down variant as the mode. Unlike a toolbar click, it always clears the
    /// selection and releases every button, including the drop-down's own. The cross cursor is set
    /// directly, matching what changeCursor(true) gives for any drawing mode.
    /// </summary>
    private void dropDownMenuClick(Buttons clickedButton) {
      room.SelectNone();
      for(int index = 0; index < tbarButtons.Buttons.Count; index++){
        tbarButtons.Buttons[index].Pushed = false;
      }
      picRoomPlan.Cursor = Cursors.Cross;
      pressedButton = clickedButton;
    }

    private void mItemFurnitureDropDownDelete_Click(object sender, System.EventArgs e) {
      room.DeleteSelectedItem();
    }

    /// <summary>
    /// The node stays in the tree but loses the green "drawn" mark that picRoomPlan_DragDrop and
    /// HighlightDrawnFurniture give it, while Room hides the item.
    /// </summary>
    private void mItemFurnitureDropDownRemove_Click(object sender, System.EventArgs e) {
      if (treeSelected.SelectedNode != null)
        treeSelected.SelectedNode.BackColor = Color.White;
      room.HideSelectedItem();
    }

    /// <summary>
    /// Room and designer are replaced together so the designer is not left bound to the old room.
    /// The tree is emptied, but the plan keeps its current size.
    /// </summary>
    private void mnuNewRoom_Click(object sender, System.EventArgs e) {
      room = new Room();
      designer = new Room.Designer(room);
      mnuPreviousArrangement.Enabled = false;
      mnuNextArrangement.Enabled = false;
      treeSelected.Nodes.Clear ();
      this.Text = "Room Designer";
      this.RedrawRoomPlan ();
    }

    /// <summary>
    /// LoadFromFile loads into the existing room object, so the designer stays bound to it. It
    /// returns the saved plan size, with Size.Empty meaning failure. On success the picture takes
    /// that size, and the panel is refreshed so the handles follow.
    /// </summary>
    private void mnuLoadState_Click(object sender, System.EventArgs e) {
      // Get filename
      OpenFileDialog openFileDialog = new OpenFileDialog();
      openFileDialog.Title               = "Load Room State";
      openFileDialog.DefaultExt          = "rdf";
      openFileDialog.Filter              = "Room Designer Files (*.rdf)|*.rdf|All Files (*.*)|*.*";

      // Check if the user has clicked on the Open button
      if(openFileDialog.ShowDialog() == DialogResult.OK){
        // Load Room
        Size plan = room.LoadFromFile(openFileDialog.FileName);
        if(plan != Size.Empty){
          picRoomPlan.Size = plan;
          pnlRoomPlan.Refresh();
          mnuPreviousArrangement.Enabled = false;
          mnuNextArrangement.Enabled = false;
          this.Text = "Room Designer";
        }
        else{
          MessageBox.Show(this.Owner, "Room Designer File is corrupt.", "Room Designer",
            MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }

      // Clean up
      openFileDialog.Dispose();
    }

    /// <summary>
    /// Height is passed before width. When quitting is set by frmRoomDesigner_Closing, a completed
    /// save calls Close again. The Closing handler then sees quitting set and lets the form close.
    /// Cancelling the dialog clears quitting, which keeps the form open.
    /// </summary>
    private void mnuSaveState_Click(object sender, System.EventArgs e) {
      // Get filename
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Title               = "Save Room State";
      saveFileDialog.DefaultExt          = "rdf";
      saveFileDialog.Filter              = "Room Designer Files (*.rdf)|*.rdf|All Files (*.*)|*.*";

      // Check if the user has clicked on the Save button
      if(saveFileDialog.ShowDialog() == DialogResult.OK){
        // Save Room
        room.SaveToFile(saveFileDialog.FileName, picRoomPlan.Height, picRoomPlan.Width);
      }
      else
        quitting = false;

      // Clean up
      saveFileDialog.Dispose();

      if (quitting)
        this.Close();
    }

    /// <summary>
    /// The bitmap takes the picture box's size and is cleared to white, matching the on-screen
    /// background, before Room draws the same 2D plan it paints on screen.
    /// </summary>
    private void mnuSaveBitmap_Click(object sender, System.EventArgs e) {
      // Get filename
      SaveFileDialog saveFileDialog = new SaveFileDialog();
      saveFileDialog.Title               = "Save Room Plan as Bitmap";
      saveFileDialog.DefaultExt          = "bmp";
      saveFileDialog.Filter              = "Bitmap Files (*.bmp)|*.bmp|All Files (*.*)|*.*";

      // Check if the user has clicked on the Save button
      if(saveFileDialog.ShowDialog() == DialogResult.OK){
        // Save Bitmap, with room drawn on it
        Bitmap bmp = new Bitmap(picRoomPlan.Width, picRoomPlan.Height, PixelFormat.Format24bppRgb);
        Graphics g = Graphics.FromImage(bmp);
        g.Clear(Color.White);
        room.Draw2D(g);
        bmp.Save(saveFileDialog.FileName, ImageFormat.Bmp);
        g.Dispose();
        bmp.Dispose();
      }

      saveFileDialog.Dispose();
    }

    private void mnuQuit_Click(object sender, System.EventArgs e) {
      this.Close();
    }

    /// <summary>
    /// No closes without saving, and Cancel keeps the form open. Yes cancels this close and sets
    /// quitting, and the save handler closes the form again after a completed save. A second
    /// Closing call then skips the prompt because quitting is set.
    /// </summary>
    private void frmRoomDesigner_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
      if (!quitting) {
        DialogResult dr = MessageBox.Show(this.Owner, "Do you want to save changes to your room?", 
              "Room Designer", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
        if (dr == DialogResult.Yes) {
          e.Cancel = true;
          quitting = true;
          this.mnuSaveState_Click(sender, new System.EventArgs());
        }
        else {
          if (dr == DialogResult.Cancel) {
            e.Cancel = true;
          }
        }
      }
    }

    /// <summary>
    /// Clears the plan selection before the furniture dialog opens modally.
    /// </summary>
    private void mnuAddFurniture_Click(object sender, System.EventArgs e) {
      room.SelectNone();
      new frmSelectFurniture().ShowDialog ();
    }

    /// <summary>
    /// Any exception from the designer is shown as a message box instead of ending the application.
    /// </summary>
    private void mnuLearnPattern_Click(object sender, System.EventArgs e) {
      try {
        designer.LearnPattern ();
      }
      catch (Exception ex) {
        MessageBox.Show (this.Owner, ex.Message, "Room Designer", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Runs its own loop until the view reports finished or the canvas is disposed. Each pass
    /// draws, refreshes and pumps messages with DoEvents, so this handler does not return while the
    /// 3D window is open, yet the main form still handles events.
    /// </summary>
    private void mnuView3D_Click(object sender, System.EventArgs e) {
      glc = new openGLDrawing.GLCanvas(this.room);
      glc.Icon = this.Icon;
      while((!glc.view.finished) && (!glc.IsDisposed)) {
        glc.view.glDraw();
        glc.Refresh();
        Application.DoEvents ();
      }
      glc.Dispose();
    }

    /// <summary>
    /// Progress goes to the status bar widgets passed in. Next is enabled only when there is more
    /// than one arrangement, and Previous starts disabled. The title shows a 1-based index: with 3
    /// arrangements and CurrentPlacement 0 it reads "Arrangement 1/3". With none, the plain title
    /// is kept.
    /// </summary>
    private void mnuDesign_Click(object sender, System.EventArgs e) {
      try {
        this.Text = "Room Designer";
                designer.Run(mnuUseDefaultPatterns.Checked, sbarInfoPanels, sbarPanelXY, progressBar);
        mnuNextArrangement.Enabled = designer.NumberOfPlacements > 1;
        mnuPreviousArrangement.Enabled = false;
        if (designer.NumberOfPlacements >= 1)
          this.Text = "Room Designer - Arrangement " + (designer.CurrentPlacement + 1).ToString () + "/" + designer.NumberOfPlacements.ToString();
        }
        catch (Exception ex) {
          MessageBox.Show (this.Owner, ex.Message, "Room Designer", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// PreviousPlacement reports whether an earlier arrangement remains. Next is always enabled
    /// after stepping back, because the one just left is ahead.
    /// </summary>
    private void mnuPreviousArrangement_Click(object sender, System.EventArgs e) {
      bool hasPrevious = designer.PreviousPlacement ();
      this.mnuPreviousArrangement.Enabled = hasPrevious;
      this.mnuNextArrangement.Enabled = true;
      this.Text = "Room Designer - Arrangement " + (designer.CurrentPlacement + 1).ToString () + "/" + designer.NumberOfPlacements.ToString();
      this.RedrawRoomPlan ();
    }

    /// <summary>
    /// Mirror of mnuPreviousArrangement_Click: Next follows NextPlacement's result, and Previous is
    /// enabled because an earlier arrangement now exists.
    /// </summary>
    private void mnuNextArrangement_Click(object sender, System.EventArgs e) {
      bool hasNext = designer.NextPlacement ();
      this.mnuNextArrangement.Enabled = hasNext;
      this.mnuPreviousArrangement.Enabled = true;
      this.Text = "Room Designer - Arrangement " + (designer.CurrentPlacement + 1).ToString () + "/" + designer.NumberOfPlacements.ToString();
      this.RedrawRoomPlan ();
    }

        /// <summary>
        /// Only toggles the check mark; mnuDesign_Click reads it when it runs the designer.
        /// </summary>
        private void mnuUseDefaultPatterns_Click(System.Object sender,
                                                 System.EventArgs e) {
            this.mnuUseDefaultPatterns.Checked =
              !this.mnuUseDefaultPatterns.Checked;
        }


        /// <summary>
        /// Property rows are 24 pixels apart (text boxes at y 16, 40, 64, 88 and 112), so each
        /// hidden row removes 24 from the full height of 142: 142-2*24=94. propertyCount skips the
        /// layout work when three rows are already shown, but the group is made visible on every
        /// call.
        /// </summary>
        public void Prepare3Properties() {
      this.grpProperties.Visible = true;
      if (propertyCount != 3) {
        this.grpProperties.Height = 94;
        this.labProp4.Visible = false;
        this.txtProp4.Visible = false;
        this.labCm4.Visible = false;
        this.labProp5.Visible = false;
        this.txtProp5.Visible = false;
        this.labCm5.Visible = false;
        propertyCount = 3;
      }
    }

    /// <summary>
    /// Shows rows 1-4 at height 118, which is 142-24.
    /// </summary>
    public void Prepare4Properties() {
      this.grpProperties.Visible = true;
      if (propertyCount != 4) {
        this.grpProperties.Height = 118;
        this.labProp4.Visible = true;
        this.txtProp4.Visible = true;
        this.labCm4.Visible = true;
        this.labProp5.Visible = false;
        this.txtProp5.Visible = false;
        this.labCm5.Visible = false;
        propertyCount = 4;
      }
    }

    /// <summary>
    /// Restores all five rows and the full height from the designer layout.
    /// </summary>
    public void Prepare5Properties() {
      this.grpProperties.Visible = true;
      if (propertyCount != 5) {
        this.grpProperties.Height = 142;
        this.labProp4.Visible = true;
        this.txtProp4.Visible = true;
        this.labCm4.Visible = true;
        this.labProp5.Visible = true;
        this.txtProp5.Visible = true;
        this.labCm5.Visible = true;
        propertyCount = 5;
      }
    }

    /// <summary>
    /// An empty string also removes the panel's border so the empty second panel does not show. Any
    /// other text is shown with a sunken border.
    /// </summary>
    public void WriteItemDetails(string details) {
      // Manage borders of second status bar panel
      if (details == "")
        this.sbarInfoPanels.Panels [1].BorderStyle = StatusBarPanelBorderStyle.None;
      else
        this.sbarInfoPanels.Panels [1].BorderStyle = StatusBarPanelBorderStyle.Sunken;

      // Write text
      this.sbarInfoPanels.Panels[1].Text = details;
    }

    /// <summary>
    /// The first loop stops at the shorter of the node list and the array. For example, with 5
    /// nodes and a 3-element array, nodes 0-2 follow the flags and the second loop whitens nodes
    /// 3-4. Array entries beyond the node count are ignored.
    /// </summary>
    public void HighlightDrawnFurniture(bool[] drawn) {
      int i;

      // Colour the nodes covered by the drawn array
      for (i = 0; ((treeSelected.Nodes.Count > i) && (i < drawn.Length)); i++) {
        treeSelected.Nodes[i].BackColor =
          drawn [i] ? Color.LimeGreen : Color.White;
      }

      // Reset the rest of the nodes
      for ( ; i < treeSelected.Nodes.Count; i++) {
        treeSelected.Nodes[i].BackColor = Color.White;
      }
    }
  }
}
