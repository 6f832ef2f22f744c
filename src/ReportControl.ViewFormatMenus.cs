/*
 * Event handlers for the report control's View and Format menus. They add a shape to a page,
 * toggle the display of margins, the printable area and labels, set page background color and
 * corner rounding, and arrange the objects in _SelectedObjects (align, match size, space, snap to
 * margins, change z-order, center). All handlers work on the shared _ReportPages and
 * _SelectedObjects lists, or on the OptionsContainer and ReportSettings stores, and then call
 * Invalidate so the control repaints. The Format menu's DropDownOpening handler enables each
 * command according to how many objects and pages are selected. Most arrangement handlers first
 * build a sorted copy of the selection with an inline insertion sort on X, Y or a right or bottom
 * edge.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing.Printing;
using Leadtools;
using Imaging.Reports.ReportObjects;
using Imaging.Ceph;


namespace Imaging.Reports
{
    /// <summary>
    /// This control is used for the preview display of a report. (LayoutMode==EditingMode.Preview)
    /// It can also be used to edit a template and is then called the report designer. (LayoutMode==EditingMode.Template)
    /// </summary>

    public partial class ReportControl : UserControl
    {
        // *** event methods (UI controls) ****************************************************************

		private void AddShape(ReportShapeType type)
		{
			// Picks the page that gets the new shape. The loop has no break, so the last selected
			// page in _ReportPages wins.
			ReportPage rp = null;
			foreach (ReportPage r in _ReportPages)
			{
				if (r.Selected)
                {
                    rp = r;
                }
			}

            // No page is selected, so the code walks the page layout instead. The margin between
            // pages is 9% of the client width less the scroll bar: if that width is 1000, margin
            // is 90 and the first page top is toolStrip.Bottom + 15 - _VScrollOffset.
            if (rp == null)
            {
                // is there a page at the current scroll pos
                int margin = (int)((ClientRectangle.Width - SCROLLBAR_WIDTH) * 0.09);

                int posY = toolStrip.Bottom + margin / 6 - _VScrollOffset;

                int visibleWidth = (int)((ClientRectangle.Width - SCROLLBAR_WIDTH) * _ViewMagnification - margin * 2);

                // Takes the first page whose top, after scrolling, lies below the toolstrip.
                // Otherwise it adds that page's scaled height plus the margin and tests the next
                // page. If no page qualifies, rp stays null and nothing is added.
                foreach (ReportPage r in _ReportPages)
                {
                    if (posY > toolStrip.Bottom)
                    {
                        rp = r;
                        break;
                    }

                    // Scales the page height in dots by the ratio of the visible width to the page
                    // width in dots, so the page keeps its aspect ratio on screen.
                    int pageHeight = (int)((r.DPI * r.PageHeight) * (visibleWidth / (r.DPI * r.PageWidth)));

                    posY += pageHeight + margin;
                }
            }

            // The new shape becomes the only selection. Each old object's Selected flag is cleared
            // before the list is emptied, so no object stays highlighted without being in the
            // list.
            if (rp != null)
            {

				foreach (ReportObjectBase r in _SelectedObjects)
				{
					r.Selected = false;
				}
				_SelectedObjects.Clear();

				ReportShape vs = new ReportShape(type);
				// Sizes and places the shape in page units: with PageWidth 9 and PageHeight 12 it
				// spans (3,3) to (5,5), a 2-by-2 box near the horizontal middle and a quarter of
				// the way down.
				vs.StartX = (rp.PageWidth - 3) / 2;
				vs.StartY = rp.PageHeight / 4;
				vs.EndX = vs.StartX + 2;
				vs.EndY = vs.StartY + 2;
				vs.Selected = true;
                // In Layouts_2D_Preview mode IsAnnotation keeps whatever value the ReportShape
                // constructor gave it; in every other mode it is forced to false.
                if (LayoutMode.Mode != EditingMode.Layouts_2D_Preview)
                {
                    vs.IsAnnotation = false;
                }

				rp.AddReportObject(vs);
				_SelectedObjects.Add(vs);
				Invalidate();

                // Marks the template as modified.
                TemplateChanged = true;
			}
		}

		/// <summary>
		/// Reloads both check marks from OptionsContainer each time the View menu opens, so they
		/// match values changed elsewhere.
		/// </summary>
		private void viewToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
			mnuViewMargins.Checked = OptionsContainer.GetViewMargins();
			mnuViewPrintablearea.Checked = OptionsContainer.GetViewHardMargins();
		}

		/// <summary>
		/// Flips the margin display, saves the new state to OptionsContainer and repaints so the
		/// margin lines appear or disappear.
		/// </summary>
		private void mnuViewMargins_Click(object sender, EventArgs e)
		{
			if (mnuViewMargins.Checked)
			{
				mnuViewMargins.Checked = false;
				OptionsContainer.SetViewMargins(false);
			}
			else
			{
				mnuViewMargins.Checked = true;
				OptionsContainer.SetViewMargins(true);
			}
			Invalidate();
		}

		/// <summary>
		/// Same toggle for the printable-area (hard margin) display, stored through
		/// SetViewHardMargins.
		/// </summary>
		private void mnuViewPrintablearea_Click(object sender, EventArgs e)
		{
			if (mnuViewPrintablearea.Checked)
			{
				mnuViewPrintablearea.Checked = false;
				OptionsContainer.SetViewHardMargins(false);
			}
			else
			{
				mnuViewPrintablearea.Checked = true;
				OptionsContainer.SetViewHardMargins(true);
			}
			Invalidate();
		}

		/// <summary>
		/// The menu text doubles as the state: text beginning with "Hide" means labels are shown
		/// now. The new visibility goes to the labels on every page, not only on selected pages.
		/// </summary>
		private void mnuViewHideLabels_Click(object sender, EventArgs e)
		{
			bool vis;
			if (mnuViewHideLabels.Text.StartsWith("Hide"))
			{
				vis = false;
				mnuViewHideLabels.Text = "Show Labels";
			}
			else
			{
				vis = true;
				mnuViewHideLabels.Text = "Hide Labels";
			}
			foreach (ReportPage p in _ReportPages)
			{
				ReportLabel[] labels = p.GetLabelObjects();
				foreach (ReportLabel label in labels)
				{
					label.Visible = vis;
				}
			}
			Invalidate();
		}

		/// <summary>
		/// Enables Format commands by selection size. Two or more objects enable align, size,
		/// spacing, order and snap. One object enables only snap, order and centering. With none,
		/// the whole center submenu is disabled as well.
		/// </summary>
		private void formatToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
		{
            centerToolStripMenuItem.Enabled = true;

            if (this._SelectedObjects.Count > 1)
			{
				this.mnuFormatAlign.Enabled = true;
				this.mnuFormatSize.Enabled = true;
				this.mnuFormatHorizSpacing.Enabled = true;
				this.mnuFormatVertSpacing.Enabled = true;
				this.mnuFormatOrder.Enabled = true;
				this.mnuFormatSnap.Enabled = true;

                // Horizontal and vertical centering use the first object's page size, so they are
                // offered only when every selected object's parent has the same PageNumber.
                bool samePage = true;
                int pageNumber = this._SelectedObjects[0].Parent.PageNumber;
                for (int i = 1; i < this._SelectedObjects.Count; i++)
                {
                    if (this._SelectedObjects[i].Parent.PageNumber != pageNumber)
                    {
                        samePage = false;
                        break;
                    }
                }

                this.mnuFormatCenterHoriz.Enabled = samePage;
                this.mnuFormatCenterVert.Enabled = samePage;

                // Equal spacing keeps the two outermost objects fixed and moves only the ones
                // between them, so it needs at least three objects.
                if (this._SelectedObjects.Count >2)
				{
					this.mnuFormatHorizSpacingEqual.Enabled = true;
					this.mnuFormatVertSpacingEqual.Enabled = true;
				}
				else
				{
					this.mnuFormatHorizSpacingEqual.Enabled = false;
					this.mnuFormatVertSpacingEqual.Enabled = false;
				}
			}
			else
			{
				if (this._SelectedObjects.Count > 0)
				{
	                this.mnuFormatSnap.Enabled = true;
	                this.mnuFormatOrder.Enabled = true;

	                this.mnuFormatCenterHoriz.Enabled = true;
	                this.mnuFormatCenterVert.Enabled = true;


	            }
	            else
	            {
	                this.mnuFormatSnap.Enabled = false;
	                this.mnuFormatOrder.Enabled = false;

	                this.mnuFormatCenterHoriz.Enabled = false;
	                this.mnuFormatCenterVert.Enabled = false;
                    this.centerToolStripMenuItem.Enabled = false;
                }

    			this.mnuFormatAlign.Enabled = false;
				this.mnuFormatSize.Enabled = false;
				this.mnuFormatHorizSpacing.Enabled = false;
				this.mnuFormatVertSpacing.Enabled = false;
			}

            // Counts selected pages; any selection decides which color the swatch shows.
            int pgSel = 0;
            foreach(ReportPage rp in _ReportPages)
            {
               if (rp.Selected == true)
                    pgSel++;
            }

            // The swatch shows the first selected page's background color; the first page's color
            // is the fallback. A 32x32 bitmap is filled with it and becomes the menu item's image.
            if (pgSel > 0)
			{
				this.mnuFormatBGColor.Enabled = true;

				Color bgCol = Color.White;
				if (_ReportPages.Count > 0)
					bgCol = _ReportPages[0].GetPageSettings().BackgroundColor;
				foreach (ReportPage page in _ReportPages)
				{
					if (page.Selected)
					{
						bgCol = page.GetPageSettings().BackgroundColor;
						break;
					}
				}

				Bitmap bmp = new Bitmap(32, 32);
				Graphics g = Graphics.FromImage(bmp);
				g.FillRectangle(new SolidBrush(bgCol), new Rectangle(0,0,32,32));
				g.Dispose();
				mnuFormatBGColor.Image = bmp;
			}
			else
			{
				// With no page selected the command stays available whenever pages exist, because
				// the click handler then recolors every page.
				if (_ReportPages.Count > 0)
				{
					this.mnuFormatBGColor.Enabled = true;
				}
				else
				{
					this.mnuFormatBGColor.Enabled = false;
				}
			}

            // Corner rounding is a global ReportSettings value, not a per-page one, and the check
            // mark mirrors it.
            mnuFormatCornerRounding.Checked = ReportSettings.Get().ApplyCornerRounding;
        }

        /// <summary>
        /// The dialog starts at the first selected page's color, else the first page's, else white.
        /// The flag selected sets the scope: every page when none is selected, otherwise only the
        /// selected pages.
        /// </summary>
        private void mnuFormatBGColor_Click(object sender, EventArgs e)
		{
			ColorDialog dlg = new ColorDialog();
			dlg.Color = Color.White;
			if (_ReportPages.Count > 0)
				dlg.Color = _ReportPages[0].GetPageSettings().BackgroundColor;

			bool selected = false;
			foreach (ReportPage page in _ReportPages)
			{
				if (page.Selected)
				{
					selected = true;
					dlg.Color = page.GetPageSettings().BackgroundColor;
					break;
				}
			}

			if (dlg.ShowDialog() == DialogResult.OK)
			{
				Color col = dlg.Color;



				// Looks for labels on the target pages whose text color is within 30 of the new
				// background, as judged by ColorDiffIWithinRange. The break leaves only the label
				// loop; the flag stays set for the rest of the pages.
				bool fixLabels = false;
				foreach (ReportPage p in _ReportPages)
				{
					if (!selected || p.Selected)
					{
						ReportLabel[] labels = p.GetLabelObjects();
						foreach (ReportLabel label in labels)
						{
							if (ColorDiffIWithinRange(col, label.TextColor, 30))
							{
								fixLabels = true;
								break;
							}
						}
					}
				}

				if (fixLabels)
				{
					string msg = "It appears that some of the labels on this report are drawn in a color that closely resembles the color you have chosen as background.\n\n" +
						"Would you like to select a new text color for these labels?";
					DialogResult res = MessageBox.Show(msg, "Color Conflict", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
					if (res == DialogResult.Yes)
					{
						// The replacement text color goes to each matching label on every page,
						// not only the target pages. If the user answers No or cancels this
						// dialog, labels keep their colors.
						ColorDialog cdlg = new ColorDialog();
						if (cdlg.ShowDialog() == DialogResult.OK)
						{

							foreach (ReportPage p in _ReportPages)
							{
								ReportLabel[] labels = p.GetLabelObjects();
								foreach (ReportLabel label in labels)
								{
									if (ColorDiffIWithinRange(col, label.TextColor, 30))
									{
										label.TextColor = cdlg.Color;
									}
								}
							}
						}
					}
				}

				// The background is applied after the label check, whatever the user answered
				// there. dlg.Color equals col here.
				foreach (ReportPage p in _ReportPages)
				{
					if (!selected || p.Selected)
                    {
                        p.GetPageSettings().BackgroundColor = dlg.Color;
					}
				}
				Invalidate();

                TemplateChanged = true;
            }
		}

        /// <summary>
        /// Toggles the global ApplyCornerRounding setting, syncs the check mark and marks the
        /// template as modified.
        /// </summary>
        private void mnuFormatCornerRounding_Click(object sender, EventArgs e)
        {
            if (mnuFormatCornerRounding.Checked)
            {
                ReportSettings.Get().ApplyCornerRounding = false;
                mnuFormatCornerRounding.Checked = false;
            }
            else
            {
                ReportSettings.Get().ApplyCornerRounding = true;
                mnuFormatCornerRounding.Checked = true;
            }

            Invalidate();

                TemplateChanged = true;
            }


		/// <summary>
		/// The first entry in _SelectedObjects, which is the first object in selection order rather
		/// than the leftmost, is the reference. Every other object takes its X; Y and size stay as
		/// they are.
		/// </summary>
		private void mnuFormatAlignLeft_Click(object sender, EventArgs e)
		{
			if (_SelectedObjects.Count > 1)
			{
				float pos = _SelectedObjects[0].X;

				for (int i = 1; i < _SelectedObjects.Count; i++)
				{
					_SelectedObjects[i].X = pos;
				}

				Invalidate();
			}
		}

		/// <summary>
		/// Aligns right edges to the reference's right edge: if the reference has X 1 and Width 3,
		/// a 1.5-wide object gets X = 4 - 1.5 = 2.5.
		/// </summary>
		private void mnuFormatAlignRight_Click(object sender, EventArgs e)
		{
			if (_SelectedObjects.Count > 1)
			{
				float pos = _SelectedObjects[0].X + _SelectedObjects[0].Width;

				for (int i = 1; i < _SelectedObjects.Count; i++)
				{
						_SelectedObjects[i].X = pos - _SelectedObjects[i].Width;
				}

				Invalidate();
			}
		}

		/// <summary>
		/// Moves every other object so its top matches the first selected object's Y.
		/// </summary>
		private void mnuFormatAlignTop_Click(object sender, EventArgs e)
		{
			if (_SelectedObjects.Count > 1)
			{
				float pos = _SelectedObjects[0].Y;

				for (int i = 1; i < _SelectedObjects.Count; i++)
				{
						_SelectedObjects[i].Y = pos;
				}

				Invalidate();
			}
		}

		/// <summary>
		/// Aligns bottom edges: each object gets Y = reference bottom minus its own height.
		/// </summary>
		private void mnuFormatAlignBottom_Click(object sender, EventArgs e)
		{
			if (_SelectedObjects.Count > 1)
			{
				float pos = _SelectedObjects[0].Y + _SelectedObjects[0].Height;

				for (int i = 1; i < _SelectedObjects.Count; i++)
				{
						_SelectedObjects[i].Y = pos - _SelectedObjects[i].Height;
				}

				Invalidate();
			}
		}



		/// <summary>
		/// Copies the first selected object's width to the others; X does not change, so their
		/// right edges shift.
		/// </summary>
		private void mnuFormatSizeWidth_Click(object sender, EventArgs e)
		{
			if (_SelectedObjects.Count > 1)
			{
				float w = _SelectedObjects[0].Width;

				for (int i = 1; i < _SelectedObjects.Count; i++)
				{
					_SelectedObjects[i].Width = w;
				}

				Invalidate();
			}
		}

		/// <summary>
		/// Copies the first selected object's height to the others, keeping their tops in place.
		/// </summary>
		private void mnuFormatSizeHeight_Click(object sender, EventArgs e)
		{
			if (_SelectedObjects.Count > 1)
			{
				float h = _SelectedObjects[0].Height;

				for (int i = 1; i < _SelectedObjects.Count; i++)
				{
					_SelectedObjects[i].Height = h;
				}

				Invalidate();
			}
		}

        /// <summary>
        /// Copies both width and height of the first selected object to every other selected
        /// object.
        /// </summary>
        private void mnuFormatSizeBoth_Click(object sender, EventArgs e)
		{
			if (_SelectedObjects.Count > 1)
			{
				float w = _SelectedObjects[0].Width;
				float h = _SelectedObjects[0].Height;

				for (int i = 1; i < _SelectedObjects.Count; i++)
				{
					_SelectedObjects[i].Width = w;
					_SelectedObjects[i].Height = h;
				}

				Invalidate();
			}

		}



		/// <summary>
		/// Sorts the selection by X. An object is inserted before the first entry with a strictly
		/// larger X, so objects with equal X keep their selection order. The objects with the
		/// smallest and largest X stay put.
		/// </summary>
		private void mnuFormatHorizSpacingEqual_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if (obj.X < sorted[i].X)
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}
			if (sorted.Count > 2)
			{
				// The free room runs from the leftmost right edge to the rightmost left edge; the
				// middle widths are subtracted and the rest is split into Count-1 gaps. Example:
				// left X 0 W 1, middle W 1, right X 5: (4-1)/2 = 1.5, so the middle X becomes 2.5.
				float space = (sorted[sorted.Count - 1].X) - (sorted[0].X + sorted[0].Width);
				float width = 0;
				for (int i = 1; i < sorted.Count - 1; i++)
				{
					width += sorted[i].Width;
				}
				float gap = (space - width) / (sorted.Count - 1);

				// If the middle objects fill or overflow the room, the gap is not positive and
				// nothing moves.
				if (gap > 0)
				{
					float s = sorted[0].X + sorted[0].Width;
					s += gap;
					for (int i = 1; i < sorted.Count - 1; i++)
					{
						sorted[i].X = s;
						s += sorted[i].Width;
						s += gap;
					}
				}
			}

			Invalidate();
		}

		/// <summary>
		/// Sorts by X, then shifts the object at sorted index i right by 0.1*i. Each gap between
		/// neighbours grows by 0.1 unit: with three objects the shifts are 0, 0.1 and 0.2.
		/// </summary>
		private void mnunFormatHorizSpacingIncrease_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if (obj.X < sorted[i].X)
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}

			float s = sorted[1].X;
			for (int i = 1; i < sorted.Count; i++)
			{
				sorted[i].X += 0.1f * i;
			}

			Invalidate();
		}

		/// <summary>
		/// Mirror of the increase handler: the object at index i moves left by 0.1*i, so each gap
		/// shrinks by 0.1 unit and the leftmost object stays.
		/// </summary>
		private void mnuFormatHorizSpacingDecrease_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if (obj.X < sorted[i].X)
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}

			float s = sorted[1].X;
			for (int i = 1; i < sorted.Count; i++)
			{
				sorted[i].X -= 0.1f * i;
			}

			Invalidate();
		}

		/// <summary>
		/// Packs the X-sorted objects left to right so each starts at the right edge of the one
		/// before. Each step uses its neighbour's new X, so the chain stays closed; the leftmost
		/// object stays.
		/// </summary>
		private void mnuFormatHorizSpacingRemove_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if (obj.X < sorted[i].X)
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}

			for (int i = 1; i < sorted.Count; i++)
			{
				sorted[i].X = sorted[i - 1].X + sorted[i - 1].Width;
			}

			Invalidate();
		}



		/// <summary>
		/// Vertical version of equal spacing: sorts by Y, keeps the top and bottom objects and
		/// divides the remaining height into equal gaps. It moves nothing when the gap is not
		/// positive.
		/// </summary>
		private void mnuFormatVertSpacingEqual_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if (obj.Y < sorted[i].Y)
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}
			if (sorted.Count > 2)
			{
				float space = (sorted[sorted.Count - 1].Y) - (sorted[0].Y + sorted[0].Height);
				float height = 0;
				for (int i = 1; i < sorted.Count - 1; i++)
				{
					height += sorted[i].Height;
				}
				float gap = (space - height) / (sorted.Count - 1);

				if (gap > 0)
				{
					float s = sorted[0].Y + sorted[0].Height;
					s += gap;
					for (int i = 1; i < sorted.Count - 1; i++)
					{
						sorted[i].Y = s;
						s += sorted[i].Height;
						s += gap;
					}
				}
			}

			Invalidate();
		}

		/// <summary>
		/// Sorts by Y and moves the object at index i down by 0.1*i, so each vertical gap grows by
		/// 0.1 unit.
		/// </summary>
		private void mnuFormatVertSpacingIncrease_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if (obj.Y < sorted[i].Y)
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}

			for (int i = 1; i < sorted.Count; i++)
			{
				sorted[i].Y += 0.1f * i;
			}

			Invalidate();
		}

		/// <summary>
		/// Sorts by Y and moves the object at index i up by 0.1*i, so each vertical gap shrinks by
		/// 0.1 unit.
		/// </summary>
		private void mnuFormatVertSpacingDecrease_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if (obj.Y < sorted[i].Y)
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}
            for (int i = 1; i < sorted.Count; i++)
            {
                sorted[i].Y -= 0.1f * i;
            }

            Invalidate();
        }

		/// <summary>
		/// Stacks the Y-sorted objects so each top touches the previous object's bottom; the
		/// topmost object stays.
		/// </summary>
		private void mnuVertSpacingRemove_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if (obj.Y < sorted[i].Y)
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}

			for (int i = 1; i < sorted.Count; i++)
			{
				sorted[i].Y = sorted[i - 1].Y + sorted[i - 1].Height;
			}

			Invalidate();
		}



		/// <summary>
		/// Moves the whole selection as a group by one offset, keeping relative positions, until
		/// the leftmost object touches its page's left margin. Example: X 1.5, MarginLeft 0.5 gives
		/// an offset of 1, so every X drops by 1.
		/// </summary>
		private void mnuFormatSnapMarginLeft_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if (obj.X < sorted[i].X)
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}

			float left = sorted[0].X - sorted[0].Parent.GetPageSettings().MarginLeft;

			for (int i = 0; i < sorted.Count; i++)
				sorted[i].X -= left;

			Invalidate();
		}
		/// <summary>
		/// The comparison sorts in descending order of right edge, so sorted[0] is the object
		/// reaching furthest right. The group moves until that edge meets PageWidth - MarginRight:
		/// with PageWidth 8.5, margin 0.5 and edge 6, every X gains 2.
		/// </summary>
		private void mnuFormatSnapMarginRight_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if ((obj.X + obj.Width) > (sorted[i].X + sorted[i].Width))
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}

			float right = sorted[0].Parent.PageWidth - sorted[0].Parent.GetPageSettings().MarginRight;
			float width = right - (sorted[0].X + sorted[0].Width);

			for (int i = 0; i < sorted.Count; i++)
				sorted[i].X += width;

			Invalidate();
		}
		/// <summary>
		/// Sorts by Y and moves the group up or down until the topmost object sits on its page's
		/// top margin.
		/// </summary>
		private void mnuFormatSnapMarginTop_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if (obj.Y < sorted[i].Y)
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}

			float top = sorted[0].Y - sorted[0].Parent.GetPageSettings().MarginTop;

			for (int i = 0; i < sorted.Count; i++)
				sorted[i].Y -= top;

			Invalidate();
		}
		/// <summary>
		/// Sorts descending by bottom edge and moves the group until the lowest bottom edge meets
		/// PageHeight - MarginBottom.
		/// </summary>
		private void mnuFormatSnapMarginBottom_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if ((obj.Y + obj.Height) > (sorted[i].Y + sorted[i].Height))
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}

			float bottom = sorted[0].Parent.PageHeight - sorted[0].Parent.GetPageSettings().MarginBottom;
			float height = bottom - (sorted[0].Y + sorted[0].Height);

			for (int i = 0; i < sorted.Count; i++)
				sorted[i].Y += height;

			Invalidate();
		}


		/// <summary>
		/// Same group move as the left-margin snap, but the target is the page's hard
		/// (printable-area) left margin.
		/// </summary>
		private void mnuFormatSnapHardLeft_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if (obj.X < sorted[i].X)
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}

			float left = sorted[0].X - sorted[0].Parent.GetPageSettings().HardMarginLeft;

			for (int i = 0; i < sorted.Count; i++)
				sorted[i].X -= left;

			Invalidate();
		}
		/// <summary>
		/// Group move that brings the furthest right edge to PageWidth - HardMarginRight.
		/// </summary>
		private void mnuFormatSnapHardRight_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if ((obj.X + obj.Width) > (sorted[i].X + sorted[i].Width))
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}

			float right = sorted[0].Parent.PageWidth - sorted[0].Parent.GetPageSettings().HardMarginRight;
			float width = right - (sorted[0].X + sorted[0].Width);

			for (int i = 0; i < sorted.Count; i++)
				sorted[i].X += width;

			Invalidate();
		}

		/// <summary>
		/// Group move that brings the topmost object to the page's hard top margin.
		/// </summary>
		private void mnuFormatSnapHardTop_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if (obj.Y < sorted[i].Y)
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}

			float top = sorted[0].Y - sorted[0].Parent.GetPageSettings().HardMarginTop;

			for (int i = 0; i < sorted.Count; i++)
				sorted[i].Y -= top;

			Invalidate();
		}

		/// <summary>
		/// Group move that brings the lowest bottom edge to PageHeight minus the page's hard bottom
		/// margin.
		/// </summary>
		private void mnuFormatSnapHardBottom_Click(object sender, EventArgs e)
		{
			List<ReportObjectBase> sorted = new List<ReportObjectBase>();
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
				if (sorted.Count == 0)
					sorted.Add(obj);
				else
				{
					bool added = false;
					for (int i = 0; i < sorted.Count; i++)
					{
						if ((obj.Y + obj.Height) > (sorted[i].Y + sorted[i].Height))
						{
							sorted.Insert(i, obj);
							added = true;
							break;
						}
					}
					if (!added)
						sorted.Add(obj);
				}
			}

			float bottom = sorted[0].Parent.PageHeight - sorted[0].Parent.GetPageSettings().HardMarginBotttom;
			float height = bottom - (sorted[0].Y + sorted[0].Height);

			for (int i = 0; i < sorted.Count; i++)
				sorted[i].Y += height;

			Invalidate();
		}

		/// <summary>
		/// Each selected object is raised by its own parent page, in selection order.
		/// </summary>
		private void mnuFormatOrderToFron_Click(object sender, EventArgs e)
		{
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
                obj.Parent.BringObjectToFront(obj);

				Invalidate();
			}
		}

		/// <summary>
		/// Each selected object is sent to the back by its own parent page, in selection order.
		/// </summary>
		private void mnuFormatOrderToBack_Click(object sender, EventArgs e)
		{
			foreach (ReportObjectBase obj in _SelectedObjects)
			{
                obj.Parent.SendObjectToBack(obj);

				Invalidate();
			}
		}

		/// <summary>
		/// Finds the horizontal bounds of the selection and moves every object by one offset so
		/// that span sits centered on the first object's page width. Example: width 8, span 1 to 3:
		/// offset = (8-2)/2 - 1 = 2, so the span becomes 3 to 5.
		/// </summary>
		private void mnuFormatCenterHoriz_Click(object sender, EventArgs e)
		{
			if (_SelectedObjects.Count > 0)
			{
				float left = 100;
				float right = 0;

				float width = _SelectedObjects[0].Parent.PageWidth;

				foreach (ReportObjectBase obj in _SelectedObjects)
				{
					if (obj.X < left)
						left = obj.X;
                    if (obj.X + obj.Width > right)
						right = obj.X + obj.Width;
				}

				float offset = ((width - (right - left)) / 2) - left;

				foreach (ReportObjectBase obj in _SelectedObjects)
				{
					obj.X += offset;
				}

				Invalidate();
			}
		}

		/// <summary>
		/// Vertical version: centers the selection's top-to-bottom span on the first object's page
		/// height, moving every object by the same offset.
		/// </summary>
		private void mnuFormatCenterVert_Click(object sender, EventArgs e)
		{
			if (_SelectedObjects.Count > 0)
			{
				float top = 100;
				float bottom = 0;

				float height = _SelectedObjects[0].Parent.PageHeight;

				foreach (ReportObjectBase obj in _SelectedObjects)
				{
					if (obj.Y < top)
						top = obj.Y;
						if (obj.Y + obj.Height > bottom)
						bottom = obj.Y + obj.Height;
				}

				float offset = ((height - (bottom - top)) / 2) - top;

				foreach (ReportObjectBase obj in _SelectedObjects)
				{
					obj.Y += offset;
				}

				Invalidate();
			}
		}
    }
}
