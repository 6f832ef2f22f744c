/*
 * Draws a scrollable column of page previews inside a rectangle of its host ReportControl, and
 * turns mouse input on that rectangle into scrolling, page selection, zooming and a per-page
 * context menu. Draw lays pages out from top to bottom and saves each page's on-screen rectangle
 * and the total laid-out height. The mouse handlers then hit-test against those saved values, so
 * they act on whatever the last Draw produced. Scrolling is a single pixel offset subtracted from
 * every page's Y position; the arrow-button timer and thumb dragging both change it and clamp it.
 * Most handlers invalidate the parent and, when set, the holder dialog after changing state so the
 * list repaints.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Imaging.Reports.ReportObjects;
using System.Drawing.Drawing2D;
using Imaging.Reports.GraphicsUtil;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace Imaging.Reports {
	/// <summary>
	/// Owns no window handle; its position, size and visibility are plain values that the host
	/// sets, and the host passes in the Graphics to draw on.
	/// </summary>
	public class PageListWindow {
		private ReportControl _Parent;
		private System.Drawing.Image _NoPrintIcon;
		private System.Drawing.Image _PageNumberBackground;
		private FloatingListHolderDialog _HolderDialog;
		/// <summary>
		/// Total laid-out height from the last Draw: a 15-pixel top margin plus each page's height
		/// and one spacer after it. It stays zero until a Draw finds pages.
		/// </summary>
		int _RenderHeight = 0;
		/// <summary>
		/// Screen rectangles of the previews from the last Draw, in page-list order, so index i
		/// here is page i for selection, zoom and the context menu.
		/// </summary>
		List<Rectangle> _RenderRects = new List<Rectangle>();
		private Point _Location = new Point(0, 0);
		private Size _Size = new Size(0, 0);
		private bool _Visible = true;
		/// <summary>
		/// Pixels the list is scrolled down. Draw subtracts it from every page's Y, and the scroll
		/// handlers keep it between 0 and _RenderHeight minus Height.
		/// </summary>
		private int _ScrollOffset = 0;
		bool _MouseOverScrollThumb = false;
		private bool _MouseOverScrollUp = false;
		private bool _MouseOverScrollDown = false;
		private bool _MousePressedScrollUp = false;
		private bool _MousePressedScrollDown = false;
		/// <summary>
		/// Repeat timer created on an arrow press; _ScrollDirection 0 scrolls up and 1 scrolls down
		/// on each tick.
		/// </summary>
		Timer _ScrollTimer = null;
		int _ScrollDirection = 0;
		bool _DraggingThumb = false;
		/// <summary>
		/// Last mouse position seen. While the thumb is being dragged it is the anchor from which
		/// each move's delta is measured.
		/// </summary>
		Point _MouseOverPt = new Point();
		bool _PinButtonDown = false;
		/// <summary>
		/// Page under the most recent right-click, which the context-menu handlers act on. It stays
		/// null when the click missed every preview.
		/// </summary>
		ReportPage _ClickedPage = null;
		#region -= Constructors =-
		/// <summary>
		/// Loads the no-print icon and the page-number badge from embedded resources. Any failure
		/// is swallowed and leaves the image null, and Draw skips the badge when its image is null.
		/// </summary>
		public PageListWindow(ReportControl parent) {
			_Parent = parent;
			try {
				_NoPrintIcon = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream("Imaging.Reports.Resources.noprint.png"));
				_PageNumberBackground = System.Drawing.Image.FromStream((typeof(CursorManager)).Assembly.GetManifestResourceStream("Imaging.Reports.Resources.pagenumberBackground.png"));
			} catch { }
		}
		#endregion

		#region -= Accessors =-
		public ReportControl Parent {
			get { return _Parent; }
			set { _Parent = value; }
		}
		public FloatingListHolderDialog HolderDialog {
			get { return _HolderDialog; }
			set { _HolderDialog = value; }
		}
		public int X {
			get { return _Location.X; }
			set { _Location = new Point(value, _Location.Y); }
		}
		public int Y {
			get { return _Location.Y; }
			set { _Location = new Point(_Location.X, value); }
		}
		public int Width {
			get { return _Size.Width; }
			set { _Size = new Size(value, _Size.Height); }
		}
		public int Height {
			get { return _Size.Height; }
			set { _Size = new Size(_Size.Width, value); }
		}
		public int Top {
			get { return Y; }
		}
		public int Bottom {
			get { return Y + Height; }
		}
		public int Left {
			get { return X; }
		}
		public int Right {
			get { return X + Width; }
		}
		public bool Visible {
			get { return _Visible; }
			set { _Visible = value; }
		}
		#endregion

		/// <summary>
		/// Paints the translucent background and border, clips to the window, lays out every page
		/// preview and then draws the scrollbar. Example with Width 215: spacer is (200 * 0.09) =
		/// 18, and previews are 215 - 15 - 36 = 164 wide, starting 33 pixels in, past the 15-pixel
		/// scrollbar. Three pages 212 high give _RenderHeight 15 + 3 * (212 + 18) = 705.
		/// </summary>
		public void Draw(Graphics g) {
			g.CompositingMode = CompositingMode.SourceOver;
			System.Drawing.Color back = System.Drawing.Color.FromArgb(220, System.Drawing.Color.LightGray);
			g.FillRectangle(new SolidBrush(back), new Rectangle(_Location, _Size));
			System.Drawing.Color border = System.Drawing.SystemColors.ActiveCaption;
			g.DrawRectangle(new Pen(border, 3), new Rectangle(_Location, _Size));
			// Clipping to the window lets previews that are scrolled partly out of view be cut at
			// its edges.
			g.Clip = new Region(new Rectangle(this.Left, Top, this.Width, this.Height));
			// Rebuilt on each Draw so that hit tests match the latest layout and scroll offset.
			_RenderRects = new List<Rectangle>();
			List<ReportPage> pages = _Parent.GetPageList();
			if (pages != null) {
				int spacer = (int)((Width - 15) * .09);
				// start drawing from top of page list window, plus a little room for border and buttons.
				int currentY = 15;
				int renderWidth = Width - 15 - (spacer * 2);
				for (int i = 0; i < pages.Count; i++) {
					ReportPage p = pages[i];
					// include the scroll offset, which allows us to draw at a virtually large page, but display on the device
					// only the portion of the page that is visibile in the window.
					Rectangle r = new Rectangle(X + spacer + 15, Y + currentY - _ScrollOffset, renderWidth, 0);
					// Each page draws at its own scaled height for the given width. The returned
					// height sets both its rectangle and the step down to the next page.
					int h = p.Draw(g, new Point(X + spacer + 15, Y + currentY - _ScrollOffset), renderWidth, false).Height;
					// The number badge is centred on each preview's top-right corner and is shown
					// only when there is more than one page.
					if (pages.Count > 1 && _PageNumberBackground != null) {
						Rectangle pgNumRect = new Rectangle(r.Right - 10, r.Top - 10, 20, 20);
						g.DrawImage(_PageNumberBackground, pgNumRect, new Rectangle(0, 0, _PageNumberBackground.Width, _PageNumberBackground.Height), GraphicsUnit.Pixel);
						StringFormat sf = new StringFormat();
						sf.Alignment = StringAlignment.Center;
						sf.LineAlignment = StringAlignment.Center;
						g.DrawString(p.PageNumber.ToString(), new Font("Verdana", 9), Brushes.Black, new RectangleF(pgNumRect.Left, pgNumRect.Top, pgNumRect.Width, pgNumRect.Height), sf);
					
					}
					currentY += h;
					r.Height = h;
					_RenderRects.Add(r);
					currentY += spacer;
					// Excluded pages get a 48-pixel icon centred over their preview.
					if (p.IncludeInPrintout == false) {
						g.DrawImage(_NoPrintIcon, r.Left + (r.Width - 48) / 2, r.Top + (r.Height - 48) / 2);
					}
				}
				_RenderHeight = currentY;
			}

			float thumbRatio;
			// thumbRatio is the visible fraction of the laid-out list. A value of 1 means
			// everything fits, which draws the scrollbar in its disabled form.
			if (_RenderHeight > this.Height) {
				thumbRatio = (float)Height / (float)_RenderHeight;
			} else {
				thumbRatio = 1;
			}

			// draw scrollbar
			if (VeltalorScrollBarRenderer.VisualStylesEnabled()) {
				// Everything fits, so the arrows are drawn disabled and no thumb is drawn.
				if (thumbRatio == 1.0f) {
					ScrollBarRenderer.DrawUpperVerticalTrack(g, new Rectangle(this.Left + 2, this.Top + 2, 15, Height - 4), ScrollBarState.Disabled);
					ScrollBarRenderer.DrawArrowButton(g, GetScrollArrowUpBounds(), ScrollBarArrowButtonState.UpDisabled);
					ScrollBarRenderer.DrawArrowButton(g, GetScrollArrowDownBounds(), ScrollBarArrowButtonState.DownDisabled);
				} else {
					ScrollBarRenderer.DrawUpperVerticalTrack(g, new Rectangle(this.Left + 2, this.Top + 2, 15, Height - 4), ScrollBarState.Normal);
					ScrollBarRenderer.DrawArrowButton(g, GetScrollArrowUpBounds(), GetScrollUpState());
					ScrollBarRenderer.DrawArrowButton(g, GetScrollArrowDownBounds(), GetScrollDownState());
					
					// Thumb look in order of precedence: dragging shows Pressed, then hover shows
					// Hot, otherwise Normal.
					if (_DraggingThumb) {
						ScrollBarRenderer.DrawVerticalThumb(g, GetScrollThumbBounds(), ScrollBarState.Pressed);
					} else if (_MouseOverScrollThumb) {
						ScrollBarRenderer.DrawVerticalThumb(g, GetScrollThumbBounds(), ScrollBarState.Hot);
                    } else {
                        ScrollBarRenderer.DrawVerticalThumb(g, GetScrollThumbBounds(), ScrollBarState.Normal);
                    }
				}
			} else { // for xp style themes, draw renderer
				// Same layout as above through the other renderer; here the track stays Normal
				// even when everything fits.
				if (thumbRatio == 1.0f) {
					VeltalorScrollBarRenderer.DrawTrack(g, new Rectangle(this.Left + 2, this.Top + 2, 15, Height - 4), VeltalorScrollbarState.Normal);
					VeltalorScrollBarRenderer.DrawArrowUpButton(g, GetScrollArrowUpBounds(), VeltalorScrollbarState.Disabled);
					VeltalorScrollBarRenderer.DrawArrowDownButton(g, GetScrollArrowDownBounds(), VeltalorScrollbarState.Disabled);
				} else {
					VeltalorScrollBarRenderer.DrawTrack(g, new Rectangle(this.Left + 2, this.Top + 2, 15, Height - 4), VeltalorScrollbarState.Normal);
					VeltalorScrollBarRenderer.DrawArrowUpButton(g, GetScrollArrowUpBounds(), GetVeltalorScrollUpState());
					VeltalorScrollBarRenderer.DrawArrowDownButton(g, GetScrollArrowDownBounds(), GetVeltalorScrollDownState());

					if (_DraggingThumb) {
						VeltalorScrollBarRenderer.DrawVerticalThumb(g, GetScrollThumbBounds(), VeltalorScrollbarState.Pressed);
					} else if (_MouseOverScrollThumb) {
						VeltalorScrollBarRenderer.DrawVerticalThumb(g, GetScrollThumbBounds(), VeltalorScrollbarState.Hot);
                    } else {
                        VeltalorScrollBarRenderer.DrawVerticalThumb(g, GetScrollThumbBounds(), VeltalorScrollbarState.Normal);
                    }
				}
			}
		}

		#region -= Event Handlers =-
		/// <summary>
		/// Returns true when the move is handled here: always while the thumb is being dragged,
		/// otherwise only when the point lies inside the visible window.
		/// </summary>
		public bool OnMouseMove(Point pt) {
			if (_DraggingThumb) {
				int scrollAmt = _RenderHeight - Height;
				// Converts mouse pixels to list pixels: the thumb travels Height - 34 - thumb
				// height while the list travels scrollAmt. With Height 300, a 127-pixel thumb and
				// scrollAmt 405, the factor is 139 / 405 ≈ 0.343, so a 10-pixel drag scrolls about
				// 29 pixels.
				float scaleFactor = (float)(Height - 34 - GetScrollThumbBounds().Height) / (float)(scrollAmt);
				int deltaY = pt.Y - _MouseOverPt.Y;
				// The cast truncates toward zero. Because _MouseOverPt is reset to pt on every
				// move, each step is measured from the previous move.
				_ScrollOffset += (int)(deltaY / scaleFactor);
				if (_ScrollOffset < 0) {
					_ScrollOffset = 0;
				}
				if (_ScrollOffset > scrollAmt) {
					_ScrollOffset = scrollAmt;
				}
				_MouseOverPt = pt;
				if (_HolderDialog != null) {
					_HolderDialog.Invalidate();
				}
				_Parent.Invalidate();
				return true;
			} else if (Visible) {
				// Hover flags are recomputed on each move inside the window and feed the Hot
				// states that Draw uses.
				Rectangle visBounds = GetBounds();
				if (visBounds.Contains(pt) ) {
					_MouseOverPt = pt;
					if (GetScrollThumbBounds().Contains(pt)) {
						_MouseOverScrollThumb = true;
					} else {
						_MouseOverScrollThumb = false;
					}
					if (GetScrollArrowUpBounds().Contains(pt)) {
						_MouseOverScrollUp = true;
					} else {
						_MouseOverScrollUp = false;
					}
					if (GetScrollArrowDownBounds().Contains(pt)) {
						_MouseOverScrollDown = true;
					} else {
						_MouseOverScrollDown = false;
					}
					if (_HolderDialog != null) {
						_HolderDialog.Invalidate();
					}
					_Parent.Invalidate();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Only left clicks return true. A right click shows the menu and still returns false, as
		/// does any click outside the window or while it is hidden.
		/// </summary>
		public bool OnMouseDown(Point pt) {
			if (Visible) {
				Rectangle visBounds = GetBounds();
				if (visBounds.Contains(pt)) {
					if (Control.MouseButtons == MouseButtons.Left) {
						// Arrow and thumb presses count only when the list is taller than the
						// window, that is, when there is something to scroll.
						if (_RenderHeight > this.Height) {
							if (GetScrollArrowUpBounds().Contains(pt)) {
								// The 10 ms timer repeats the scroll while the button stays down;
								// mScrollTimer_Tick stops it on release or at either end.
								_ScrollTimer = new Timer();
								_ScrollTimer.Interval = 10;
								_ScrollTimer.Tick += new EventHandler(mScrollTimer_Tick);
								_ScrollDirection = 0;
								_ScrollTimer.Enabled = true;
							}
							if (GetScrollArrowDownBounds().Contains(pt)) {
								_ScrollTimer = new Timer();
								_ScrollTimer.Interval = 10;
								_ScrollTimer.Tick += new EventHandler(mScrollTimer_Tick);
								_ScrollDirection = 1;
								_ScrollTimer.Enabled = true;
							}
							if (GetScrollThumbBounds().Contains(pt)) {
								_MouseOverPt = pt;
								_DraggingThumb = true;
							}
						}
						// Selects the page whose preview was hit, using the index shared by
						// _RenderRects and the page list.
						for (int i = 0; i < _RenderRects.Count; i++) {
							Rectangle r = _RenderRects[i];
							if (r.Contains(pt)) {
								_Parent.SelectPage(i);
								break;
							}
						}
						if (_HolderDialog != null) {
							_HolderDialog.Invalidate();
						}
						_Parent.Invalidate();
						return true;
					} else if (Control.MouseButtons == MouseButtons.Right) {
						_ClickedPage = null;
						ContextMenu cm = new ContextMenu();
						for (int i = 0; i < _RenderRects.Count; i++) {
							Rectangle r = _RenderRects[i];
							if (r.Contains(pt)) {
								_ClickedPage = _Parent.GetPageList()[i];
								MenuItem mi = new MenuItem("Move Page to Number");
								if (_Parent.GetPageCount() > 1) {
									// Adds one submenu entry per position from 1 to the page
									// count, each carrying its number in Tag for pageItem_Click.
									// With a single page the submenu is disabled instead.
									for (int j = 1; j <= _Parent.GetPageCount(); j++) {
										MenuItem si = new MenuItem(j.ToString());
										si.Tag = j;
										si.Click +=new EventHandler(pageItem_Click);
										mi.MenuItems.Add(si);
									}
								} else {
									mi.Enabled = false;
								}
								cm.MenuItems.Add(mi);
								cm.MenuItems.Add("-");
								if (_ClickedPage.IncludeInPrintout) {
									MenuItem mi1 = new MenuItem("Exclude Page from Printout");
									mi1.Click += new EventHandler(mnuExclude_Click);
									cm.MenuItems.Add(mi1);
								} else {
									MenuItem mi1 = new MenuItem("Include Page in Printout");
									mi1.Click += new EventHandler(mnuInclude_Click);
									cm.MenuItems.Add(mi1);
								}
								cm.MenuItems.Add("-");
								MenuItem mi2 = new MenuItem("Delete Page");
								mi2.Click += new EventHandler(mnuDeletePage_Click);
								cm.MenuItems.Add(mi2);
								cm.MenuItems.Add("-");
								break;
							}
						}
						MenuItem mmi1 = new MenuItem("Hide Page Previews");
						mmi1.Click += new EventHandler(mnuHide_Click);
						cm.MenuItems.Add(mmi1);
						// Show takes pt in _Parent's client coordinates, so the points passed to
						// these handlers are expected in that space.
						cm.Show(_Parent, pt);
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Zooms the host to the page that was hit. Returns true for any double-click inside the
		/// visible window, even one that lands between previews.
		/// </summary>
		public bool MouseDoubleClicked(Point pt) {
			if (Visible) {
				Rectangle visBounds = GetBounds();
				if (visBounds.Contains(pt)) {
					for (int i = 0; i < _RenderRects.Count; i++) {
						Rectangle r = _RenderRects[i];
						if (r.Contains(pt)) {
							_Parent.ZoomToPage(i);
							break;
						}
					}
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Asks for confirmation, deletes the right-clicked page through the host, then may scroll
		/// back to the top.
		/// </summary>
		private void mnuDeletePage_Click(object sender, EventArgs e) {
			if (_ClickedPage != null) {
				string msg = "Delete selected page including all objects contained on it?";
				if (MessageBox.Show(msg, "Are you sure?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
					_Parent.DeletePage(_ClickedPage);
					ScrollUpToShowPages();
					_Parent.Invalidate();
				}
			}
		}

		// see if all the pages fit in the page list view, and if so, scroll back
		// to the top of the page list. This happens when the user deletes a page
		// that was causing a scroll bar to appear and we want to alert them to that
		// fact.
		public void ScrollUpToShowPages() {
			// Uses _RenderHeight and _RenderRects from the last Draw, which ran before the
			// deletion, so the test asks whether losing about one page's height makes the list
			// fit. Example: Height 300, _RenderHeight 480 and a first preview 212 high give 480 <=
			// 512, so the offset resets to 0.
			if (_RenderHeight > this.Height && _RenderRects != null && _RenderRects.Count > 0) {
				if (_RenderHeight <= (this.Height + _RenderRects[0].Height)) {
					if (_ScrollOffset > 0) {
						_ScrollOffset = 0;
					}
				}
			}
		}

		/// <summary>
		/// The page is removed and then reinserted at the number the user picked, read from the Tag
		/// set when the menu was built.
		/// </summary>
		private void pageItem_Click(object sender, EventArgs e) {
			if (_ClickedPage != null) {
				int position = (int)((MenuItem)sender).Tag;
				_Parent.RemovePage(_ClickedPage);
				_Parent.InsertPage(_ClickedPage, position);
				_Parent.Invalidate();
			}
		}

		/// <summary>
		/// Hiding only clears Visible. Mouse-down, double-click and hover handling then ignore
		/// input until the host sets Visible again, while thumb drag and its release still run.
		/// </summary>
		private void mnuHide_Click(object sender, EventArgs e) {
			Visible = false;
			if (_HolderDialog != null) {
				_HolderDialog.Invalidate();
			}
			_Parent.Invalidate();
		}

		/// <summary>
		/// Include and exclude only flip the page flag; the no-print icon appears or disappears on
		/// the next repaint.
		/// </summary>
		private void mnuInclude_Click(object sender, EventArgs e) {
			if (_ClickedPage != null) {
				_ClickedPage.IncludeInPrintout = true;
			}
			if (_HolderDialog != null) {
				_HolderDialog.Invalidate();
			}
			_Parent.Invalidate();
		}

		private void mnuExclude_Click(object sender, EventArgs e) {
			if (_ClickedPage != null) {
				_ClickedPage.IncludeInPrintout = false;
			}
			if (_HolderDialog != null) {
				_HolderDialog.Invalidate();
			}
			_Parent.Invalidate();
		}

		/// <summary>
		/// Each tick moves 10 pixels. The timer stops on passing 0 or _RenderHeight - Height,
		/// clamping to that end, or as soon as the left button is no longer held.
		/// </summary>
		private void mScrollTimer_Tick(object sender, EventArgs e) {
			if (Control.MouseButtons == MouseButtons.Left) {
				if (_ScrollDirection == 0) {
					_ScrollOffset -= 10;
					if (_ScrollOffset < 0) {
						_ScrollOffset = 0;
						_ScrollTimer.Enabled = false;
					}
				} else {
					_ScrollOffset += 10;
					int max = this._RenderHeight - Height;
					if (_ScrollOffset > max) {
						_ScrollOffset = max;
						_ScrollTimer.Enabled = false;
					}
				}
				if (_HolderDialog != null) {
					_HolderDialog.Invalidate();
				}
				_Parent.Invalidate();
			} else {
				_ScrollTimer.Enabled = false;
			}
		}

		/// <summary>
		/// Ends a thumb drag wherever the mouse is released. Returns true only when the release
		/// point is inside the visible window.
		/// </summary>
		public bool OnMouseUp(Point pt) {
			if (_DraggingThumb) {
				_DraggingThumb = false;
				if (_HolderDialog != null) {
					_HolderDialog.Invalidate();
				}
				_Parent.Invalidate();
			}
			if (Visible) {
				Rectangle visBounds = GetBounds();
				if (visBounds.Contains(pt)) {
					return true;
				}
			}
			return false;
		}
		#endregion

		#region -= Private Methods =-
		private Rectangle GetBounds() {
			return new Rectangle(Left, Top, Width, Height);
		}
		/// <summary>
		/// Thumb height is Height * thumbRatio, and the thumb slides within the Height - 34 pixels
		/// between the two 17-pixel arrow areas. Example: Height 300, _RenderHeight 705 and offset
		/// 200 give a thumb 127 high with 139 pixels of travel; the ratio is 200 / 405, so it sits
		/// 68 pixels below Top + 17.
		/// </summary>
		private Rectangle GetScrollThumbBounds() {
			float thumbRatio;
			if (_RenderHeight > this.Height) {
				thumbRatio = (float)Height / (float)_RenderHeight;
			} else {
				thumbRatio = 1;
			}
			int thumbHeight = (int)(Height * thumbRatio);
			int scrollAreaHeight = Height - thumbHeight - 34;
			int maxScroll = _RenderHeight - Height;
			float scrollRatio = (float)_ScrollOffset / (float)maxScroll;
			int deltaY = (int)(scrollAreaHeight * scrollRatio);
			return new Rectangle(Left + 3, Top + 17 + deltaY, 13, thumbHeight);
		}
		/// <summary>
		/// Arrow boxes are 15-pixel squares inset 2 pixels from the top and bottom, matching the
		/// 17-pixel margins used for the thumb track.
		/// </summary>
		private Rectangle GetScrollArrowUpBounds() {
			return new Rectangle(Left + 2, Top + 2, 15, 15);
		}
		private Rectangle GetScrollArrowDownBounds() {
			return new Rectangle(Left + 2, Bottom - 17, 15, 15);
		}
		/// <summary>
		/// When choosing each arrow's look, Pressed takes precedence over hover. The Veltalor
		/// variants below map the same flags to the other renderer's states.
		/// </summary>
		private ScrollBarArrowButtonState GetScrollUpState() {
			if (_MousePressedScrollUp) {
				return ScrollBarArrowButtonState.UpPressed;
			} else if (_MouseOverScrollUp) {
				return ScrollBarArrowButtonState.UpHot;
			} else {
				return ScrollBarArrowButtonState.UpNormal;
			}
		}
		private VeltalorScrollbarState GetVeltalorScrollUpState() {
			if (_MousePressedScrollUp) {
				return VeltalorScrollbarState.Pressed;
			} else if (_MouseOverScrollUp) {
				return VeltalorScrollbarState.Hot;
			} else {
				return VeltalorScrollbarState.Normal;
			}
		}
		private ScrollBarArrowButtonState GetScrollDownState() {
			if (_MousePressedScrollDown) {
				return ScrollBarArrowButtonState.DownPressed;
			} else if (_MouseOverScrollDown) {
				return ScrollBarArrowButtonState.DownHot;
			} else {
				return ScrollBarArrowButtonState.DownNormal;
			}
		}
		private VeltalorScrollbarState GetVeltalorScrollDownState() {
			if (_MousePressedScrollDown) {
				return VeltalorScrollbarState.Pressed;
			} else if (_MouseOverScrollDown) {
				return VeltalorScrollbarState.Hot;
			} else {
				return VeltalorScrollbarState.Normal;
			}
		}
		#endregion
	}
}
