/*
 * Renders a grid of components into the bitmap held by a picture box, and overlays hover marks for
 * the editing tools. Every public method first calls Draw, which clears the bitmap and repaints
 * the rows, cells, rails and ORs. The two selection methods then draw their mark on the Graphics
 * that Draw returns, and every method finishes by refreshing the control. Because each call starts
 * from a clean repaint, a mark lasts only until the next call. Update_Debug turns board values
 * into a list of highlighted cells and OR indices, which Draw and DrawCell use to pick highlight
 * pens, and passes the values on for timer and counter counts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Seqduino.Core;

namespace Seqduino
{
    /// <summary>
    /// 盤面の描画クラス
    /// Draws the grid into the picture box's bitmap: row numbers and the left rail in the header,
    /// the right rail on the last column's right edge, each cell's symbol with its name above and
    /// its comment below, and each OR as a vertical line on the right edge of its from cell.
    /// </summary>
    class DrawingComponent
    {
        /// <summary>
        /// 削除ツールで指している対象
        /// IsOR is 0 for a part, 1 for the OR wire at index or, and -1 for nothing.
        /// </summary>
        public class DeleteIndexResult
        {
            public int IsOR = -1;
            /// <summary>
            /// This field is set only when an OR is hit; a part hit sets just IsOR to 0.
            /// </summary>
            public int or = -1;
        }

        /// <summary>
        /// The constructor gives it a bitmap sized to the control at that moment; Draw paints into
        /// pic.Image, so anything beyond the bitmap's size is clipped.
        /// </summary>
        PictureBox pic;
        /// <summary>
        /// Pixel size of one cell; cell (row, column) starts at x = HeaderWidth + column * Width
        /// and y = row * Height.
        /// </summary>
        public Size UnitSize;
        /// <summary>
        /// Left margin that holds the row numbers; the left rail is drawn at this x, and points
        /// left of it are off the grid.
        /// </summary>
        public int HeaderWidth = 40;
        /// <summary>
        /// Extra pixels that the dotted row lines run past the right rail; at 0 they end at the
        /// rail.
        /// </summary>
        public int TaleWidth = 0;
        public ColorManager cm = new ColorManager();
        ThickenessManager tm = new ThickenessManager();
        Font font = new Font(FontFamily.GenericSansSerif, 9f);
        /// <summary>
        /// Centres each string horizontally on the given x; used for the coil letter, names and
        /// comments.
        /// </summary>
        StringFormat center = new StringFormat() { Alignment = StringAlignment.Center };

        public DrawingComponent(PictureBox _pic, Size unit_size)
        {
            pic = _pic;
            UnitSize = unit_size;
            pic.Image = new Bitmap(pic.Width, pic.Height);
        }

        public void Update(List<List<Component>> com, List<ORList_Index> or)
        {
            // No mark is drawn, so the Graphics from Draw is disposed at once. Refresh is needed
            // because changing the bitmap alone does not repaint the control.
            Draw(com, or, null, null, null).Dispose();
            pic.Refresh();
        }

        /// <summary>
        /// Marks the cell under pt, or in OR mode the right edge of that cell down to the next
        /// row. A point off the grid marks nothing.
        /// </summary>
        public void DrawSelectingBox(List<List<Component>> com, Point pt, List<ORList_Index> or, bool IsOrMode, bool IsError)
        {
            // Draw repaints the whole diagram first, which erases the last mark; the new mark goes
            // on that same Graphics before both are disposed.
            using (Graphics g = Draw(com, or, null, null, null))
            using (Pen pen = new Pen(IsError ? cm.ErrorSelection : cm.Selection, tm.Selection))
            {
                RowColumn rc = RowColumn.getIndex(pt, HeaderWidth, UnitSize);
                if (IsOnGrid(com, pt, rc))
                {
                    if (IsOrMode)
                    {
                        // An OR needs a row below it, so nothing is marked in the last row.
                        if (rc.row + 1 < com.Count)
                        {
                            DrawOr(g, pen, new ORList_Index(rc, new RowColumn(rc.row + 1, rc.column), -1));
                        }
                    }
                    else
                    {
                        // The box is inset by 3 pixels so it sits inside the cell. For example,
                        // with UnitSize 60x40 and HeaderWidth 40, cell (1,2) is (160,40,60,40) and
                        // the box is (163,43,54,34).
                        g.DrawRectangle(pen, Rectangle.Inflate(CellRect(rc), -3, -3));
                    }
                }
            }
            pic.Refresh();
        }

        /// <summary>
        /// Marks the OR wire near pt, else the part under pt, and tells which one a click deletes.
        /// </summary>
        public DeleteIndexResult DrawSelectingBoxDelete(List<List<Component>> com, Point pt, List<ORList_Index> or)
        {
            DeleteIndexResult ret = new DeleteIndexResult();
            using (Graphics g = Draw(com, or, null, null, null))
            using (Pen pen = new Pen(cm.Selection, tm.Selection))
            {
                RowColumn rc = RowColumn.getIndex(pt, HeaderWidth, UnitSize);
                // ORs are tested before parts, and the first match in list order wins, so a point
                // on a wire over a part picks the wire.
                for (int i = 0; i < or.Count; i++)
                {
                    int x = HeaderWidth + (or[i].from.column + 1) * UnitSize.Width;
                    int y1 = MidY(or[i].from.row);
                    int y2 = MidY(or[i].to.row);
                    // A hit needs pt within Width/10 pixels of the wire and between the two row
                    // middles, in either order. For example, with Width 60, Height 40, HeaderWidth
                    // 40 and an OR from (0,1) to (2,1): x = 160 and y runs from 20 to 100, so
                    // (164,70) hits because 4 <= 6.
                    if (Math.Abs(pt.X - x) <= UnitSize.Width / 10 && pt.Y >= Math.Min(y1, y2) && pt.Y <= Math.Max(y1, y2))
                    {
                        DrawOr(g, pen, or[i]);
                        ret.IsOR = 1;
                        ret.or = i;
                        break;
                    }
                }
                // An empty (None) cell has no part to delete, so it stays unmarked and IsOR stays
                // -1.
                if (ret.IsOR == -1 && IsOnGrid(com, pt, rc) && com[rc.row][rc.column].type != Components.None)
                {
                    g.DrawRectangle(pen, Rectangle.Inflate(CellRect(rc), -3, -3));
                    ret.IsOR = 0;
                }
            }
            pic.Refresh();
            return ret;
        }

        /// <summary>
        /// values are the board's (name, value) pairs. A part whose value is not 0 is drawn in the
        /// selected colours with the wires and ORs on the net its right terminal feeds, and a timer
        /// or counter shows its count, reported under "_" + name.
        /// </summary>
        public void Update_Debug(List<List<Component>> com, List<ORList_Index> or, List<(string, int)> values, NetListGenerator ng)
        {
            // A repeated name keeps its last value.
            Dictionary<string, int> dic = new Dictionary<string, int>();
            foreach (var v in values)
            {
                dic[v.Item1] = v.Item2;
            }

            List<RowColumn> live = new List<RowColumn>();
            List<int> live_or = new List<int>();
            for (int i = 0; i < com.Count; i++)
            {
                for (int j = 0; j < com[i].Count; j++)
                {
                    int value;
                    // Wires have no value of their own and light up only through a live part's
                    // net. A cell whose name is missing from values, or whose value is 0, stays
                    // unlit.
                    if (com[i][j].type == Components.wire || !dic.TryGetValue(com[i][j].name, out value) || value == 0)
                    {
                        continue;
                    }
                    live.Add(new RowColumn(i, j));

                    int index;
                    // Without ng or its map, the part lights up alone.
                    if (ng != null && ng.RowColumnToCT_Include_Wire != null && ng.RowColumnToCT_Include_Wire.TryGetValue(new RowColumn(i, j), out index))
                    {
                        List<RowColumn> wires = ng.nodeNameToWire[ng.CT_Include_Wire[index].right];
                        // A null entry adds nothing.
                        if (wires != null)
                        {
                            live.AddRange(wires);
                        }
                        List<int> ors = ng.nodeNameToOrWire[ng.CT_Include_Wire[index].right];
                        if (ors != null)
                        {
                            live_or.AddRange(ors);
                        }
                    }
                }
            }

            // live may hold the same cell more than once; Draw only tests membership.
            Draw(com, or, dic, live, live_or).Dispose();
            pic.Refresh();
        }

        /// <summary>
        /// Rows may differ in length, so the column is checked against the hit row's own count; a
        /// pt.X below HeaderWidth falls in the header.
        /// </summary>
        bool IsOnGrid(List<List<Component>> com, Point pt, RowColumn rc)
        {
            return pt.X >= HeaderWidth && pt.Y >= 0 && rc.row < com.Count && rc.column < com[rc.row].Count;
        }

        Rectangle CellRect(RowColumn rc)
        {
            return new Rectangle(HeaderWidth + rc.column * UnitSize.Width, rc.row * UnitSize.Height, UnitSize.Width, UnitSize.Height);
        }

        int MidY(int row)
        {
            // Returns the middle of a row; for example, row 2 with Height 40 gives 100. It is used
            // for row numbers, OR ends and hit tests.
            return row * UnitSize.Height + UnitSize.Height / 2;
        }

        void DrawOr(Graphics g, Pen pen, ORList_Index o)
        {
            // to supplies only the end row; its column is not used.
            int x = HeaderWidth + (o.from.column + 1) * UnitSize.Width;
            g.DrawLine(pen, x, MidY(o.from.row), x, MidY(o.to.row));
        }

        /// <summary>
        /// Draws the whole diagram and returns the graphics of the bitmap for the marks.
        /// </summary>
        Graphics Draw(List<List<Component>> com, List<ORList_Index> or, Dictionary<string, int> values, List<RowColumn> live, List<int> live_or)
        {
            // The Graphics is returned undisposed, and each caller disposes it. Clear wipes any
            // marks left by earlier calls.
            Graphics g = Graphics.FromImage(pic.Image);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.Clear(cm.Bkgnd);

            // com must hold at least one row, because the right rail's x comes from row 0's
            // length; for example, HeaderWidth 40 and 8 columns of 60 give 520.
            int right = HeaderWidth + UnitSize.Width * com[0].Count;
            int bottom = UnitSize.Height * com.Count;
            using (Pen header = new Pen(cm.Header) { DashStyle = DashStyle.Dot })
            using (Brush header_text = new SolidBrush(cm.Header))
            using (Pen wire = new Pen(cm.Wire, tm.Wire))
            using (Pen wire_select = new Pen(cm.Wire_Select, tm.Component_Select))
            {
                for (int i = 0; i < com.Count; i++)
                {
                    // The dotted divider lies on the last pixel row of each row, (i + 1) * Height
                    // - 1, which is 39 and 79 for Height 40.
                    g.DrawLine(header, 0, (i + 1) * UnitSize.Height - 1, right + TaleWidth, (i + 1) * UnitSize.Height - 1);
                    g.DrawString((i + 1).ToString(), font, header_text, 4, MidY(i) - font.Height / 2);

                    for (int j = 0; j < com[i].Count; j++)
                    {
                        RowColumn rc = new RowColumn(i, j);
                        // live is null outside Update_Debug, so every cell then draws in normal
                        // colours.
                        DrawCell(g, com[i][j], CellRect(rc), live != null && live.Contains(rc), values);
                    }
                }
                // Rails and ORs are drawn after the cells so they lie on top of the cell wires.
                g.DrawLine(wire, HeaderWidth, 0, HeaderWidth, bottom);
                // The rail is shifted left by half its pen width so its whole width falls inside
                // the last column instead of straddling the edge.
                g.DrawLine(wire, right - tm.Wire / 2, 0, right - tm.Wire / 2, bottom);

                for (int i = 0; i < or.Count; i++)
                {
                    // An OR is highlighted when its index in or appears in live_or.
                    DrawOr(g, live_or != null && live_or.Contains(i) ? wire_select : wire, or[i]);
                }
            }
            return g;
        }

        void DrawCell(Graphics g, Component c, Rectangle rect, bool live, Dictionary<string, int> values)
        {
            // A None cell draws nothing, not even a wire, so it shows as a break in the line.
            if (c.type == Components.None)
            {
                return;
            }

            // For rect (160,40,60,40) this gives y = 60, a symbol from a = 184 to b = 196, h = 6
            // and cx = 190; the wire stubs run from each edge in to a and b.
            int y = rect.Y + rect.Height / 2;
            int a = rect.X + rect.Width * 2 / 5;
            int b = rect.Right - rect.Width * 2 / 5;
            int h = rect.Height / 6;
            int cx = rect.X + rect.Width / 2;

            // A live cell uses the highlight colours and the Component_Select width for both wire
            // and symbol.
            using (Pen wire = new Pen(live ? cm.Wire_Select : cm.Wire, live ? tm.Component_Select : tm.Wire))
            using (Pen part = new Pen(live ? cm.Component_Select : cm.Component, live ? tm.Component_Select : tm.Component))
            using (Brush text = new SolidBrush(live ? cm.Component_Select : cm.Component))
            {
                // This brush comes from cm, so it is not in a using and is not disposed here.
                Brush name = live ? cm.Name_Select : cm.Name;

                // A wire is one full-width line with no name or comment.
                if (c.type == Components.wire)
                {
                    g.DrawLine(wire, rect.X, y, rect.Right, y);
                    return;
                }

                g.DrawLine(wire, rect.X, y, a, y);
                g.DrawLine(wire, b, y, rect.Right, y);

                if (c.type == Components.aSwitch || c.type == Components.bSwitch)
                {
                    // Two bars of height 2h form the contact; a bSwitch adds a slash from (a - 4,
                    // y + h) to (b + 4, y - h).
                    g.DrawLine(part, a, y - h, a, y + h);
                    g.DrawLine(part, b, y - h, b, y + h);
                    if (c.type == Components.bSwitch)
                    {
                        g.DrawLine(part, a - 4, y + h, b + 4, y - h);
                    }
                }
                else
                {
                    // コイル
                    g.DrawArc(part, a, y - h, h, 2 * h, 90, 180);
                    // The two half-ellipses, each h wide, bulge outward: the left half starts at
                    // 90 degrees and the right half at 270.
                    g.DrawArc(part, b - h, y - h, h, 2 * h, 270, 180);

                    // Any other coil-style type draws with no letter.
                    string mark = c.type == Components.timer ? "T" : c.type == Components.counter ? "C" : c.type == Components.reset ? "R" : "";
                    g.DrawString(mark, font, text, cx, y - font.Height / 2, center);

                    string time = c.Time;
                    int count;
                    // The count is shown only when values is given, and only for timers and
                    // counters; for example, a value of 3 and a Time of 10 show "3 / 10".
                    if (values != null && (c.type == Components.timer || c.type == Components.counter) && values.TryGetValue("_" + c.name, out count))
                    {
                        time = count + " / " + c.Time;
                    }
                    // Drawn to the right of the symbol, just above the wire.
                    g.DrawString(time, font, text, b + 2, y - font.Height - 4);
                }

                g.DrawString(c.name, font, name, cx, y - h - font.Height - 2, center);
                g.DrawString(c.comment, font, name, cx, y + h + 2, center);
            }
        }
    }
}
