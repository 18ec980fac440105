/*
 * A WinForms owner-drawn grid stores its data by column: each Field holds its own list of Cell
 * objects, so row r is the r-th cell of every field, and that data order is never rearranged.
 * Painting first builds SortedList, a display-order array of data row indices taken from the sort
 * column. It then draws the visible rows offset by the scrollbar value, and draws the headings
 * last so they cover rows scrolled under them. Mouse handlers map pixels back through SortedList:
 * hover keeps a display position, while selection keeps a data row index, so a selection survives
 * re-sorting. Adding or clearing rows drops SortedList so the next paint sorts again, and
 * image-path cells are loaded through a cache that is swept after each paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DS_Skin_Maker
{
    public class GridEx : UserControl
    {
        /// <summary>
        /// Raised after a row click; the argument is the data row index, not the row's position on
        /// screen.
        /// </summary>
        public delegate void SelectEvent(int Row);

        public event SelectEvent OnSelect;

        // Records for each field
        public class Field{
            public string Name;
            public int Width;
            /// <summary>
            /// Checked only when switching to a new sort column; clicking the column already sorted
            /// reverses it regardless.
            /// </summary>
            public bool Sortable;
            /// <summary>
            /// Cells of this column in data order, created by AddField; index r here lines up with
            /// index r in every other field.
            /// </summary>
            public List<Cell> Rows;
            /// <summary>
            /// For string values, 0 draws the string as text and 1 treats it as an image file path;
            /// other values draw nothing for strings.
            /// </summary>
            public int Type;
            /// <summary>
            /// Set from the control's font in AddField and copied into each new cell by AddRow.
            /// </summary>
            public Font Font;
            public Field(string Name, int Width)
            {
                this.Name = Name;
                this.Width = Width;
                // New fields can be sorted unless a caller clears this flag.
                this.Sortable = true;
            }
        }

        // Holds each row's entry for each field
        public class Cell
        {
            /// <summary>
            /// The runtime type of Value picks how OnPaint draws it and, for the sort column, how
            /// Sort compares it; Tag is not read in this class.
            /// </summary>
            public object Value, Tag;
            /// <summary>
            /// Background fills for the normal, hovered and selected states; OnPaint picks one per
            /// cell.
            /// </summary>
            public Color Color, Highlight, Selected;
            /// <summary>
            /// Repeated in every field's cell for the row; FindRow and IDExists read only the first
            /// field's copy.
            /// </summary>
            public string UniqueID;
            public Font Font;
            public bool _visible = true;
            public Cell(string UniqueID, object Value)
            {
                this.UniqueID = UniqueID;
                // An alpha below 255 lets the gradient background show through each cell fill.
                this.Color = Color.FromArgb(190, 255, 255, 255);
                this.Highlight = Color.FromArgb(220, 255, 255, 255);
                this.Selected = Color.FromArgb(190, 240, 240, 255);
                this.Value = Value;
            }

            /// <summary>
            /// Painting, hovering and scrolling read only the first field's cell, so Filter sets
            /// all of a row's cells together.
            /// </summary>
            public bool Visible
            {
                get
                {
                    return _visible;
                }
                set
                {
                    _visible = value;
                }
            }
        }

        /// <summary>
        /// One image loaded from a file, with a mark flag that ClearCachedImages uses to drop
        /// images no painted row used.
        /// </summary>
        public class ImageCell
        {
            public Image Image;
            public string Filename;
            private bool _used = false;
            public bool Used
            {
                get
                {
                    return _used;
                }
                set
                {
                    _used = value;
                }
            }

            /// <summary>
            /// Releases the bitmap; the entry must then be taken out of Images, as
            /// ClearCachedImages does.
            /// </summary>
            public void Dispose()
            {
                this.Image.Dispose();
                this.Image = null;
            }
        }
        
        /// <summary>
        /// Shown on right-click, so the constructor must be given a menu for right-clicks to work.
        /// </summary>
        ContextMenuStrip Menu;
        public List<Field> Fields;                     // list of fields
        public Brush ColumnBrush, BackgroundBrush;     // brushes used to draw headings, and gridbackground
        public VScrollBar vScrollBar1;                 // scrollbar
        public Pen CellOutlinePen, CellSeperatorPen;
        public List<ImageCell> Images;
        /// <summary>
        /// Display order: SortedList[i] is the data row shown at position i, hidden rows included;
        /// null means it must be rebuilt, which OnPaint does before drawing.
        /// </summary>
        private int[] SortedList = null;

        /// <summary>
        /// Index of the field the rows are ordered by; its heading gets the sort triangle.
        /// </summary>
        public int SortedCol = 0;

        private bool SortAscending = true;
        /// <summary>
        /// Pixel height of every row; the heading strip above the first row is a fixed 20 pixels.
        /// </summary>
        private int RowHeight = 22;
        /// <summary>
        /// Display position (index into SortedList) under the mouse, or -1; unlike _selectedRow it
        /// is not a data row.
        /// </summary>
        private int _hoverRow = -1;
        private int _selectedRow = -1;                 // data row, kept when the grid is sorted again
        /// <summary>
        /// Top y of the selected row in the last paint that drew it, with the scroll offset
        /// applied; it is left unchanged while that row is off screen.
        /// </summary>
        public int ActiveY;
        public GridEx(ContextMenuStrip Menu)
        {
            // Must run first, because it creates vScrollBar1, which is wired up below.
            InitializeComponent();

            this.Menu = Menu;

            // Create the pens and brushes used to draw the grid
            ColumnBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, RowHeight), Color.FromArgb(240, 220, 220, 220), Color.FromArgb(255, 255, 255, 255));
            CellOutlinePen = new Pen(Color.FromArgb(50, 0, 0, 0));
            CellSeperatorPen = new Pen(Color.FromArgb(50, 0, 0, 0));

            // Initialize the Fields variable. This will hold a list of fields with corrisponding rows.
            Fields = new List<Field>();

            this.Resize += new EventHandler(GridEx_Resize);
            // Avoids flicker, since every mouse move over the rows calls Refresh.
            this.DoubleBuffered = true;
            vScrollBar1.ValueChanged += new EventHandler(vScrollBar1_ValueChanged);

            this.MouseWheel += new MouseEventHandler(GridEx_MouseWheel);
            this.MouseMove += new MouseEventHandler(GridEx_MouseMove);
            this.MouseClick += new MouseEventHandler(GridEx_MouseClick);
            this.MouseLeave += new EventHandler(GridEx_MouseLeave);

            Images = new List<ImageCell>();
        }

        /// <summary>
        /// Returns the cached image for a path, or loads it with Image.FromFile (which throws if
        /// the file cannot be read) and caches it; either way it marks the image used, so the next
        /// ClearCachedImages keeps it.
        /// </summary>
        private Image LoadImage(string Filename)
        {
            for (int i = 0; i < Images.Count; i++)
                if (Images[i].Filename == Filename)
                {
                    Images[i].Used = true;
                    return Images[i].Image;
                }
            ImageCell C = new ImageCell();
            C.Filename = Filename;

            C.Image = Image.FromFile(C.Filename);
            C.Used = true;
            Images.Add(C);
            return C.Image;
        }

        /// <summary>
        /// Mark and sweep: images not loaded since the previous call are disposed and removed, and
        /// the rest are unmarked for the next round. OnPaint calls this after drawing the rows, so
        /// an image stays cached only while some drawn row still uses it.
        /// </summary>
        public void ClearCachedImages()
        {
            for (int i = 0; i < Images.Count; i++)
            {
                if (!Images[i].Used)
                {
                    Images[i].Dispose();
                    Images.RemoveAt(i);
                    // Steps back so the item shifted into slot i by RemoveAt is not skipped.
                    i--;
                }
                else
                {
                    Images[i].Used = false;
                }
            }
        }

       
        private void GridEx_MouseLeave(object sender, EventArgs e)
        {
            _hoverRow = -1;
            this.Refresh();
        }

        /// <summary>
        /// Linear search over the first field, which must exist; returns the data row index of the
        /// first match, or -1.
        /// </summary>
        public int FindRow(string UniqueID)
        {
            for (int r = 0; r < Fields[0].Rows.Count; r++)
                if (Fields[0].Rows[r].UniqueID == UniqueID) return r;
            return -1;
        }

        private void GridEx_MouseClick(object sender, MouseEventArgs e)
        {
            // Clicks above y 20 fall in the heading strip.
            if (e.Y < 20)
            {
                // If clicked in the table heading, check for column changes
                int xt = 0, i = -1;

                // Turn off any highlights from previous clicks
                if(_hoverRow != -1) _hoverRow = -1;
                
                // Find the column that the heading text was clicked on
                while (xt < e.X && i < Fields.Count - 1)
                {
                    i++;
                    xt += Fields[i].Width;
                }

                // Walks the column widths until their sum reaches the click. With widths 100 and
                // 80, a click at x 130 stops at i 1 and xt 180; a click right of every column
                // leaves xt below e.X and does nothing.
                if (i >= 0 && xt >= e.X)
                {
                    // Clicking the current sort column only flips the direction; Sortable is not
                    // checked here.
                    if (SortedCol == i)
                    {
                        SortAscending = !SortAscending;
                        Sort();
                        this.Refresh();
                    }
                    else
                    {
                        // A new sort column always starts ascending, and only if it is sortable.
                        if (Fields[i].Sortable)
                        {
                            SortedCol = i;
                            SortAscending = true;
                            Sort();
                            this.Refresh();
                        }
                    }
                }
                
            }
            else
            {
                // The user clicked a row
                if (_hoverRow != -1)
                {
                    // Stores the data row behind the hovered display position, so the selection
                    // follows that row when the order changes.
                    _selectedRow = SortedList[_hoverRow];
                    this.Refresh();
                    OnSelect(SelectedRow);
                }
                else
                {
                    // A click below the last row drops the selection without repainting.
                    _selectedRow = -1;
                }
            }

            // Open context menu
            if (e.Button == MouseButtons.Right)
                Menu.Show(this.Parent.Left + this.Left + 8 + e.X, this.Parent.Top + this.Top + 30 + e.Y);
        }

        private void GridEx_MouseMove(object sender, MouseEventArgs e)
        {
            // If the grid is empty, don't bother
            if (SortedList == null) return;

            // If the mouse is over the grid data, highlight that row
            if (e.Y > 20)
            {
                // Converts the pixel to a count of visible rows from the top of the content: with
                // scroll 0 and RowHeight 22, a y of 70 gives (70-20)/22 = 2, the third visible
                // row.
                int r = (e.Y - 20 + vScrollBar1.Value) / RowHeight;
                // Past the last row shown, no row is under the mouse
                _hoverRow = -1;
                // Walks the display order and counts only visible rows, so hidden rows take no
                // space; _hoverRow becomes the display position of that visible row.
                for (int i = 0; i < Fields[0].Rows.Count; i++)
                {
                    if (Fields[0].Rows[SortedList[i]].Visible) r--;
                    if (r < 0)
                    {
                        _hoverRow = i;
                        break;
                    }
                }

                // Repaint
                this.Refresh();
            }
            else
            {
                // If the mouse has moved out of the data but _hoverRow isn't -1, then clear the mouseover highlight
                if (_hoverRow > -1)
                {
                    _hoverRow = -1;
                    this.Refresh();
                }
            }
        }

        private void GridEx_MouseWheel(object sender, MouseEventArgs e)
        {
            // Scroll the grid properly when the scroll wheel is used
            if (vScrollBar1.Enabled)
            {
                if (e.Delta > 0)
                {
                    // Scrolling up steps back one SmallChange, clamped at 0.
                    if (vScrollBar1.Value - vScrollBar1.SmallChange > 0)
                    {
                        vScrollBar1.Value -= vScrollBar1.SmallChange;
                    }
                    else
                    {
                        vScrollBar1.Value = 0;
                    }
                }
                else
                {
                    // Scrolling down stops at Maximum - 40. OnPaint sets Maximum to the overflow
                    // plus 40, so this limit is the offset at which the last row meets the bottom
                    // edge.
                    if (vScrollBar1.Value + vScrollBar1.SmallChange < vScrollBar1.Maximum - 40)
                    {

                        vScrollBar1.Value += vScrollBar1.SmallChange;
                    }
                    else
                    {
                        vScrollBar1.Value = vScrollBar1.Maximum - 40;
                    }
                }
            }
        }

        private void vScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            // Causes the grid to redraw when the scrollbar is moved
            this.Refresh();
        }

        /// <summary>
        /// Keeps the scrollbar on the right edge, just below the heading strip, filling the rest of
        /// the height.
        /// </summary>
        private void GridEx_Resize(object sender, EventArgs e)
        {
            // Resize the gridpanel and scrollbar
            vScrollBar1.Top = 21;
            vScrollBar1.Left = this.Width - 18;
            vScrollBar1.Height = this.Height - 22;
        }

        public int SelectedRow
        {
            get
            {
                return _selectedRow;
            }
        }

        /// <summary>
        /// Each field gets its own empty row list and the control's current font.
        /// </summary>
        public void AddField(string Name, int Width)
        {
            // Add a field to the list
            Fields.Add(new Field(Name, Width));
            Fields[Fields.Count - 1].Rows = new List<Cell>();
            Fields[Fields.Count - 1].Font = this.Font;
        }

        // Check if a UniqueID exists (only works if there is at least one field!)
        public bool IDExists(string UniqueID)
        {
            for (int r = 0; r < Fields[0].Rows.Count; r++)
                if (Fields[0].Rows[r].UniqueID == UniqueID) return true;
            return false;
        }

        // Add a row, one cell per field
        public void AddRow(string UniqueID, object[] RowItems)
        {
            // Dropping the order makes the next paint sort again and place the new row.
            if (SortedList != null) SortedList = null;
            // Item i goes to field i, so the caller passes one item per field to keep the fields
            // the same length.
            for (int i = 0; i < RowItems.Length; i++)
            {
                Fields[i].Rows.Add(new Cell(UniqueID, RowItems[i]));
                Fields[i].Rows[Fields[i].Rows.Count - 1].Font = Fields[i].Font;
            }
        }

        /// <summary>
        /// Row is a data row index, such as FindRow returns. The display order is not rebuilt, so a
        /// changed sort value takes effect only at the next re-sort.
        /// </summary>
        public void UpdateRow(int Row, object[] RowItems)
        {
            for (int i = 0; i < RowItems.Length; i++)
            {
                Fields[i].Rows[Row].Value = RowItems[i];
            }
        }

        // Builds the row order used to draw the grid
        private void Sort()
        {
            // Insertion sort into SortedList: -1 marks a slot still empty, and data row n is
            // inserted at step n, so slots from n onward are empty.
            SortedList = new int[Fields[SortedCol].Rows.Count];
            
            for (int j = 0; j < SortedList.Length; j++)
            {
                SortedList[j] = -1;
            }

            // With no rows the order is an empty array rather than null.
            if (SortedList.Length == 0) return;

            // Works on a copy of the sort column's cells; the data lists themselves are not
            // reordered.
            Cell[] CL = new Cell[SortedList.Length];
            Fields[SortedCol].Rows.CopyTo(CL, 0);

            int n = 0;
            int p = 0, k = 0;
            // The first cell's runtime type picks the comparison for the whole column. Every value
            // must share that type or the casts below throw, and a type other than int, string or
            // double gives no comparisons, which leaves data order.
            Type t = CL[0].Value.GetType();

            for (; ; )
            {

                // Finds the insertion point p: the first empty slot, or the first placed row the
                // new value should come before. Equal values never break, so ties keep data order.
                for (int m = 0; m < SortedList.Length; m++)
                {
                    k++;
                    p = m;

                    if (SortedList[m] == -1)
                    {
                        break;
                    }

                    if (t == typeof(int))
                    {
                        if (SortAscending)
                        {
                            if ((int)CL[n].Value < (int)CL[SortedList[m]].Value)
                            {
                                break;
                            }
                        }
                        else
                        {
                            if ((int)CL[n].Value > (int)CL[SortedList[m]].Value)
                            {
                                break;
                            }
                        }
                    }
                    if (t == typeof(string))
                    {
                        if (SortAscending)
                        {
                            if (string.Compare((string)CL[n].Value, (string)CL[SortedList[m]].Value) < 0)
                            {
                                break;
                            }
                        }
                        else
                        {
                            if (string.Compare((string)CL[n].Value, (string)CL[SortedList[m]].Value) > 0)
                            {
                                break;
                            }
                        }
                    }
                    if (t == typeof(double))
                    {
                        if (SortAscending)
                        {
                            if ((double)CL[n].Value < (double)CL[SortedList[m]].Value)
                            {
                                break;
                            }
                        }
                        else
                        {
                            if ((double)CL[n].Value > (double)CL[SortedList[m]].Value)
                            {
                                break;
                            }
                        }
                    }
                }

                // Shifts entries p..n-1 one slot right into the empty slot n, then places row n at
                // p. Ascending, with values 3, 1, 2, the order goes [0,-1,-1], then [1,0,-1] as 1
                // goes before 3, then [1,2,0] as 2 goes before 3.
                for (int i = n; i > p; --i)
                {
                    k++;
                    SortedList[i] = SortedList[i - 1];
                }
                SortedList[p] = n;
                ++n;
                if (n >= SortedList.Length) break;
            }
        }

        public void ResetScroll()
        {
            // Move to the start of the scrollbar
            vScrollBar1.Value = 0;
        }

        public int GetScroll()
        {
            return vScrollBar1.Value;
        }

        /// <summary>
        /// Value must lie within the scrollbar's Minimum..Maximum, or the ScrollBar setter throws.
        /// </summary>
        public void SetScroll(int Value)
        {
            vScrollBar1.Value = Value;
            this.Refresh();
        }

        /// <summary>
        /// Empties every field's cells but keeps the fields, and resets the order, selection, hover
        /// and scroll.
        /// </summary>
        public void Clear()
        {
            // Runs while the rows still exist: images used in the last paint are only unmarked,
            // and the rest are disposed.
            ClearCachedImages();
            for (int i = 0; i < Fields.Count; i++)
            {
                Fields[i].Rows.Clear();
            }
            SortedList = null;
            _selectedRow = -1;
            _hoverRow = -1;
            ResetScroll();
            vScrollBar1.Enabled = false;
            this.Refresh();
        }

        /// <summary>
        /// The order of drawing matters: rows first, offset by the scroll value, then headings on
        /// top so rows scrolled above y 20 are covered, then the border. At least one field must
        /// exist, since Fields[0] is read.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(Color.White);

            int x = 0, i, j, y = 0, iy, ix, ScrollValue;
            object Content;

            // Created once at the first paint with the height at that time; later resizes keep the
            // same gradient.
            if (BackgroundBrush == null)
            {
                BackgroundBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new Point(0, 0), new Point(0, this.Height), Color.White, Color.Gray);
            }

            x = 0;
            // Rebuilds the display order dropped by AddRow or Clear.
            if (SortedList == null && Fields[0].Rows.Count > 0)
            {
                Sort();
            }

            // TextBoxes of rows not drawn are hidden after drawing: Mono repaints the grid at once
            // whenever one of them is hidden or shown, so each is changed only when its state changes
            List<TextBox> Hidden = new List<TextBox>();
            // Starts with every TextBox cell; boxes drawn below are taken out, and those left are
            // hidden after the rows.
            for (i = 0; i < Fields.Count; i++)
            {
                for (j = 0; j < Fields[i].Rows.Count; j++)
                {
                    if (Fields[i].Rows[j].Value.GetType() == typeof(TextBox))
                    {
                        Hidden.Add((TextBox)Fields[i].Rows[j].Value);
                    }
                }
            }
            if (Fields[0].Rows.Count > 0)
            {


                // y is each row's top: the first row sits under the 20-pixel heading, moved up by
                // the scroll offset.
                ScrollValue = vScrollBar1.Value;
                y = 20 - ScrollValue;

                // Draw Content

                e.Graphics.FillRectangle(BackgroundBrush, new Rectangle(0, 0, this.Width, this.Height));

                for (i = 0; i < SortedList.Length; i++)
                {
                    x = 0;

                    // Only visible rows that overlap the control are drawn, though visible rows
                    // above or below still advance y.
                    if (y > -RowHeight && y < this.Height && Fields[0].Rows[SortedList[i]].Visible)
                    {
                        for (j = 0; j < Fields.Count; j++)
                        {
                            Content = Fields[j].Rows[SortedList[i]].Value;
                            // The fill is Selected when the data row is _selectedRow, else
                            // Highlight when the display position is _hoverRow, else Color; a null
                            // value draws only the separator.
                            if (Content != null)
                            {
                                // Mark what Y the selected item is at to handle the default context menu properly
                                if (SortedList[i] == _selectedRow)
                                {
                                    ActiveY = y;
                                }

                                // Row background fill color
                                using (SolidBrush Brush = new SolidBrush(SortedList[i] == _selectedRow ? Fields[j].Rows[SortedList[i]].Selected : i == _hoverRow ? Fields[j].Rows[SortedList[i]].Highlight : Fields[j].Rows[SortedList[i]].Color)) e.Graphics.FillRectangle(Brush, new Rectangle(x, y + 1, Fields[j].Width, RowHeight - 1));

                                // Type checks are exact matches. Bitmaps are centred and drawn at
                                // natural size, so a larger image extends past the cell.
                                if (Content.GetType() == typeof(Bitmap))
                                {
                                    // Draw the bitmap centred in the cell
                                    Image Im = (Image)(Content);
                                    iy = (int)((RowHeight - Im.Height) / 2f);
                                    ix = (int)((Fields[j].Width - Im.Width) / 2f);
                                    e.Graphics.DrawImageUnscaled(Im, new Point(x + ix, y + iy));
                                }

                                if (Content.GetType() == typeof(double))
                                {
                                    // Draw cell values as double values
                                    string OutputString = ((double)Content).ToString("N01");
                                    // "N01" is the N format with one decimal: 1234.56 shows as
                                    // 1,234.6, with group and decimal marks from the current
                                    // culture.
                                    SizeF Size = e.Graphics.MeasureString(OutputString, Fields[j].Rows[SortedList[i]].Font);
                                    // Centred both ways in the cell from the measured text size.
                                    iy = (int)((RowHeight - Size.Height) / 2f);
                                    ix = (int)((Fields[j].Width - Size.Width) / 2f);
                                    e.Graphics.DrawString(OutputString, Fields[j].Rows[SortedList[i]].Font, Brushes.Black, new PointF(x + ix, y + iy));
                                }

                                if (Content.GetType() == typeof(int))
                                {
                                    // Draw cell values as integers
                                    string OutputString = ((int)Content).ToString();
                                    SizeF Size = e.Graphics.MeasureString(OutputString, Fields[j].Rows[SortedList[i]].Font);
                                    iy = (int)((RowHeight - Size.Height) / 2f);
                                    ix = (int)((Fields[j].Width - Size.Width) / 2f);
                                    e.Graphics.DrawString(OutputString, Fields[j].Rows[SortedList[i]].Font, Brushes.Black, new PointF(x + ix, y + iy));
                                }

                                if (Content.GetType() == typeof(string))
                                {
                                    // Display text or image file
                                    if (Fields[j].Type == 0)
                                    {
                                        // Text
                                        string OutputString = (string)Content;
                                        // Text is laid out in a box 4 pixels narrower than the
                                        // column and starting 2 pixels in, so long text wraps
                                        // within that box and is clipped to it.
                                        SizeF Size1 = new SizeF(Fields[j].Width - 4, RowHeight);
                                        SizeF Size = e.Graphics.MeasureString(OutputString, Fields[j].Rows[SortedList[i]].Font, Size1);
                                        iy = (int)((RowHeight - Size.Height) / 2f);
                                        e.Graphics.DrawString(OutputString, Fields[j].Rows[SortedList[i]].Font, Brushes.Black, new RectangleF(x + 2, y + iy, Size1.Width, Size1.Height));
                                    }

                                    // Field type 1 treats the string as an image path, loaded
                                    // through the cache and drawn centred at natural size.
                                    if (Fields[j].Type == 1)
                                    {
                                        // Image
                                        Image Im = LoadImage((string)Content);
                                        iy = (int)((RowHeight - Im.Height) / 2f);
                                        ix = (int)((Fields[j].Width - Im.Width) / 2f);
                                        e.Graphics.DrawImageUnscaled(Im, new Point(x + ix, y + iy));
                                    }
                                }
                                if (Content.GetType() == typeof(TextBox))
                                {
                                    TextBox Box = (TextBox)Content;
                                    Box.Left = x;
                                    Box.Width = Fields[j].Width;
                                    Box.Top = y;
                                    Box.Height = RowHeight;
                                    // A box whose top would fall under the heading is not shown
                                    // here, so it is hidden after the rows.
                                    if (y >= 20)
                                    {
                                        Box.Visible = true;
                                        Hidden.Remove(Box);
                                    }
                                    // Added as a child control on first use; its bounds are set on
                                    // every paint so it follows scrolling.
                                    if (Box.Parent == null) this.Controls.Add(Box);
                                }

                                // A 16 by 16 swatch centred in the cell with a gray outline.
                                if (Content.GetType() == typeof(Color))
                                {
                                    // Show Color
                                    iy = (int)((RowHeight - 16) / 2f);
                                    ix = (int)((Fields[j].Width - 16) / 2f);

                                    using (SolidBrush Brush = new SolidBrush((Color)Content)) e.Graphics.FillRectangle(Brush, new Rectangle(x + ix, y + iy, 16, 16));
                                    e.Graphics.DrawRectangle(Pens.Gray, new Rectangle(x + ix, y + iy, 16, 16));
                                }

                                
                            }

                            x += Fields[j].Width;
                            e.Graphics.DrawLine(CellSeperatorPen, new Point(x, y + 5), new Point(x, y + RowHeight - 6));
                        }
                        
                        // A line along the top of each drawn row.
                        e.Graphics.DrawLine(CellOutlinePen, new Point(0, y), new Point(this.Width, y));
                    }

                    // Hidden rows take no height, which matches MouseMove's row count.
                    if (Fields[0].Rows[SortedList[i]].Visible) y += RowHeight;
                    
                }
                // Sweeps images that this paint did not draw.
                ClearCachedImages();
                x = 0;


                // Enable/Disable vertical scrollbar
                if (y > this.Height || ScrollValue > 0)
                {
                    // Enabled while the content overflows or the view is already scrolled, so a
                    // list that shrank can still scroll back.
                    vScrollBar1.Enabled = true;

                    // Overflow in pixels at scroll 0: 10 visible rows end the content at 20 + 220
                    // = 240, so a 150-pixel control gives 90 and a Maximum of 130.
                    int MaxSize = y + ScrollValue - this.Height;
                    vScrollBar1.SmallChange = 20;
                    vScrollBar1.LargeChange = 40;

                    if (MaxSize < 0)
                    {
                        vScrollBar1.Enabled = false;
                        vScrollBar1.Maximum = 0;
                    }
                    else
                    {
                        // The extra 40 matches LargeChange, so the highest value reachable by
                        // dragging (Maximum - LargeChange + 1) lands at MaxSize + 1.
                        vScrollBar1.Maximum = MaxSize + 40;
                    }
                }
                else
                {
                    vScrollBar1.Enabled = false;
                }
            }
            foreach (TextBox Box in Hidden)
            {
                Box.Visible = false;
            }


            // Draw Headings

            x = 0;

            for (i = 0; i < Fields.Count; i++)
            {

                e.Graphics.FillRectangle(ColumnBrush, Rectangle.FromLTRB(x, 0, x + Fields[i].Width, 20));

                e.Graphics.DrawRectangle(CellOutlinePen, Rectangle.FromLTRB(x, 0, x + Fields[i].Width, 20));

                ix = 5; // Text offset

                if (SortedCol == i)  // Column is actively being sorted, draw the little sort triangle
                {
                    ix = 14;
                    Point[] Pn = new Point[3];

                    // Descending draws a downward-pointing triangle and ascending an upward one;
                    // the heading text moves to 14 pixels in to clear it.
                    if (!SortAscending)
                    {
                        Pn[0].X = x + 3;
                        Pn[0].Y = 7;
                        Pn[1].X = x + 13;
                        Pn[1].Y = 7;
                        Pn[2].X = x + 8;
                        Pn[2].Y = 12;
                    }
                    else
                    {
                        Pn[0].X = x + 3;
                        Pn[0].Y = 12;
                        Pn[1].X = x + 12;
                        Pn[1].Y = 12;
                        Pn[2].X = x + 8;
                        Pn[2].Y = 7;
                    }

                    using (SolidBrush Brush = new SolidBrush(Color.FromArgb(140, 140, 140))) e.Graphics.FillPolygon(Brush, Pn);
                }

                // Heading text uses the control's font, not the field's font.
                e.Graphics.DrawString(Fields[i].Name, this.Font, Brushes.Black, new PointF(x + ix, 4));

                x += Fields[i].Width;
            }

            e.Graphics.DrawRectangle(Pens.Black, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
        }

        /// <summary>
        /// Creates the scrollbar, which GridEx_Resize repositions later, and hooks the empty Load
        /// handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Location = new System.Drawing.Point(133, 13);
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 80);
            this.vScrollBar1.TabIndex = 0;
            this.Controls.Add(this.vScrollBar1);
            // 
            // GridEx
            // 
            this.Name = "GridEx";
            this.Load += new System.EventHandler(this.GridEx_Load);
            this.ResumeLayout(false);

        }

        // Shows only the rows whose cell in a field contains the text, ignoring case; every row when the text is empty
        public void Filter(string Text, int Field)
        {
            for (int r = 0; r < Fields[Field].Rows.Count; r++)
            {
                // Matching uses Value.ToString(), so a number matches on its default text, not the
                // N01 form drawn in the cell.
                bool Visible = Fields[Field].Rows[r].Value.ToString().IndexOf(Text, StringComparison.OrdinalIgnoreCase) >= 0;
                for (int i = 0; i < Fields.Count; i++)
                {
                    // Set on every field's cell, though only the first field's flag is read when
                    // painting and hovering; hover and selection are left as they were.
                    Fields[i].Rows[r].Visible = Visible;
                }
            }
            this.Refresh();
        }

        private void GridEx_Load(object sender, EventArgs e)
        {

        }
    }
}
