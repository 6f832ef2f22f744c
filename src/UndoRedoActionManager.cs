// Edit > Undo and Redo: a stack of steps, each the snapshots of the objects one change touched,
// taken just before the change.
using System.Collections.Generic;
using System.Drawing;
using Imaging.Reports.ReportObjects;

namespace Imaging.Reports
{
    /// <summary>
    /// Callers take a snapshot before they change an object (move, resize, properties dialog) or
    /// right after they add one. Undo puts the objects back to the snapshot and keeps their state
    /// of that moment for Redo, and Redo does the same the other way round.
    /// </summary>
    public class UndoRedoActionManager
    {
        /// <summary>
        /// Snapshot for objects whose SaveSnapshot gives none; it holds only the common part.
        /// </summary>
        private class ObjectSnapshotData : IUndoSnapshotData
        {
        }

        private Stack<List<IUndoSnapshotData>> _UndoSteps = new Stack<List<IUndoSnapshotData>>();
        private Stack<List<IUndoSnapshotData>> _RedoSteps = new Stack<List<IUndoSnapshotData>>();

        public bool HasUndoInfo
        {
            get { return _UndoSteps.Count > 0; }
        }

        public bool HasRedoInfo
        {
            get { return _RedoSteps.Count > 0; }
        }

        public void Clear()
        {
            _UndoSteps.Clear();
            _RedoSteps.Clear();
        }

        public void TakeSnapshot(ReportObjectBase reportObject)
        {
            TakeSnapshot(reportObject, false);
        }

        /// <summary>
        /// With isNewObject the object has just been added to its page, and undoing the step takes
        /// it off again.
        /// </summary>
        public void TakeSnapshot(ReportObjectBase reportObject, bool isNewObject)
        {
            List<IUndoSnapshotData> step = new List<IUndoSnapshotData>();
            step.Add(Capture(reportObject, isNewObject));
            PushStep(step);
        }

        /// <summary>
        /// All objects go into one step, so a drag of several objects is undone at once.
        /// </summary>
        public void TakeSnapshot(List<ReportObjectBase> reportObjects)
        {
            List<IUndoSnapshotData> step = new List<IUndoSnapshotData>();
            foreach (ReportObjectBase obj in reportObjects)
                step.Add(Capture(obj, false));
            PushStep(step);
        }

        /// <summary>
        /// Ctrl+Z reaches this even with nothing to undo, so an empty stack does nothing.
        /// </summary>
        public void Undo()
        {
            if (_UndoSteps.Count == 0)
                return;
            List<IUndoSnapshotData> step = _UndoSteps.Pop();
            _RedoSteps.Push(CaptureCurrent(step));
            Restore(step, true);
        }

        /// <summary>
        /// Used while a properties dialog is open: the objects go back to the state the dialog
        /// opened with, and that step stays on the stack so it can be returned to again.
        /// </summary>
        public void UndoNoPop()
        {
            if (_UndoSteps.Count == 0)
                return;
            List<IUndoSnapshotData> step = _UndoSteps.Peek();
            _RedoSteps.Push(CaptureCurrent(step));
            Restore(step, true);
        }

        public void Redo()
        {
            if (_RedoSteps.Count == 0)
                return;
            List<IUndoSnapshotData> step = _RedoSteps.Pop();
            _UndoSteps.Push(CaptureCurrent(step));
            Restore(step, false);
        }

        /// <summary>
        /// A new change makes what was undone before unreachable, so the redo steps are dropped.
        /// </summary>
        private void PushStep(List<IUndoSnapshotData> step)
        {
            _UndoSteps.Push(step);
            _RedoSteps.Clear();
        }

        /// <summary>
        /// The present state of the objects of a step, kept so that the step can be reversed.
        /// </summary>
        private static List<IUndoSnapshotData> CaptureCurrent(List<IUndoSnapshotData> step)
        {
            List<IUndoSnapshotData> current = new List<IUndoSnapshotData>();
            foreach (IUndoSnapshotData snapshot in step)
                current.Add(Capture(snapshot.ReportObject, snapshot.IsNewObject));
            return current;
        }

