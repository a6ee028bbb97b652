/*
 * Defines two pieces of room furniture, a sofa and a stool, each drawing itself as a flat plan
 * view with GDI+ and as a solid model with OpenGL. Both methods read the four corner points P1 to
 * P4 from the base class. The plan view draws directly in those pixel coordinates. The 3D view
 * maps each point to scene units by subtracting 222 from X and 197 from Y and dividing by 200, and
 * it divides the item's height by 200. Plan X becomes GL X, plan Y becomes GL Z, and height
 * becomes GL Y. The 3D methods read textures and, for the stool, a quadric from the shared parent
 * view, so that view must be set up before either item is drawn.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using CsGL.OpenGL;

namespace RoomAndRoomItems
{
    /// <summary>
    /// Rectangular item drawn as a seat flanked by two arms, with a back along the P4–P3 edge.
    /// </summary>
    public class Sofa : RectangularRoomItem
    {
        /// <summary>
        /// Default size is 160 wide, 85 deep and 85 high, in the same units as the width, depth and
        /// height fields.
        /// </summary>
        public Sofa() : base()
        {
            this.width = 160;
            this.depth = 85;
            this.height = 85;
            this.Color = Color.Salmon;
        }

        /// <summary>
        /// Paints the whole footprint with a dotted hatch, then overlays the two arms and the back
        /// with a coarser hatch. It then draws the outline and cushion lines and finally the corner
        /// handles, so each later step paints over the earlier ones.
        /// </summary>
        protected override void __Draw2D(Graphics g)
        {
            HatchBrush brush = new HatchBrush(HatchStyle.DottedDiamond, Color.Black, this.Color);
            HatchBrush brushx = new HatchBrush(HatchStyle.OutlinedDiamond, Color.Black, this.Color);
            Pen pen = new Pen(Brushes.Black, 1);

            Point[] p = { P1, P2, P3, P4 };
            // pr1 lies one sixth of the way from P1 to P2, pr2 one sixth from P2 back toward P1,
            // and pr3 at the midpoint; with P1=(0,0) and P2=(0,60) they are (0,10), (0,50) and
            // (0,30). Integer division truncates, so odd sizes can shift these points by a pixel.
            Point pr1 = new Point((5 * P1.X + P2.X) / 6, (5 * P1.Y + P2.Y) / 6);
            Point pr2 = new Point((5 * P2.X + P1.X) / 6, (5 * P2.Y + P1.Y) / 6);
            Point pr3 = new Point((P1.X + P2.X) / 2, (P1.Y + P2.Y) / 2);

            // pr4 and pr5 sit one fifth of the way in from the P4–P3 edge, which marks the back as
            // a band one fifth of the depth. pr6, pr7 and pr8 then divide the pr4–pr5 line in the
            // same sixths and half as pr1, pr2 and pr3 divide P1–P2.
            Point pr4 = new Point((4 * P4.X + P1.X) / 5, (4 * P4.Y + P1.Y) / 5);
            Point pr5 = new Point((4 * P3.X + P2.X) / 5, (4 * P3.Y + P2.Y) / 5);
            Point pr6 = new Point((5 * pr4.X + pr5.X) / 6, (5 * pr4.Y + pr5.Y) / 6);
            Point pr7 = new Point((5 * pr5.X + pr4.X) / 6, (5 * pr5.Y + pr4.Y) / 6);
            Point pr8 = new Point((pr4.X + pr5.X) / 2, (pr4.Y + pr5.Y) / 2);

            // px1 and px2 are the arms, each one sixth of the length wide and running from the
            // P1–P2 edge to the back line. px3 is the back band along the P4–P3 edge.
            Point[] px1 = { P1, pr1, pr6, pr4 };
            Point[] px2 = { P2, pr5, pr7, pr2 };
            Point[] px3 = { P4, P3, pr5, pr4 };

            // The full body is filled first so the three overlay polygons cover it; outlines come
            // after every fill so no fill hides them.
            g.FillPolygon(brush, p);
            g.FillPolygon(brushx, px1);
            g.FillPolygon(brushx, px2);
            g.FillPolygon(brushx, px3);

            g.DrawPolygon(pen, p);
            g.DrawLine(pen, pr4, pr5);
            g.DrawLine(pen, pr1, pr6);
            g.DrawLine(pen, pr2, pr7);
            // The line from pr3 to pr8 splits the seat between the arms into two cushions.
            g.DrawLine(pen, pr3, pr8);

            // Selected items get solid 7x7 handles centred on each corner. Unselected items get
            // 6x6 outlines, which with a 1-pixel pen cover the same 7-pixel span.
            if (Selected)
            {
                g.FillRectangle(Brushes.Black, p[0].X - 3, p[0].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, p[1].X - 3, p[1].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, p[2].X - 3, p[2].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, p[3].X - 3, p[3].Y - 3, 7, 7);
            }
            else
            {
                g.DrawRectangle(pen, p[0].X - 3, p[0].Y - 3, 6, 6);
                g.DrawRectangle(pen, p[1].X - 3, p[1].Y - 3, 6, 6);
                g.DrawRectangle(pen, p[2].X - 3, p[2].Y - 3, 6, 6);
                g.DrawRectangle(pen, p[3].X - 3, p[3].Y - 3, 6, 6);
            }
            // The brushes and pen are created on every call and released here at the end.
            brush.Dispose();
            brushx.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// Builds the sofa from textured quads. The seat is a block up to half the height, each arm
        /// is a block up to three quarters, and the back is a block up to the full height. The
        /// corner splits match the plan view, so prlt, prld, prut, prud, prit and prid equal pr1,
        /// pr2, pr4, pr5, pr6 and pr7 there.
        /// </summary>
        protected override void __Draw3D()
        {
            Point prlt = new Point((P2.X + 5 * P1.X) / 6, (P2.Y + 5 * P1.Y) / 6);
            Point prld = new Point((P1.X + 5 * P2.X) / 6, (P1.Y + 5 * P2.Y) / 6);
            Point prut = new Point((P1.X + 4 * P4.X) / 5, (P1.Y + 4 * P4.Y) / 5);
            Point prud = new Point((P2.X + 4 * P3.X) / 5, (P2.Y + 4 * P3.Y) / 5);
            Point prit = new Point((prud.X + 5 * prut.X) / 6, (prud.Y + 5 * prut.Y) / 6);
            Point prid = new Point((prut.X + 5 * prud.X) / 6, (prut.Y + 5 * prud.Y) / 6);

            double ltX, ltZ, ldX, ldZ, udX, udZ, utX, utZ, ldtX, ldtZ, lddX, lddZ, uttX, uttZ, utiX, utiZ, udiX, udiZ, uddX, uddZ;
            double height2;
            // Each plan point becomes scene X and Z; for example P1=(422,397) maps to X=1.0,
            // Z=1.0. The default height of 85 gives height2=0.425, so the seat top is at 0.2125
            // and the arm tops are at 0.31875.
            ltX = (P1.X - 222.0) / 200.0;
            ltZ = (P1.Y - 197.0) / 200.0;
            ldX = (P2.X - 222.0) / 200.0;
            ldZ = (P2.Y - 197.0) / 200.0;
            udX = (P3.X - 222.0) / 200.0;
            udZ = (P3.Y - 197.0) / 200.0;
            utX = (P4.X - 222.0) / 200.0;
            utZ = (P4.Y - 197.0) / 200.0;

            ldtX = (prlt.X - 222.0) / 200.0;
            ldtZ = (prlt.Y - 197.0) / 200.0;
            lddX = (prld.X - 222.0) / 200.0;
            lddZ = (prld.Y - 197.0) / 200.0;
            uttX = (prut.X - 222.0) / 200.0;
            uttZ = (prut.Y - 197.0) / 200.0;
            utiX = (prit.X - 222.0) / 200.0;
            utiZ = (prit.Y - 197.0) / 200.0;
            udiX = (prid.X - 222.0) / 200.0;
            udiZ = (prid.Y - 197.0) / 200.0;
            uddX = (prud.X - 222.0) / 200.0;
            uddZ = (prud.Y - 197.0) / 200.0;
            height2 = this.height / 200.0;


            // Texture slot 6 of the parent view is bound once for every face below. The 0–255
            // colour channels are scaled to the 0–1 range that glColor3f expects.
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[6]);
            OpenGL.glColor3f(this.Color.R / 255f, this.Color.G / 255f, this.Color.B / 255f);

            // Front face of the seat, standing on the P1–P2 edge between the two arms.
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)ldtX, 0.0f, (float)ldtZ);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)lddX, 0.0f, (float)lddZ);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)lddX, (float)height2 / 2, (float)lddZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)ldtX, (float)height2 / 2, (float)ldtZ);
            OpenGL.glEnd();

            // Top of the seat at half height, reaching from the front edge back to the inner line
            // of the back.
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)ldtX, (float)height2 / 2, (float)ldtZ);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)lddX, (float)height2 / 2, (float)lddZ);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)udiX, (float)height2 / 2, (float)udiZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)utiX, (float)height2 / 2, (float)utiZ);
            OpenGL.glEnd();

            // First arm: outer side along the P4–P1 edge, then the inner side facing the seat,
            // then its top at three quarters height.
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)uttX, 0.0f, (float)uttZ);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)ltX, 0.0f, (float)ltZ);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)ltX, (float)(3 * height2) / 4, (float)ltZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)uttX, (float)(3 * height2) / 4, (float)uttZ);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)utiX, 0.0f, (float)utiZ);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)ldtX, 0.0f, (float)ldtZ);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)ldtX, (float)(3 * height2) / 4, (float)ldtZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)utiX, (float)(3 * height2) / 4, (float)utiZ);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)uttX, (float)(3 * height2) / 4, (float)uttZ);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)ltX, (float)(3 * height2) / 4, (float)ltZ);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)ldtX, (float)(3 * height2) / 4, (float)ldtZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)utiX, (float)(3 * height2) / 4, (float)utiZ);
            OpenGL.glEnd();

            // Front face of the first arm. Only a quarter of the texture width is mapped onto this
            // narrow face, as on the other narrow faces below.
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)ltX, 0.0f, (float)ltZ);
            OpenGL.glTexCoord2f(0.25f, 0.0f);
            OpenGL.glVertex3f((float)ldtX, 0.0f, (float)ldtZ);
            OpenGL.glTexCoord2f(0.25f, 1.0f);
            OpenGL.glVertex3f((float)ldtX, (float)(3 * height2) / 4, (float)ldtZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)ltX, (float)(3 * height2) / 4, (float)ltZ);
            OpenGL.glEnd();

            // Second arm, built the same way along the P2–P3 edge: inner side, outer side, top and
            // front.
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)udiX, 0.0f, (float)udiZ);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)lddX, 0.0f, (float)lddZ);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)lddX, (float)(3 * height2) / 4, (float)lddZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)udiX, (float)(3 * height2) / 4, (float)udiZ);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)ldX, 0.0f, (float)ldZ);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)uddX, 0.0f, (float)uddZ);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)uddX, (float)(3 * height2) / 4, (float)uddZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)ldX, (float)(3 * height2) / 4, (float)ldZ);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)udiX, (float)(3 * height2) / 4, (float)udiZ);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)lddX, (float)(3 * height2) / 4, (float)lddZ);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)ldX, (float)(3 * height2) / 4, (float)ldZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)uddX, (float)(3 * height2) / 4, (float)uddZ);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)lddX, 0.0f, (float)lddZ);
            OpenGL.glTexCoord2f(0.25f, 0.0f);
            OpenGL.glVertex3f((float)ldX, 0.0f, (float)ldZ);
            OpenGL.glTexCoord2f(0.25f, 1.0f);
            OpenGL.glVertex3f((float)ldX, (float)(3 * height2) / 4, (float)ldZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)lddX, (float)(3 * height2) / 4, (float)lddZ);
            OpenGL.glEnd();

            // Back block: top at full height, front face toward the seat, rear face on the P4–P3
            // edge, and then its two short ends. The top maps only a quarter of the texture height
            // across the back's thin depth.
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)uttX, (float)height2, (float)uttZ);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)uddX, (float)height2, (float)uddZ);
            OpenGL.glTexCoord2f(1.0f, 0.25f);
            OpenGL.glVertex3f((float)udX, (float)height2, (float)udZ);
            OpenGL.glTexCoord2f(0.0f, 0.25f);
            OpenGL.glVertex3f((float)utX, (float)height2, (float)utZ);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)uttX, 0.0f, (float)uttZ);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)uddX, 0.0f, (float)uddZ);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)uddX, (float)height2, (float)uddZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)uttX, (float)height2, (float)uttZ);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)utX, 0.0f, (float)utZ);
            OpenGL.glTexCoord2f(1.0f, 0.0f);
            OpenGL.glVertex3f((float)udX, 0.0f, (float)udZ);
            OpenGL.glTexCoord2f(1.0f, 1.0f);
            OpenGL.glVertex3f((float)udX, (float)height2, (float)udZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)utX, (float)height2, (float)utZ);
            OpenGL.glEnd();
            
            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)uddX, 0.0f, (float)uddZ);
            OpenGL.glTexCoord2f(0.25f, 0.0f);
            OpenGL.glVertex3f((float)udX, 0.0f, (float)udZ);
            OpenGL.glTexCoord2f(0.25f, 1.0f);
            OpenGL.glVertex3f((float)udX, (float)height2, (float)udZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)uddX, (float)height2, (float)uddZ);
            OpenGL.glEnd();

            OpenGL.glBegin(OpenGL.GL_POLYGON);
            OpenGL.glTexCoord2f(0.0f, 0.0f);
            OpenGL.glVertex3f((float)utX, 0.0f, (float)utZ);
            OpenGL.glTexCoord2f(0.25f, 0.0f);
            OpenGL.glVertex3f((float)uttX, 0.0f, (float)uttZ);
            OpenGL.glTexCoord2f(0.25f, 1.0f);
            OpenGL.glVertex3f((float)uttX, (float)height2, (float)uttZ);
            OpenGL.glTexCoord2f(0.0f, 1.0f);
            OpenGL.glVertex3f((float)utX, (float)height2, (float)utZ);
            OpenGL.glEnd();

        }
    }

    /// <summary>
    /// Round item drawn in plan as a circle inside its square footprint, and in 3D as a seat disc
    /// on a post with a base.
    /// </summary>
    public class Stool : RoundRoomItem
    {
        /// <summary>
        /// Default size is 30 by 30 with a height of 60.
        /// </summary>
        public Stool()
            : base()
        {
            this.width = 30;
            this.depth = 30;
            this.height = 60;
            this.Color = Color.LightSalmon;
        }

        /// <summary>
        /// The circle's radius is width/2 with integer division, so depth is ignored and an odd
        /// width loses half a pixel. The circle is centred on the midpoint of the P1–P3 diagonal;
        /// with the default width it has a radius of 15.
        /// </summary>
        protected override void __Draw2D(Graphics g)
        {
            HatchBrush brush = new HatchBrush(HatchStyle.OutlinedDiamond, Color.Black, this.Color);
            Pen pen = new Pen(Brushes.Black, 1);

            Point[] p = { P1, P2, P3, P4 };
            int r = width / 2;
            Point prp = new Point((p[0].X + p[2].X) / 2, (p[0].Y + p[2].Y) / 2);
            g.FillEllipse(brush, prp.X - r, prp.Y - r, 2 * r, 2 * r);
            g.DrawEllipse(pen, prp.X - r, prp.Y - r, 2 * r, 2 * r);

            // The pen becomes dashed only after the circle is drawn. This makes the square outline
            // and the unselected handles dashed while the circle's edge stays solid.
            pen.DashStyle = DashStyle.Dash;
            g.DrawPolygon(pen, p);

            if (Selected)
            {
                g.FillRectangle(Brushes.Black, p[0].X - 3, p[0].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, p[1].X - 3, p[1].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, p[2].X - 3, p[2].Y - 3, 7, 7);
                g.FillRectangle(Brushes.Black, p[3].X - 3, p[3].Y - 3, 7, 7);
            }
            else
            {
                g.DrawRectangle(pen, p[0].X - 3, p[0].Y - 3, 6, 6);
                g.DrawRectangle(pen, p[1].X - 3, p[1].Y - 3, 6, 6);
                g.DrawRectangle(pen, p[2].X - 3, p[2].Y - 3, 6, 6);
                g.DrawRectangle(pen, p[3].X - 3, p[3].Y - 3, 6, 6);
            }
            brush.Dispose();
            pen.Dispose();
        }

        /// <summary>
        /// r is the radius in scene units, (width/2)/200, and h is the height; the defaults give
        /// r=0.075 and h=0.3. The centre is the mapped midpoint of the P1–P3 diagonal. Each part is
        /// drawn by translating to its top, rotating 90 degrees about X so the GLU cylinder's +Z
        /// axis points straight down, and drawing. The exact inverse rotation and translation then
        /// follow in reverse order, which restores the modelview matrix without a push or pop. Any
        /// change to one step must be mirrored in its undo, or every later item will be drawn
        /// offset.
        /// </summary>
        protected override void __Draw3D()
        {
            double x1, x2, z1, z2;
            float r, h;
            x1 = (P1.X - 222.0) / 200.0;
            z1 = (P1.Y - 197.0) / 200.0;
            x2 = (P3.X - 222.0) / 200.0;
            z2 = (P3.Y - 197.0) / 200.0;
            r = width / 400.0f;
            h = height / 200.0f;

            // Uses texture slot 0 of the parent view, and the parent's shared quadric for all GLU
            // shapes.
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, RoomItem.parent.glc.view.texture[0]);
            OpenGL.glColor3f((float)this.Color.R / 255, (float)this.Color.G / 255, (float)this.Color.B / 255);

            OpenGL.glTranslatef((float)(x1 + x2) / 2, h, (float)(z1 + z2) / 2);
            OpenGL.glRotatef(90, 1.0f, 0, 0);
            // Seat rim: a cylinder of radius r running from height h down to 7h/8, with 32 slices
            // and 32 stacks.
            GLU.gluCylinder(RoomItem.parent.glc.view.quadratic, r, r, h / 8.0f, 32, 32);

            OpenGL.glRotatef(-90, 1.0f, 0, 0);
            OpenGL.glTranslatef((float)-(x1 + x2) / 2, -h, (float)-(z1 + z2) / 2);
            OpenGL.glTranslatef((float)(x1 + x2) / 2, h, (float)(z1 + z2) / 2);
            OpenGL.glRotatef(90, 1.0f, 0, 0);
            // Top cap of the seat, a disc of radius r at height h.
            GLU.gluDisk(RoomItem.parent.glc.view.quadratic, 0, r, 32, 32);

            OpenGL.glRotatef(-90, 1.0f, 0, 0);
            OpenGL.glTranslatef((float)-(x1 + x2) / 2, -h, (float)-(z1 + z2) / 2);
            OpenGL.glTranslatef((float)(x1 + x2) / 2, h - h / 8.0f, (float)(z1 + z2) / 2);
            OpenGL.glRotatef(90, 1.0f, 0, 0);
            // Post of radius r/4 running from the seat's underside at 7h/8 down to the floor.
            GLU.gluCylinder(RoomItem.parent.glc.view.quadratic, r / 4, r / 4, h - h / 8.0f, 32, 32);

            OpenGL.glRotatef(-90, 1.0f, 0, 0);
            OpenGL.glTranslatef((float)-(x1 + x2) / 2, -(h - h / 8.0f), (float)-(z1 + z2) / 2);

            OpenGL.glTranslatef((float)(x1 + x2) / 2, h / 2.0f / 4, (float)(z1 + z2) / 2);
            OpenGL.glRotatef(90, 1.0f, 0, 0);
            // Base of radius r/2 running from height h/8 down to the floor.
            GLU.gluCylinder(RoomItem.parent.glc.view.quadratic, r / 2, r / 2, h / 2.0f / 4, 32, 32);


            // The last undo returns the matrix to the state it had when the method began.
            OpenGL.glRotatef(-90, 1.0f, 0, 0);
            OpenGL.glTranslatef((float)-(x1 + x2) / 2, -h / 2.0f / 4, (float)-(z1 + z2) / 2);
        }
    }
}
