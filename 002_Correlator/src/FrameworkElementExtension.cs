/*
 * Helpers that find the ListView row, list and row index holding a control from a data template,
 * plus sibling lookup in the visual tree.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Correlator
{
    public static class FrameworkElementExtension
    {
        public static ListViewItem GetListViewItem(this FrameworkElement control)
        {
            FrameworkElement curControl = control.TemplatedParent as FrameworkElement;
            // Climbs templated parents until the next one is a ListViewItem; the control must sit
            // inside a ListViewItem's template.
            while ((curControl.TemplatedParent as FrameworkElement) is not ListViewItem) { curControl = (curControl.TemplatedParent as FrameworkElement) ; }
            return curControl.TemplatedParent as ListViewItem;
        }

        public static DependencyObject Sibling(this FrameworkElement control, int index)
        {
            // index is a position among the parent's visual children, not an offset from this
            // control.
            return VisualTreeHelper.GetChild(VisualTreeHelper.GetParent(control), index);
        }

        public static ListView GetListView(this ListViewItem item)
        {
            return ItemsControl.ItemsControlFromItemContainer(item) as ListView;
 
        }

        public static ListView GetListView(this FrameworkElement control)
        {
            return ItemsControl.ItemsControlFromItemContainer(control.GetListViewItem()) as ListView;
        }

        public static int GetIndex(this FrameworkElement control)
        {
            // Row position of the control's ListViewItem within its own ListView.
            return control.GetListView().ItemContainerGenerator.IndexFromContainer(control.GetListViewItem());
        }
        
        public static List<T> ToList<T>(this ObservableCollection<T> collection)
        {
            // Copies into a new list, a snapshot unaffected by later changes.
            List<T> list = new List<T>();
            foreach (T item in collection)
            {
                list.Add(item);
            }
            return list;
        }
       
    }

    
}
