/*
 * Code-behind that lets a sensor trace be dragged out of a ListBox. The left-button press stores
 * the start position. A move with the button held that goes past the system drag distance finds
 * the item under the pointer and starts a move drag carrying its Trace.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace IxmeLia.Controls
{
    public partial class RecordControl
    {
        private Point startPoint;

        public RecordControl()
        {
            InitializeComponent();
        }

        private void Sensor_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            startPoint = e.GetPosition(null);
        }

        private void Sensor_MouseMove(object sender, MouseEventArgs e)
        {
            // Get the current mouse position
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                Point mousePos = e.GetPosition(null);
                Vector diff = startPoint - mousePos;

                // Either axis past the system minimum starts the drag; for example, a 5-pixel
                // horizontal move with a minimum of 4.
                if (Math.Abs(diff.X) > SystemParameters.MinimumHorizontalDragDistance ||
                    Math.Abs(diff.Y) > SystemParameters.MinimumVerticalDragDistance)
                {
                    // Get the dragged ListViewItem
                    var listView = sender as ListBox;
                    // OriginalSource is the element actually hit, often a child inside the item,
                    // so the visual tree is walked up to its ListBoxItem.
                    ListBoxItem listViewItem = FindAncestor<ListBoxItem>((DependencyObject) e.OriginalSource);
                    if (listView == null || listViewItem == null) return;
                    var uiElement = listView.ItemContainerGenerator.ItemFromContainer(listViewItem) as Trace;
                    // Find the data behind the ListViewItem

                    // Initialize the drag & drop operation
                    if (uiElement != null)
                    {
                        // The Trace is stored under the custom "SensorDrag" format; DoDragDrop
                        // blocks until the drop completes or is cancelled.
                        var dragData = new DataObject("SensorDrag", uiElement);
                        DragDrop.DoDragDrop(listViewItem, dragData, DragDropEffects.Move);
                    }
                }
            }
        }

        // Helper to search up the VisualTree
        private static T FindAncestor<T>(DependencyObject current)
            where T : DependencyObject
        {
            // The check starts with current itself, so a hit on the item returns it at once; null
            // comes back when the root is passed without a match.
            do
            {
                if (current is T)
                {
                    return (T) current;
                }
                current = VisualTreeHelper.GetParent(current);
            } while (current != null);
            return null;
        }
    }
}
