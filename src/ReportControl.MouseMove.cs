/*
 * Handles pointer input for the report editor: mouse movement, the wheel, and placing new objects.
 * OnMouseMove lets the image cache and page list windows consume the event first. Otherwise,
 * depending on the current mode, it moves a measurement marker, resizes or moves the selected
 * objects, shifts an image's content, or only updates the hover cursor and resize target. The
 * incremental modes measure each step from _DragPoint and then reset it to the current location.
 * InsertObjectOnPage leaves the new object selected and set as the resize target with its
 * lower-right corner, so a later resize step grows it from there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Diagnostics;

using Imaging.Reports.ReportObjects;

using Imaging.SQL;

namespace Imaging.Reports
{
	public partial class ReportControl : UserControl
	{
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			// Any exception from the branches below is caught and only traced, so a failed step is
			// dropped rather than leaving the handler.
			try
			{
				// allow the image cache window to handle this notification first 
				if (_ImageCache.Visible && _ImageCache.OnMouseMove(e.Location))
				{
					return;
				}

				// allow the page list to handle the notification too
				if (_PageListWindow.Visible && _PageListWindow.OnMouseMove(e.Location))
				{
					return;
				}

				// if we're trying to add an object to the page for the first time
				//   then don't allow any of the objects on the control to response
				//   to the mouse click
				if (_AddItemCursor != null && !_Resizing)
				{
					// While a new item is being placed and no resize is under way, no hit testing
					// or cursor change takes place.
					return;
				}

				// compute how much each coordinate has changed in the page since the last update
				int maxWidth = (int)(((ClientRectangle.Width - SCROLLBAR_WIDTH) * _ViewMagnification) - DispMargin * 2);
				// Each incremental branch resets _DragPoint after applying its change, so these
				// deltas hold only the movement since the previous event.
				int deltaX = e.Location.X - _DragPoint.X;
				int deltaY = e.Location.Y - _DragPoint.Y;

				if (_DraggedMeasurementID >= 0 && _SelectedObjects.Count > 0 &&
					_SelectedObjects[0].GetType() == typeof(ReportImage))
				{
					// dispScale is drawn pixels per page pixel, and dividing a mouse delta by DPI
					// * dispScale gives page units. Example: maxWidth 900, DPI 100, PageWidth 8.5
					// gives dispScale of about 1.059, so an 18 pixel move becomes about 0.17.
					float dispScale = maxWidth /
						(_SelectedObjects[0].Parent.DPI * _SelectedObjects[0].Parent.PageWidth);
					float deltaXPercent = deltaX / (_SelectedObjects[0].Parent.DPI * dispScale);
					float deltaYPercent = deltaY / (_SelectedObjects[0].Parent.DPI * dispScale);

					((ReportImage)_SelectedObjects[0]).OffsetCephMeasurementPosition(_DraggedMeasurementID,
						new PointF(deltaXPercent, deltaYPercent));
					_DragPoint = new Point(e.Location.X, e.Location.Y);
					Invalidate();
				}
				else if (_Resizing && _SelectedObjects.Count > 0) //resizing
				{
					// Returning here leaves _DragPoint unchanged while the lock button is checked.
					if (toolBtnLock.Checked)
						return;

					// We need to calculate the new Mouse Move Delta adjusted for the Scaling Factor
					float dispScale = maxWidth /
						(_SelectedObjects[0].Parent.DPI * _SelectedObjects[0].Parent.PageWidth);
					float deltaXPercent = deltaX / (_ResizeTarget.Parent.DPI * dispScale);
					float deltaYPercent = deltaY / (_ResizeTarget.Parent.DPI * dispScale);

					// resize the object
					_ResizeTarget.Resize(deltaXPercent, deltaYPercent, _ResizeDirection);
					
					// careful that we didn't shrink the image below zero start x or y
					if (_ResizeTarget.X < 0)
					{
						_ResizeTarget.X = 0;
					}
					if (_ResizeTarget.Y < 0)
					{
						_ResizeTarget.Y = 0;
					}
					// careful that we didn't extend the image outside the bottom boundaries
					if (_ResizeTarget.X + _ResizeTarget.Width > _ResizeTarget.Parent.PageWidth)
					{
						_ResizeTarget.Width = _ResizeTarget.Parent.PageWidth - _ResizeTarget.X;
					}
					if (_ResizeTarget.Y + _ResizeTarget.Height > _ResizeTarget.Parent.PageHeight)
					{
						_ResizeTarget.Height = _ResizeTarget.Parent.PageHeight - _ResizeTarget.Y;
					}

					_DragPoint = new Point(e.Location.X, e.Location.Y);

					// An open property dialog is refreshed so it shows the new geometry.
					if (_ResizeTarget.PropDialog != null)
					{
						_ResizeTarget.PropDialog.UpdateProps();
					}

					if (!TemplateChanged) TemplateChanged = true;
					Invalidate();
				}
				else if (_DraggingSelected && _SelectedObjects.Count > 0)//moving the selected object(s)
				{
					if (toolBtnLock.Checked)
						return;

					// We need to calculate the new Mouse Move Delta adjusted for the Scaling Factor
					float dispScale = maxWidth /
						(_SelectedObjects[0].Parent.DPI *_SelectedObjects[0].Parent.PageWidth);

					// Every selected object moves by the same delta, converted with the first
					// selected object's page DPI and scale.
					foreach (ReportObjectBase roBase in _SelectedObjects)
					{
						//move the object(s) the same distance as the mouse
						float deltaXPercent = deltaX / (_SelectedObjects[0].Parent.DPI * dispScale);
						float deltaYPercent = deltaY / (_SelectedObjects[0].Parent.DPI * dispScale);
						// Objects with rectangle bounds move by their position; the rest move both
						// endpoints so their shape stays the same.
						if (roBase.HasRectangleBounds)
						{
							roBase.X += deltaXPercent;
							roBase.Y += deltaYPercent;
						}
						else
						{
							roBase.StartX += deltaXPercent;
							roBase.StartY += deltaYPercent;
							roBase.EndX += deltaXPercent;
							roBase.EndY += deltaYPercent;
						}

						//now that moving is complete, check for changes in page number
						//account for previous page
						if (roBase.Y < 0 && 
							roBase.Parent.PageNumber > 1)
						{
							int currentPageNum = roBase.Parent.PageNumber;
							// If no page carries the previous number, the object stays where it is
							// with a negative Y.
							foreach (ReportPage rpage in _ReportPages)
							{
								if (rpage.PageNumber == currentPageNum - 1)
								{
									roBase.Parent.RemoveReportObject(roBase);
									rpage.AddReportObject(roBase);
									roBase.SetParent(rpage);
									if (roBase.HasRectangleBounds)
									{
										roBase.Y = rpage.PageHeight;
									}
									else
									{
										// For endpoint objects, the upper endpoint is set to the
										// page height and the other is placed Height below it,
										// using the Height read before either value changes.
										float height = roBase.Height;
										bool startBeforeEnd = roBase.StartY < roBase.EndY;
										if (startBeforeEnd)
										{
											roBase.StartY = rpage.PageHeight;
											roBase.EndY = roBase.StartY + height;
										}
										else
										{
											roBase.EndY = rpage.PageHeight;
											roBase.StartY = roBase.EndY + height;
										}
									}
									break;
								}
							}
						}
							//account for next page
						else if (roBase.Y > roBase.Parent.PageHeight)
						{
							if (_ReportPages.Count > roBase.Parent.PageNumber)
							{
								int currentPageNum = roBase.Parent.PageNumber;
								foreach (ReportPage rpage in _ReportPages)
								{
									if (rpage.PageNumber == currentPageNum + 1)
									{
										roBase.Parent.RemoveReportObject(roBase);
										rpage.AddReportObject(roBase);
										roBase.SetParent(rpage);
										if (roBase.HasRectangleBounds)
										{
											roBase.Y = 0;
										}
										else
										{
											// The same endpoint handling as the upper case, with
											// the upper endpoint set to zero instead.
											float height = roBase.Height;
											bool startBeforeEnd = roBase.StartY < roBase.EndY;
											if (startBeforeEnd)
											{
												roBase.StartY = 0;
												roBase.EndY = roBase.StartY + height;
											}
											else
											{
												roBase.EndY = 0;
												roBase.StartY = roBase.EndY + height;
											}
										}
										break;
									}
								}
							}
							else
							{
								roBase.Y = roBase.Parent.PageHeight;
							}
						}

						if (roBase.PropDialog != null)
						{
							roBase.PropDialog.UpdateProps();
						}
					}

					// _DragPoint is reset only once, after every selected object has been moved.
					_DragPoint = new Point(e.Location.X, e.Location.Y);
					if (!TemplateChanged) TemplateChanged = true;
					Invalidate();
				}
				else if (_Shifting11Image && _SelectedObjects.Count == 1 &&
					(_SelectedObjects[0].GetType() == typeof(ReportImage) || 
					_SelectedObjects[0].GetType() == typeof(ReportImageCluster)))
				{
					float dispScale = maxWidth /
						(_SelectedObjects[0].Parent.DPI *
						_SelectedObjects[0].Parent.PageWidth);

					if (_SelectedObjects[0].GetType() == typeof(ReportImage))
					{
						ReportImage roImage = (ReportImage)_SelectedObjects[0];
						float deltaXPercent = deltaX / (roImage.Parent.DPI * dispScale);
						float deltaYPercent = deltaY / (roImage.Parent.DPI * dispScale);

						// A single image gets the per-event delta, since _DragPoint is reset right
						// after.
						roImage.SetImageOffset(deltaXPercent, deltaYPercent);
						_DragPoint = new Point(e.Location.X, e.Location.Y);
					}
					else
					{
						ReportImageCluster cluster = (ReportImageCluster)_SelectedObjects[0];
						// A cluster's starting offset is read once and _DragPoint is left
						// unchanged, so the delta is the total since the drag began and is added
						// to that base. Example: base X 0.1 plus a 30 pixel drag at DPI 100 and
						// dispScale 1.0 gives 0.4.
						if (!mFetchedOffset)
						{
							mFetchedOffset = true;
							mOffsetBase = cluster.GetImageOffset();
						}

						float deltaXPercent = deltaX / (cluster.DPI * dispScale);
						float deltaYPercent = deltaY / (cluster.DPI * dispScale);

						cluster.SetImageOffset(mOffsetBase.X + deltaXPercent, mOffsetBase.Y + deltaYPercent);
					}

					Invalidate();
				}
				else
				{
					// A non-null region means the drag rectangle is tracking the mouse and only
					// the area it touched needs repainting.
					Region dirtyRegion = _DragRect.UpdateMarkup(e.X, e.Y);

					// Mouse tracking is on,
					// so invalidate the area from
					// where the mouse has been to 
					// where it is now
					if (dirtyRegion != null)
					{
						this.Invalidate(dirtyRegion);
					}
					else// find out if we hit a ReportObject that is currently selected
					{
						// Hover handling lays the pages out again as they are drawn to find which
						// selected objects are under the cursor.
						if (_SelectedObjects.Count > 0)
						{
							ArrayList hitSelectedObjects = new ArrayList();

							Rectangle pt = new Rectangle(e.X, e.Y, 1, 1);

							// select all items on the page that are supposed to be
							int yPos = toolStrip.Bottom + DispMargin / 6 - _VScrollOffset;
							int xPos = DispMargin - _HScrollOffset;
							maxWidth = (int)(((ClientRectangle.Width - SCROLLBAR_WIDTH) * _ViewMagnification) - DispMargin * 2);
							Point[] pagePoints = new Point[_ReportPages.Count];
							PointF relPoint = PointF.Empty;
							foreach (ReportPage page in _ReportPages)
							{
								// The size returned by Draw sets how far the next page starts
								// below this one.
								Size pageSize = page.Draw(null, new Point(DispMargin - _HScrollOffset, yPos), maxWidth, false);

								int xPosToUse = xPos;
								// In the one-dimensional layout, a page narrower than the client
								// area is centered. Example: client 1000, scrollbar 20, page 700,
								// margin 40 gives a shift of (1000-20-700-80)/2 = 100.
								if (LayoutMode.Mode == EditingMode.Layouts_1D)
								{
									if (pageSize.Width < this.ClientRectangle.Width - SCROLLBAR_WIDTH)
									{
										xPosToUse += (this.ClientRectangle.Width - SCROLLBAR_WIDTH - pageSize.Width - DispMargin * 2) / 2;
									}
								}
								PointF pagePoint;
								if (page.PointOnPage(e.Location, new Point(xPosToUse, yPos), maxWidth, out pagePoint))
								{
									relPoint = pagePoint;
									List<ReportObjectBase> pageHits = page.SelectObjects(pt, new Point(xPosToUse, yPos), maxWidth);
									// Origins are stored by PageNumber - 1, and only for pages
									// under the cursor; every other slot stays at (0,0).
									pagePoints[page.PageNumber - 1] = new Point(xPosToUse, yPos);
									foreach (ReportObjectBase hitObject in pageHits)
									{
										hitSelectedObjects.Add(hitObject);
									}
								}
								yPos += pageSize.Height + DispMargin;
							}

							// A single selected image with highlighted measurements under the
							// cursor shows a hand over a measurement. Its page-relative point is
							// offset by the image's X and Y before the lookup. Returning here
							// skips the resize cursor logic.
							if (_SelectedObjects.Count == 1 && _SelectedObjects[0].GetType() == typeof(ReportImage) &&
								((ReportImage)_SelectedObjects[0]).HilightCephMeasurements &&
								hitSelectedObjects.Contains(_SelectedObjects[0]))
							{
								PointF cPoint = new PointF(relPoint.X + _SelectedObjects[0].X,
									relPoint.Y + _SelectedObjects[0].Y);

								int id = ((ReportImage)_SelectedObjects[0]).GetCephMeasurementIdAtPoint(cPoint);
								if (id >= 0)
								{
									Cursor = Cursors.Hand;
								}
								else
								{
									Cursor = Cursors.Default;
								}
								return;
							}

							if (toolBtnLock.Checked)
							{
								this.Cursor = Cursors.Arrow;
							}
							else if (hitSelectedObjects.Count > 0)
							{
								DragDirection obDir = DragDirection.None;

								// The target is cleared first so hovering over a body rather than
								// a corner leaves no stale resize target.
								_ResizeTarget = null;
								// The first hit object that reports a drag corner becomes the
								// resize target, with that corner as the direction.
								foreach (ReportObjectBase roBase in hitSelectedObjects)
								{
									obDir = roBase.GetDragCorner(new Point(e.Location.X, e.Location.Y),
										pagePoints[roBase.Parent.PageNumber - 1], maxWidth);
									if (obDir != DragDirection.None)
									{
										_ResizeTarget = roBase;
										_ResizeDirection = obDir;
										break;
									}
								}

								// Each corner gets a matching diagonal cursor, and no corner means
								// a move cursor.
								switch (obDir)
								{
									case DragDirection.UpLeft:
										this.Cursor = Cursors.SizeNWSE;
										break;
									case DragDirection.DownLeft:
										this.Cursor = Cursors.SizeNESW;
										break;
									case DragDirection.UpRight:
										this.Cursor = Cursors.SizeNESW;
										break;
									case DragDirection.DownRight:
										this.Cursor = Cursors.SizeNWSE;
										break;
									default:
										this.Cursor = Cursors.SizeAll;
										break;
								}
							}
							else
							{
								this.Cursor = Cursors.Default;
							}
						}
					}
				}
			}
			catch (Exception x)
			{
				Trace.WriteLine("ReportControl::OnMouseMove ; " + x.Message);
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);

			// check for a selected image
			if (_SelectedObjects.Count == 1 && _SelectedObjects[0].GetType().Name == "ReportImage")
			{
				((ReportImage)_SelectedObjects[0]).ZoomFactor += (0.01f * (e.Delta / 100));
				Invalidate();
			}
			else
			{
				// Mouse scroll wheel scrolls the pages
				if (e.Delta > 0) // and it's moving forward (scrolling up)
				{
					// A forward notch of 120 lowers the value by 12, clamped at zero.
					// _VScrollOffset is kept equal to the scrollbar value, since drawing reads the
					// offset.
					_vScroll.Value = Math.Max(0, _vScroll.Value + e.Delta / -10);
					_VScrollOffset = _vScroll.Value;
					Invalidate();
				}
				else // scrolling down
				{
					// A backward notch of -120 raises the value by 12, capped at 1 + Maximum -
					// LargeChange, the highest value the scrollbar itself can reach.
					_vScroll.Value = Math.Min(1 + _vScroll.Maximum - _vScroll.LargeChange,
						_vScroll.Value + e.Delta / -10);
					_VScrollOffset = _vScroll.Value;
					Invalidate();
				}
			}
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
		}
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
		}

		/// <summary>
		/// Setting the field to null after removal makes repeated calls do nothing.
		/// </summary>
		private void RemoveMessageFilter()
		{
			if (_MessageFilter != null)
			{
				Application.RemoveMessageFilter(_MessageFilter);
				_MessageFilter = null;
			}
		}

		/// <summary>
		/// this insert point is relative percentages of the page
		/// </summary>
		private void InsertObjectOnPage(ReportPage page, PointF insertPt)
		{
			// The previous selection is cleared so the new object becomes the only selected one.
			foreach (ReportObjectBase rObject in _SelectedObjects)
			{
				rObject.Selected = false;
			}

			_SelectedObjects.Clear();
			ReportObjectBase newReportObject = null;

			bool hasRectBounds = false;
			// add item to report page as dummy
			switch (_AddItemMode)
			{
				case ReportCursorType.DrawLabel:
					ReportLabel label = new ReportLabel("Enter Text Here", 12);
					// The label color is the inverse of the page background, so a white background
					// gives black text.
					label.TextColor = Color.FromArgb(255 - page.GetPageSettings().BackgroundColor.R,
									255 - page.GetPageSettings().BackgroundColor.G,
									255 - page.GetPageSettings().BackgroundColor.B);
					newReportObject = label;
					break;

				case ReportCursorType.DrawAnnotationLabel:
					ReportLabel label2 = new ReportLabel("Enter Text Here", 12);
					label2.IsAnnotation = true;
					label2.TextColor = Color.FromArgb(255 - page.GetPageSettings().BackgroundColor.R,
									255 - page.GetPageSettings().BackgroundColor.G,
									255 - page.GetPageSettings().BackgroundColor.B);
					newReportObject = label2;
					break;

				case ReportCursorType.DrawImage:
					newReportObject = new ReportImage(Guid.NewGuid())
					{
						ShowTitle = OptionsContainer.GetDefaultImageTitles(),
						ShowScaleLabel = OptionsContainer.GetDefaultScaleLabels(),
						ShowAnnotations = _ShowImageAnnotations,
						ShowAnonymizers = _ShowImageAnonymizers,
						MisarioPatientID = VeltalorPatientInfoStrings.Get().PatientID,
						MisarioPatientTimepoint = VeltalorPatientInfoStrings.Get().TP
					};
					break;

				case ReportCursorType.DrawImageCluster:
					ReportImageCluster cluster = new ReportImageCluster(Guid.NewGuid());
					newReportObject = cluster;
					break;

				// A page with exactly one image is linked to it, whether or not it has measurement
				// data. With several images, the first with data is used, and with none the list
				// stays unlinked.
				case ReportCursorType.DrawMeasurements:
					ReportCephMeasurementsList cobj = new ReportCephMeasurementsList();
					cobj.SetParent(page);
					ReportImage[] pimgs = page.GetImageObjects();
					// link to the single image on this page, or to the first one with ceph data
					if (pimgs.Length == 1)
					{
						cobj.LinkedImageGuid = pimgs[0].ID;
						if (pimgs[0].HasCephData)
						{
							cobj.CephData = pimgs[0].GetCephData();
						}
					}
					else
					{
						foreach (ReportImage rimg in pimgs)
						{
							if(rimg.HasCephData)
							{
								cobj.LinkedImageGuid = rimg.ID;
								cobj.CephData = rimg.GetCephData();
								break;
							}
						}
					}
					newReportObject = cobj;
					break;

				case ReportCursorType.DrawEllipse:
					ReportShape newShape = new ReportShape(ReportShapeType.Ellipse);
					// Shapes become annotations only in the two-dimensional preview mode.
					if (LayoutMode.Mode == EditingMode.Layouts_2D_Preview)
					{
						newShape.IsAnnotation = true;
					}
					else
					{
						newShape.IsAnnotation = false;
					}
					newReportObject = newShape;
					// For the shape cases, this flag sends placement through the endpoint branch
					// below.
					hasRectBounds = true;
					break;
				case ReportCursorType.DrawRectangle:
					ReportShape newRectangle = new ReportShape(ReportShapeType.Rectangle);
					if (LayoutMode.Mode == EditingMode.Layouts_2D_Preview)
					{
						newRectangle.IsAnnotation = true;
					}
					else
					{
						newRectangle.IsAnnotation = false;
					}
					newReportObject = newRectangle;
					hasRectBounds = true;
					break;
				case ReportCursorType.DrawLine:
					ReportShape newLine = new ReportShape(ReportShapeType.Line);
					if (LayoutMode.Mode == EditingMode.Layouts_2D_Preview)
					{
						newLine.IsAnnotation = true;
					}
					else
					{
						newLine.IsAnnotation = false;
					}
					newReportObject = newLine;
					hasRectBounds = true;
					break;
				case ReportCursorType.DrawArrow:
					ReportShape newArrow = new ReportShape(ReportShapeType.Arrow);
					if (LayoutMode.Mode == EditingMode.Layouts_2D_Preview)
					{
						newArrow.IsAnnotation = true;
					}
					else
					{
						newArrow.IsAnnotation = false;
					}
					newReportObject = newArrow;
					hasRectBounds = true;
					break;
			}

			// The new object starts 0.01 across at the insert point, so it has a nonzero size
			// before any resize.
			if (!hasRectBounds)
			{
				newReportObject.Width = 0.01f;
				newReportObject.Height = 0.01f;
				newReportObject.X = insertPt.X;
				newReportObject.Y = insertPt.Y;
			}
			else
			{
				newReportObject.StartX = insertPt.X;
				newReportObject.StartY = insertPt.Y;
				newReportObject.EndX = insertPt.X + 0.01f;
				newReportObject.EndY = insertPt.Y + 0.01f;
			}
			newReportObject.Selected = true;
			page.AddReportObject(newReportObject);
			_SelectedObjects.Add(newReportObject);

			// Setting the lower-right corner as the resize target lets later resize steps drag
			// that corner from the insert point.
			_ResizeTarget = newReportObject;
			_ResizeDirection = DragDirection.DownRight;

			// The undo manager snapshots the new object right after it is added.
			UndoRedoManager.TakeSnapshot(newReportObject, true);

			this.Invalidate();
			// Adding an annotation does not mark the template as changed.
			if (!newReportObject.IsAnnotation) TemplateChanged = true;
		}

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			// Any dragged data is accepted as a copy without checking its format.
			drgevent.Effect = DragDropEffects.Copy;
			base.OnDragOver(drgevent);
		}
		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			drgevent.Effect = DragDropEffects.Copy;
			base.OnDragEnter(drgevent);
		}
	}
}