        private static IUndoSnapshotData Capture(ReportObjectBase obj, bool isNewObject)
        {
            IUndoSnapshotData snapshot = obj.SaveSnapshot();
            if (snapshot == null)
            {
                snapshot = new ObjectSnapshotData();
                snapshot.ParentPage = obj.Parent;
            }
            snapshot.ReportObject = obj;
            snapshot.IsNewObject = isNewObject;
            snapshot.Bounds = new RectangleF(obj.X, obj.Y, obj.Width, obj.Height);
            snapshot.StartPoint = obj.StartPoint;
            snapshot.EndPoint = obj.EndPoint;
            snapshot.Z = obj.Z;
            snapshot.LineWidth = obj.LineWidth;
            snapshot.LineColor = obj.LineColor;
            snapshot.LineStyle = obj.LineStyle;
            return snapshot;
        }

        /// <summary>
        /// undoing is true for Undo: a step that added an object then removes it. For Redo the
        /// same step puts the object back on its page.
        /// </summary>
        private static void Restore(List<IUndoSnapshotData> step, bool undoing)
        {
            foreach (IUndoSnapshotData snapshot in step)
            {
                ReportObjectBase obj = snapshot.ReportObject;
                // An object whose page has been disposed since has no page to go back to.
                if (obj.Parent == null)
                    continue;

                if (undoing && snapshot.IsNewObject)
                {
                    obj.Selected = false;
                    obj.Parent.RemoveReportObject(obj);
                    obj.Parent.IsDirty = true;
                    continue;
                }

                obj.RestoreFromSnapshotData(snapshot);

                // Objects without their own snapshot do not move themselves back to their page.
                if (snapshot.ParentPage != null && snapshot.ParentPage != obj.Parent)
                {
                    obj.Parent.RemoveReportObject(obj);
                    snapshot.ParentPage.AddReportObject(obj);
                }
                // Removing an object from its page leaves its Parent set, so a redone addition is
                // found by looking on the page.
                if (snapshot.IsNewObject && snapshot.ParentPage != null
                    && System.Array.IndexOf(snapshot.ParentPage.GetAllObjects(), obj) < 0)
                {
                    snapshot.ParentPage.AddReportObject(obj);
                }

                // A group only goes back to its page; its position and children are not restored.
                if (!(obj is ReportObjectGroup))
                    RestoreBounds(obj, snapshot);
                obj.Parent.IsDirty = true;
            }
        }

        /// <summary>
        /// Only values that differ are set. Setting an end point recomputes the box from both
        /// points, so the points go first and the box after them; for a line the box then already
        /// matches.
        /// </summary>
        private static void RestoreBounds(ReportObjectBase obj, IUndoSnapshotData snapshot)
        {
            if (obj.StartPoint != snapshot.StartPoint)
                obj.StartPoint = snapshot.StartPoint;
            if (obj.EndPoint != snapshot.EndPoint)
                obj.EndPoint = snapshot.EndPoint;

            RectangleF bounds = snapshot.Bounds;
            if (obj.X != bounds.X)
                obj.X = bounds.X;
            if (obj.Y != bounds.Y)
                obj.Y = bounds.Y;
            if (obj.Width != bounds.Width)
                obj.Width = bounds.Width;
            if (obj.Height != bounds.Height)
                obj.Height = bounds.Height;

            obj.Z = snapshot.Z;
            if (obj.LineWidth != snapshot.LineWidth)
                obj.LineWidth = snapshot.LineWidth;
            if (obj.LineColor != snapshot.LineColor)
                obj.LineColor = snapshot.LineColor;
            if (obj.LineStyle != snapshot.LineStyle)
                obj.LineStyle = snapshot.LineStyle;
        }
    }
}
