/*
 * Lays children out in equal cells sized to the largest measured child. In Horizontal orientation
 * they wrap across the width and the panel scrolls vertically by LocationOffset; Vertical is the
 * reverse. A press in the preview phase starts a drag, and a per-frame CompositionTarget.Rendering
 * handler then moves LocationOffset with the pointer, cutting motion past either end to a tenth.
 * Release sets a snapped, clamped TargetOffset that later frames ease toward; any overshoot then
 * springs back and the handler unsubscribes itself. MeasureOverride flags the grid for rebuilding,
 * ArrangeOverride stores each child's cell origin and places it shifted by the offset, and
 * SelectedIndex changes move TargetOffset to bring an item into view.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace hpUIFramework
{
    /// <summary>
    /// Wrap panel whose content can be dragged with the mouse or by touch, with inertia and snapping.
    /// </summary>
    public class DirectManipulationWrapPanel : Panel, IDirectManipulationPanel
    {
        /// <summary>
        /// Cell width and height. They only ever grow, because MeasureOverride raises them to the
        /// largest desired size seen and never lowers them.
        /// </summary>
        private double _w;
        private double _h;
        /// <summary>
        /// Grid dimensions computed in ArrangeOverride. Both stay 0 until the first arrange, which
        /// OnSelectedIndexChanged checks before acting.
        /// </summary>
        private int _numColumns;
        private int _numRows;
        /// <summary>
        /// Pointer position at the press, used only to test whether movement has passed
        /// MovementThreshold.
        /// </summary>
        private Point _startPosition;
        /// <summary>
        /// Pointer position at the end of the previous frame. Its difference to the current
        /// position is the per-frame drag delta, and at release it gives the fling amount.
        /// </summary>
        private Point _lastPosition;
        private double _speed;
        /// <summary>
        /// Becomes true once the pointer leaves the threshold box around the start position. Until
        /// then frames don't move the content, so a plain click does not scroll.
        /// </summary>
        private bool _moved;
        private bool _isDragging;
        /// <summary>
        /// Prevents subscribing the frame handler twice.
        /// </summary>
        private bool _handlerAssigned;
        /// <summary>
        /// Set by every measure pass and cleared once ArrangeOverride has rebuilt the grid, so cell
        /// positions are recomputed only after a measure.
        /// </summary>
        private bool _childLocationInvalidated;
        /// <summary>
        /// Kept in a field so the same delegate instance is added to and removed from
        /// CompositionTarget.Rendering.
        /// </summary>
        private EventHandler _renderingHandler;

        public DirectManipulationWrapPanel()
        {
            // Tunnelling preview events let the panel see presses and releases even when a child
            // handles the bubbling mouse events.
            this.PreviewMouseLeftButtonDown += DirectManipulationWrapPanel_MouseLeftButtonDown;
            this.PreviewMouseLeftButtonUp += DirectManipulationWrapPanel_MouseLeftButtonUp;
            _renderingHandler = new EventHandler(CompositionTarget_Rendering);
            // Children are arranged at offsets that can lie outside the panel, so clipping keeps
            // them from drawing past its bounds.
            this.ClipToBounds = true;
            // A transparent brush, unlike a null background, makes empty parts of the panel
            // hit-testable, so drags can start between items.
            Background = new SolidColorBrush(Colors.Transparent);
        }

        private void AttachRenderingHandler()
        {
            if (!_handlerAssigned)
            {
                _handlerAssigned = true;
                CompositionTarget.Rendering += _renderingHandler;
            }
        }

        private void DetachRenderingHandler()
        {
            // Clearing the flag lets a later AttachRenderingHandler subscribe again.
            _handlerAssigned = false;
            CompositionTarget.Rendering -= _renderingHandler;
        }

        private void DirectManipulationWrapPanel_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Total extent along the scroll axis is the cell size times the row or column count.
            // Dragging needs it to exceed the panel, unless DragContentWhenFullyVisible is set.
            bool contentExceeds =
                (Orientation == Orientation.Horizontal && _h * _numRows > this.ActualHeight) ||
                (Orientation == Orientation.Vertical && _w * _numColumns > this.ActualWidth);

            if (DragContentWhenFullyVisible || contentExceeds)
            {
                // A second press while already dragging does not reset the start position.
                if (!_isDragging)
                {
                    _isDragging = true;
                    // Both positions start at the press point, so the first frame's delta is zero.
                    _startPosition = _lastPosition = Mouse.GetPosition(this);
                    _moved = false;
                    // From here on, frames drive the drag; there is no mouse-move handler.
                    AttachRenderingHandler();
                }
            }
        }

        private void DirectManipulationWrapPanel_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A release that did not start a drag leaves TargetOffset untouched.
            if (!_isDragging) return;

            _isDragging = false;
            // DragBy captured the mouse once movement began; releasing it here returns input to
            // normal hit testing.
            if (this.IsMouseCaptured)
            {
                Mouse.Capture(null);
            }

            // Only the movement between the last frame and the release counts toward the fling.
            Point position = Mouse.GetPosition(this);
            switch (Orientation)
            {
                case Orientation.Horizontal:
                    // Horizontal orientation wraps across the width, so scrolling is vertical and
                    // only Y matters.
                    if (_lastPosition.Y != position.Y)
                    {
                        // Projects the offset ten times the last frame's delta further, then
                        // rounds to a whole number of rows. Example: LocationOffset -130, _h 50
                        // and last delta 3 give (-130 - 30) / 50 = -3.2, which rounds to -3, so
                        // TargetOffset is -150.
                        TargetOffset = _h * Math.Round((LocationOffset - (_lastPosition.Y - position.Y) * 10d) / _h);
                        // Most negative offset allowed, where the last row's bottom meets the
                        // panel's bottom edge.
                        double minOffset = this.ActualHeight - _numRows * _h;
                        // The upper bound 0 is checked first, and only otherwise the lower bound
                        // minOffset.
                        if (TargetOffset > 0d)
                        {
                            TargetOffset = 0d;
                        }
                        else if (TargetOffset < minOffset)
                        {
                            TargetOffset = minOffset;
                        }
                    }
                    else
                    {
                        // With no motion in the last frame there is no fling. Target equals the
                        // current offset, so the next frame goes straight to the spring-back
                        // check.
                        TargetOffset = LocationOffset;
                    }
                    break;
                case Orientation.Vertical:
                    if (_lastPosition.X != position.X)
                    {
                        // Same projection as the horizontal case, along X and in whole columns of
                        // width _w.
                        TargetOffset = _w * Math.Round((LocationOffset - (_lastPosition.X - position.X) * 10d) / _w);
                        double minOffset = this.ActualWidth - _numColumns * _w;
                        if (TargetOffset > 0d)
                        {
                            TargetOffset = 0d;
                        }
                        else if (TargetOffset < minOffset)
                        {
                            TargetOffset = minOffset;
                        }
                    }
                    else
                    {
                        TargetOffset = LocationOffset;
                    }
                    break;
            }
        }

        /// <summary>
        /// Moves the content with the pointer along the scroll axis. Speed is last minus current
        /// position, so a pointer moving down gives a negative speed and raises LocationOffset.
        /// </summary>
        private void DragBy(double speed, double minOffset)
        {
            _speed = speed;
            // The first clause catches a step that would push the offset above 0, the second one
            // that would push it below minOffset. In either overscroll case only a tenth of the
            // step is applied, giving a rubber-band feel.
            if ((LocationOffset - _speed > 0d && _speed < 0d) || (LocationOffset - _speed < minOffset && _speed > 0d))
            {
                LocationOffset -= _speed * 0.1;
            }
            else
            {
                LocationOffset -= _speed;
            }
            // Capture is taken only after the threshold is passed, so the release still reaches
            // the panel if the pointer leaves it.
            if (!this.IsMouseCaptured)
            {
                Mouse.Capture(this);
            }
        }

        /// <summary>
        /// Called on each idle frame. It pulls an overscrolled offset back by the fraction Inertia
        /// of the overshoot. Example with Inertia 0.3: offset 40 becomes 28, then 19.6, and so on
        /// until it is within 0.05 of the bound.
        /// </summary>
        private void SpringBack(double minOffset)
        {
            // The 0.05 tolerance ends an exponential approach that would otherwise never reach the
            // bound exactly.
            if (LocationOffset > 0.05)
            {
                LocationOffset -= LocationOffset * Inertia;
            }
            else if (LocationOffset < minOffset - 0.05)
            {
                LocationOffset -= (LocationOffset - minOffset) * Inertia;
            }
            else
            {
                // Inside the range the motion is over, and frames stop being handled until the
                // next press or selection change.
                DetachRenderingHandler();
            }
        }

        /// <summary>
        /// Runs on each WPF frame while subscribed. It follows the pointer while dragging,
        /// otherwise eases toward TargetOffset, and once there springs back within bounds.
        /// </summary>
        private void CompositionTarget_Rendering(object sender, EventArgs e)
        {
            if (_isDragging)
            {
                Point position = Mouse.GetPosition(this);
                // The threshold is tested on both axes, so movement across the scroll axis also
                // starts the drag.
                if (!_moved)
                {
                    Vector delta = _startPosition - position;
                    if (Math.Abs(delta.X) > MovementThreshold || Math.Abs(delta.Y) > MovementThreshold)
                    {
                        _moved = true;
                    }
                }

                if (_moved)
                {
                    switch (Orientation)
                    {
                        case Orientation.Horizontal:
                            // The second argument is panel extent minus content extent, which is
                            // negative when the content is larger.
                            DragBy(_lastPosition.Y - position.Y, this.ActualHeight - _numRows * _h);
                            break;
                        case Orientation.Vertical:
                            DragBy(_lastPosition.X - position.X, this.ActualWidth - _numColumns * _w);
                            break;
                    }
                }

                // Read after DragBy, so the next frame's delta starts from here.
                _lastPosition = Mouse.GetPosition(this);
                return;
            }

            if (LocationOffset != TargetOffset)
            {
                // Eases at half the Inertia rate. With Inertia 0.3, each frame covers 15% of the
                // remaining distance.
                LocationOffset -= (LocationOffset - TargetOffset) * (Inertia * 0.5);
                // Within one pixel the offset snaps exactly onto the target, so the equality test
                // above can succeed on the next frame.
                if (Math.Abs(LocationOffset - TargetOffset) < 1d)
                {
                    LocationOffset = TargetOffset;
                }
            }
            else
            {
                switch (Orientation)
                {
                    case Orientation.Horizontal:
                        SpringBack(this.ActualHeight - _numRows * _h);
                        break;
                    case Orientation.Vertical:
                        SpringBack(this.ActualWidth - _numColumns * _w);
                        break;
                }
                // Keeps target and current offset equal during spring-back, so the next frame
                // takes this branch again instead of easing back out of range.
                TargetOffset = LocationOffset;
            }
        }

        /// <summary>
        /// Children outside the visible band, judged by their last stored location moved by
        /// LocationOffset, are not measured, which keeps long lists cheap.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            // Any measure forces the next arrange to recompute the grid and every child's
            // location.
            _childLocationInvalidated = true;

            foreach (FrameworkElement child in InternalChildren)
            {
                // ReadLocalValue returns UnsetValue for children not yet placed, and those are
                // always measured.
                object location = child.ReadLocalValue(ChildLocationProperty);
                if (location != DependencyProperty.UnsetValue)
                {
                    Point point = (Point)location;
                    bool visible = false;
                    switch (Orientation)
                    {
                        case Orientation.Horizontal:
                            // The cell, shifted by LocationOffset, must overlap the range from 0
                            // to the available height on the scroll axis.
                            visible = point.Y + LocationOffset + _h > 0d && point.Y + LocationOffset < availableSize.Height;
                            break;
                        case Orientation.Vertical:
                            visible = point.X + LocationOffset + _w > 0d && point.X + LocationOffset < availableSize.Width;
                            break;
                    }
                    if (!visible) continue;
                }

                // Each child is measured with the full available size, so its desired size is not
                // limited to the current cell.
                child.Measure(availableSize);
                if (child.DesiredSize.Width > _w)
                {
                    _w = child.DesiredSize.Width;
                }
                if (child.DesiredSize.Height > _h)
                {
                    _h = child.DesiredSize.Height;
                }
            }

            // In an unbounded direction the panel asks for one cell rather than infinity.
            if (double.IsInfinity(availableSize.Width))
            {
                availableSize.Width = _w;
            }
            if (double.IsInfinity(availableSize.Height))
            {
                availableSize.Height = _h;
            }
            return availableSize;
        }

        /// <summary>
        /// The grid is rebuilt only after a measure; changes to the offset alone just reposition
        /// children.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (_childLocationInvalidated)
            {
                switch (Orientation)
                {
                    case Orientation.Horizontal:
                        // Example: width 320 and _w 100 give 3 columns, and 10 children then need
                        // ceil(10 / 3) = 4 rows.
                        _numColumns = (int)(finalSize.Width / _w);
                        _numRows = (int)Math.Ceiling((double)InternalChildren.Count / _numColumns);
                        break;
                    case Orientation.Vertical:
                        _numRows = (int)(finalSize.Height / _h);
                        _numColumns = (int)Math.Ceiling((double)InternalChildren.Count / _numRows);
                        break;
                }

                int index = 0;
                switch (Orientation)
                {
                    case Orientation.Horizontal:
                        // Row-major fill: the index runs across a row before moving down. The
                        // vertical case below fills each column top to bottom first.
                        for (int row = 0; row < _numRows; row++)
                        {
                            for (int column = 0; column < _numColumns; column++)
                            {
                                if (index < InternalChildren.Count)
                                {
                                    UIElement child = InternalChildren[index];
                                    if (child != null)
                                    {
                                        child.SetValue(ChildLocationProperty, new Point(column * _w, row * _h));
                                    }
                                }
                                // The index increments even past the last child, so cells at the
                                // end of the final row stay empty.
                                index++;
                            }
                        }
                        break;
                    case Orientation.Vertical:
                        for (int column = 0; column < _numColumns; column++)
                        {
                            for (int row = 0; row < _numRows; row++)
                            {
                                if (index < InternalChildren.Count)
                                {
                                    UIElement child = InternalChildren[index];
                                    if (child != null)
                                    {
                                        // The stored location is the cell origin without the
                                        // offset; the offset is added when arranging.
                                        child.SetValue(ChildLocationProperty, new Point(column * _w, row * _h));
                                    }
                                }
                                index++;
                            }
                        }
                        break;
                }
                _childLocationInvalidated = false;
            }

            foreach (FrameworkElement child in InternalChildren)
            {
                Point location = (Point)child.ReadLocalValue(ChildLocationProperty);
                // Horizontal children are tested on X, the wrap axis, and placed on Y with
                // LocationOffset added; vertical ones the reverse. Children failing the test are
                // not arranged in this pass.
                switch (Orientation)
                {
                    case Orientation.Horizontal:
                        if (location.X + _w > 0d && location.X < finalSize.Width)
                        {
                            child.Arrange(new Rect(location.X, LocationOffset + location.Y, _w, _h));
                        }
                        break;
                    case Orientation.Vertical:
                        if (location.Y + _h > 0d && location.Y < finalSize.Height)
                        {
                            child.Arrange(new Rect(LocationOffset + location.X, location.Y, _w, _h));
                        }
                        break;
                }
            }

            // Edge fractions are refreshed on every arrange, and each LocationOffset change
            // triggers one through AffectsArrange.
            CheckEdgeBoundaries();
            return finalSize;
        }

        /// <summary>
        /// Sets ShowingListBegin and ShowingListEnd to how far content extends past the start and
        /// end edges, in units of EdgeItemFadeNumber cells, capped at 1. Example: _h 50,
        /// EdgeItemFadeNumber 2 and offset -50 give Begin = 50 / 100 = 0.5.
        /// </summary>
        private void CheckEdgeBoundaries()
        {
            switch (Orientation)
            {
                case Orientation.Horizontal:
                    {
                        // When all rows fit, no edge hides content and both fractions are 0.
                        if (_numRows * _h <= this.ActualHeight)
                        {
                            ShowingListBegin = ShowingListEnd = 0d;
                            return;
                        }
                        if (LocationOffset >= 0d)
                        {
                            ShowingListBegin = 0d;
                        }
                        else
                        {
                            ShowingListBegin = Math.Min(1d, Math.Abs(LocationOffset) / (EdgeItemFadeNumber * _h));
                        }
                        double minOffset = this.ActualHeight - _numRows * _h;
                        // At or past the end nothing lies beyond, so End is 0.
                        if (LocationOffset <= minOffset)
                        {
                            ShowingListEnd = 0d;
                            return;
                        }
                        // Uses the distance still scrollable. Example: panel 300 with 10 rows of
                        // 50 gives minOffset -200; offset -150 then gives 50 / 100 = 0.5.
                        ShowingListEnd = Math.Min(1d, (LocationOffset - minOffset) / (EdgeItemFadeNumber * _h));
                        break;
                    }
                case Orientation.Vertical:
                    {
                        if (_numColumns * _w <= this.ActualWidth)
                        {
                            ShowingListBegin = ShowingListEnd = 0d;
                            return;
                        }
                        if (LocationOffset >= 0d)
                        {
                            ShowingListBegin = 0d;
                        }
                        else
                        {
                            ShowingListBegin = Math.Min(1d, Math.Abs(LocationOffset) / (EdgeItemFadeNumber * _w));
                        }
                        double minOffset = this.ActualWidth - _numColumns * _w;
                        if (LocationOffset <= minOffset)
                        {
                            ShowingListEnd = 0d;
                            return;
                        }
                        ShowingListEnd = Math.Min(1d, (LocationOffset - minOffset) / (EdgeItemFadeNumber * _w));
                        break;
                    }
            }
        }

        /// <summary>
        /// Accessors for the private attached location. ArrangeOverride overwrites these values
        /// whenever it rebuilds the grid.
        /// </summary>
        public static void SetChildLocation(UIElement element, Point point)
        {
            element.SetValue(ChildLocationProperty, point);
        }

        public static Point GetChildLocation(UIElement element)
        {
            return (Point)element.GetValue(ChildLocationProperty);
        }

        /// <summary>
        /// Scroll offset along the scroll axis. At 0 the start is shown, and more negative values
        /// reveal later rows or columns; AffectsArrange makes every change re-place children.
        /// </summary>
        public double LocationOffset
        {
            get { return (double)this.GetValue(LocationOffsetProperty); }
            set { this.SetValue(LocationOffsetProperty, value); }
        }

        /// <summary>
        /// Offset the frame handler eases toward when not dragging. Setting it has no visible
        /// effect unless the frame handler is subscribed.
        /// </summary>
        public double TargetOffset
        {
            get { return (double)this.GetValue(TargetOffsetProperty); }
            set { this.SetValue(TargetOffsetProperty, value); }
        }

        public Orientation Orientation
        {
            get { return (Orientation)this.GetValue(OrientationProperty); }
            set { this.SetValue(OrientationProperty, value); }
        }

        /// <summary>
        /// Fraction of the remaining distance covered per frame. Spring-back uses it as is, and
        /// easing toward TargetOffset uses half of it.
        /// </summary>
        public double Inertia
        {
            get { return (double)this.GetValue(InertiaProperty); }
            set { this.SetValue(InertiaProperty, value); }
        }

        /// <summary>
        /// Pixels the pointer must move from the press point, on either axis, before a press
        /// becomes a drag.
        /// </summary>
        public double MovementThreshold
        {
            get { return (double)this.GetValue(MovementThresholdProperty); }
            set { this.SetValue(MovementThresholdProperty, value); }
        }

        public bool DragContentWhenFullyVisible
        {
            get { return (bool)this.GetValue(DragContentWhenFullyVisibleProperty); }
            set { this.SetValue(DragContentWhenFullyVisibleProperty, value); }
        }

        /// <summary>
        /// Index into the panel's children; -1 means none. Each change runs OnSelectedIndexChanged.
        /// </summary>
        public int SelectedIndex
        {
            get { return (int)this.GetValue(SelectedIndexProperty); }
            set { this.SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// Adjusts TargetOffset so the selected item's row (or column) comes into view, then starts
        /// the frame handler to ease toward it. Before the first arrange there are no columns or
        /// rows yet, and nothing is done.
        /// </summary>
        private static void OnSelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            DirectManipulationWrapPanel panel = d as DirectManipulationWrapPanel;
            if (panel.InternalChildren.Count > 0 && panel.SelectedIndex > -1 && panel._numColumns > 0 && panel._numRows > 0)
            {
                FrameworkElement item = panel.InternalChildren[panel.SelectedIndex] as FrameworkElement;
                switch (panel.Orientation)
                {
                    case Orientation.Horizontal:
                        {
                            // Integer division gives the item's row, which is multiplied by the
                            // item's ActualHeight rather than _h. Example with 3 columns and
                            // height 50: index 7 is row 2, so the start is 100.
                            double itemStart = panel.SelectedIndex / panel._numColumns * item.ActualHeight;
                            if (itemStart < Math.Abs(panel.TargetOffset))
                            {
                                // Simplifies to TargetOffset + |TargetOffset| - itemStart, which
                                // for a non-positive target is -itemStart and aligns the item's
                                // top with the panel top. Example: target -300 and start 100 give
                                // -100.
                                panel.TargetOffset = panel.TargetOffset + item.ActualHeight - (item.ActualHeight - (Math.Abs(panel.TargetOffset) - itemStart));
                                panel.AttachRenderingHandler();
                            }
                            else if (itemStart + item.ActualHeight - Math.Abs(panel.TargetOffset) > panel.ActualHeight)
                            {
                                // The item reaches past the bottom, so its bottom edge is aligned
                                // with the panel's bottom.
                                panel.TargetOffset = panel.ActualHeight - (itemStart + item.ActualHeight);
                                panel.AttachRenderingHandler();
                            }
                            break;
                        }
                    case Orientation.Vertical:
                        {
                            // Same as the horizontal case, using the column index and the item's
                            // width.
                            double itemStart = panel.SelectedIndex / panel._numRows * item.ActualWidth;
                            if (itemStart < Math.Abs(panel.TargetOffset))
                            {
                                panel.TargetOffset = panel.TargetOffset + item.ActualWidth - (item.ActualWidth - (Math.Abs(panel.TargetOffset) - itemStart));
                                panel.AttachRenderingHandler();
                            }
                            else if (itemStart + item.ActualWidth - Math.Abs(panel.TargetOffset) > panel.ActualWidth)
                            {
                                panel.TargetOffset = panel.ActualWidth - (itemStart + item.ActualWidth);
                                panel.AttachRenderingHandler();
                            }
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Fraction from 0 to 1 of hidden content before the visible start, set by
        /// CheckEdgeBoundaries.
        /// </summary>
        public double ShowingListBegin
        {
            get { return (double)this.GetValue(ShowingListBeginProperty); }
            set { this.SetValue(ShowingListBeginProperty, value); }
        }

        public double ShowingListEnd
        {
            get { return (double)this.GetValue(ShowingListEndProperty); }
            set { this.SetValue(ShowingListEndProperty, value); }
        }

        /// <summary>
        /// Number of cells over which ShowingListBegin and ShowingListEnd rise from 0 to 1.
        /// </summary>
        public int EdgeItemFadeNumber
        {
            get { return (int)this.GetValue(EdgeItemFadeNumberProperty); }
            set { this.SetValue(EdgeItemFadeNumberProperty, value); }
        }

        public void ScrollToTop()
        {
            // Sets the offset directly with no easing; TargetOffset is not changed.
            LocationOffset = 0d;
        }

        public void ScrollToBottom()
        {
            // Does nothing when there are no children or the first child is not a
            // FrameworkElement.
            if (InternalChildren.Count < 1) return;

            FrameworkElement first = InternalChildren[0] as FrameworkElement;
            if (first == null) return;

            switch (Orientation)
            {
                case Orientation.Horizontal:
                    // Math.Min keeps the offset at 0 when all content fits and minOffset would be
                    // positive.
                    LocationOffset = Math.Min(0d, this.ActualHeight - _numRows * _h);
                    break;
                case Orientation.Vertical:
                    LocationOffset = Math.Min(0d, this.ActualWidth - _numColumns * _w);
                    break;
            }
        }

        /// <summary>
        /// Private attached property holding each child's cell origin before the scroll offset is
        /// added.
        /// </summary>
        private static readonly DependencyProperty ChildLocationProperty = DependencyProperty.RegisterAttached(
            "ChildLocation", typeof(Point), typeof(DirectManipulationWrapPanel),
            new FrameworkPropertyMetadata(default(Point)));

        public static readonly DependencyProperty LocationOffsetProperty = DependencyProperty.Register(
            "LocationOffset", typeof(double), typeof(DirectManipulationWrapPanel),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsArrange));

        /// <summary>
        /// No layout flags, because TargetOffset is read only by the frame and release handlers.
        /// </summary>
        public static readonly DependencyProperty TargetOffsetProperty = DependencyProperty.Register(
            "TargetOffset", typeof(double), typeof(DirectManipulationWrapPanel),
            new FrameworkPropertyMetadata(0d));

        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation", typeof(Orientation), typeof(DirectManipulationWrapPanel),
            new FrameworkPropertyMetadata(Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsArrange));

        public static readonly DependencyProperty InertiaProperty = DependencyProperty.Register(
            "Inertia", typeof(double), typeof(DirectManipulationWrapPanel),
            new FrameworkPropertyMetadata(0.3, FrameworkPropertyMetadataOptions.AffectsArrange));

        public static readonly DependencyProperty MovementThresholdProperty = DependencyProperty.Register(
            "MovementThreshold", typeof(double), typeof(DirectManipulationWrapPanel),
            new FrameworkPropertyMetadata(2d));

        public static readonly DependencyProperty DragContentWhenFullyVisibleProperty = DependencyProperty.Register(
            "DragContentWhenFullyVisible", typeof(bool), typeof(DirectManipulationWrapPanel),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsArrange));

        /// <summary>
        /// The default of -1 means no selection.
        /// </summary>
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register(
            "SelectedIndex", typeof(int), typeof(DirectManipulationWrapPanel),
            new FrameworkPropertyMetadata(-1, new PropertyChangedCallback(OnSelectedIndexChanged)));

        public static readonly DependencyProperty ShowingListBeginProperty = DependencyProperty.Register(
            "ShowingListBegin", typeof(double), typeof(DirectManipulationWrapPanel),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsArrange));

        public static readonly DependencyProperty ShowingListEndProperty = DependencyProperty.Register(
            "ShowingListEnd", typeof(double), typeof(DirectManipulationWrapPanel),
            new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.AffectsArrange));

        public static readonly DependencyProperty EdgeItemFadeNumberProperty = DependencyProperty.Register(
            "EdgeItemFadeNumber", typeof(int), typeof(DirectManipulationWrapPanel),
            new FrameworkPropertyMetadata(2, FrameworkPropertyMetadataOptions.AffectsArrange));
    }
}
