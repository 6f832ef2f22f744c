/*
 * Tests of UndoRedoActionManager on a page that has no report control. Each test puts objects on
 * the page, takes a snapshot, changes the objects, then calls Undo and Redo and checks the values.
 * A list snapshot covers a drag, a single-object snapshot covers a dialog edit, and a snapshot
 * passed true covers a newly drawn object.
 */
using System.Collections.Generic;
using Imaging.Reports;
using Imaging.Reports.ReportObjects;
using Xunit;

namespace Imaging.Reports.Tests
{
    /// <summary>
    /// Undo and redo of the changes the report control snapshots: a drag of the selection, a
    /// label edit in its properties dialog and a newly drawn object.
    /// </summary>
    public class UndoRedoTests
    {
        /// <summary>
        /// xUnit builds a new class instance for each test, so every test starts with an empty undo
        /// and redo history.
        /// </summary>
        private readonly UndoRedoActionManager _Manager = new UndoRedoActionManager();
        /// <summary>
        /// The page is built with null as its control, so objects can be added without a report
        /// window.
        /// </summary>
        private readonly ReportPage _Page = new ReportPage(null);

        /// <summary>
        /// Puts a label on the page at (1.25, 2), 3 wide and 0.5 high, as a known starting point
        /// for the checks.
        /// </summary>
        private ReportLabel AddLabel()
        {
            ReportLabel label = new ReportLabel("Name");
            label.X = 1.25f;
            label.Y = 2f;
            label.Width = 3f;
            label.Height = 0.5f;
            _Page.AddReportObject(label);
            return label;
        }

        [Fact]
        public void UndoOfMoveRestoresPositionAndRedoMovesAgain()
        {
            ReportLabel label = AddLabel();
            _Manager.TakeSnapshot(new List<ReportObjectBase> { label });
            label.X += 0.75f;
            label.Y += 1.5f;

            _Manager.Undo();
            Assert.Equal(1.25f, label.X);
            Assert.Equal(2f, label.Y);
            Assert.False(_Manager.HasUndoInfo);
            Assert.True(_Manager.HasRedoInfo);

            // Redo moves the label again: X becomes 1.25 + 0.75 = 2 and Y becomes 2 + 1.5 = 3.5.
            _Manager.Redo();
            Assert.Equal(2f, label.X);
            Assert.Equal(3.5f, label.Y);
            Assert.True(_Manager.HasUndoInfo);
            Assert.False(_Manager.HasRedoInfo);
        }

        [Fact]
        public void UndoOfLineMoveRestoresEndPoints()
        {
            ReportShape line = new ReportShape(ReportShapeType.Line);
            line.StartPoint = new System.Drawing.PointF(1f, 1f);
            line.EndPoint = new System.Drawing.PointF(3f, 2f);
            _Page.AddReportObject(line);
            _Manager.TakeSnapshot(new List<ReportObjectBase> { line });
            line.StartX += 0.5f;
            line.StartY += 0.5f;
            line.EndX += 0.5f;
            line.EndY += 0.5f;

            // Undo restores both end points, and X and Width follow them: X is 1 and Width is 3 -
            // 1 = 2.
            _Manager.Undo();
            Assert.Equal(new System.Drawing.PointF(1f, 1f), line.StartPoint);
            Assert.Equal(new System.Drawing.PointF(3f, 2f), line.EndPoint);
            Assert.Equal(1f, line.X);
            Assert.Equal(2f, line.Width);
        }

        [Fact]
        public void UndoOfLabelTextChangeRestoresTextAndRedoAppliesIt()
        {
            ReportLabel label = AddLabel();
            _Manager.TakeSnapshot(label);
            label.Text = "Other";
            label.ShowBorder = true;

            _Manager.Undo();
            Assert.Equal("Name", label.Text);
            Assert.False(label.ShowBorder);

            _Manager.Redo();
            Assert.Equal("Other", label.Text);
            Assert.True(label.ShowBorder);
        }

        [Fact]
        public void UndoWhileDialogOpenKeepsTheDialogsStartingPoint()
        {
            ReportLabel label = AddLabel();
            _Manager.TakeSnapshot(label);
            label.Text = "First";

            _Manager.UndoNoPop();
            Assert.Equal("Name", label.Text);
            Assert.True(_Manager.HasUndoInfo);

            label.Text = "Second";
            // UndoNoPop keeps the snapshot, so a second call still returns the text to "Name", not
            // to "First".
            _Manager.UndoNoPop();
            Assert.Equal("Name", label.Text);
        }

        [Fact]
        public void UndoOfNewObjectTakesItOffItsPageAndRedoPutsItBack()
        {
            ReportShape shape = new ReportShape(ReportShapeType.Rectangle);
            _Page.AddReportObject(shape);
            _Manager.TakeSnapshot(shape, true);

            _Manager.Undo();
            Assert.DoesNotContain(shape, _Page.GetAllObjects());

            _Manager.Redo();
            Assert.Contains(shape, _Page.GetAllObjects());

            // Redo leaves an undo entry behind, so the object can be taken off the page a second
            // time.
            _Manager.Undo();
            Assert.DoesNotContain(shape, _Page.GetAllObjects());
        }
    }
}
