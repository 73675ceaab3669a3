/*
 * Shows the micro-action steps of one operator and lets the user edit their argument bindings by
 * drag and drop. Dropped "Action" data appends a step, and dropped "Argument" data binds a cell to
 * an operator argument. Constant buttons bind a cell to a fixed value. Each change is written
 * straight into the step's UAction, while adds, deletes and reorders are reported through
 * OnActionDrop, OnActionDelete and OnReOrder.
 */
using Library;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Threading;

namespace Correlator
{
    /// <summary>
    /// Interaction logic for BindingList.xaml
    /// </summary>
    public partial class BindingList : UserControl
    {
        Library.TypeCollection collection;
        public delegate void ActionEventDelegate(UAction action);
        public event ActionEventDelegate OnActionDrop;
        public event ActionEventDelegate OnActionDelete;

        public delegate void ReOrderEventDelegate(IEnumerable<UAction> uactions);
        public event ReOrderEventDelegate OnReOrder;

        public ObservableCollection<ColoredUAction> actions;
        public BindingList()
        {
            InitializeComponent();
            // Bound as ItemsSource so that adds, removes and moves in actions show in the list at
            // once.
            actions = new ObservableCollection<ColoredUAction>();
            list.ItemsSource = actions;
        }

        public void Set(Library.TypeCollection collection)
        {
            this.collection = collection;
        }
        private void list_DragEnter(object sender, DragEventArgs e)
        {
            // Refuses drags that carry no "Action" data or that start on the list itself.
            if (!e.Data.GetDataPresent("Action") || sender == e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void ListView_DragEnter(object sender, DragEventArgs e)
        {
            // Same rule for argument cells, which accept only "Argument" data.
            if (!e.Data.GetDataPresent("Argument") || sender == e.Source)
            {
                e.Effects = DragDropEffects.None;
            }
        }

        private void list_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("Action"))
            {
                ColoredUAction uaction = new ColoredUAction(e.Data.GetData("Action") as MicroAction);
                actions.Add(uaction);
                OnActionDrop?.Invoke(uaction.uaction);

                // The first step dropped into an empty list becomes primary, set after
                // OnActionDrop has run.
                if (actions.Count == 1) uaction.primary = true;
            }
        }

        private void Unbind(object sender, RoutedEventArgs e)
        {
        }

        internal void Load(ColoredAction macro, List<UAction> steps)
        {
            // Clearing first makes a reload replace the shown steps; colours come from the macro's
            // argument brushes.
            actions.Clear();
            foreach (UAction uaction in steps)
            {
                actions.Add(new ColoredUAction(macro, uaction));
            }
        }

        private void Delete(object sender, RoutedEventArgs e)
        {
            ColoredUAction action = (e.OriginalSource as MenuItem).GetListViewItem().DataContext as ColoredUAction;
            // The owner is told before the row is removed.
            OnActionDelete?.Invoke(action.uaction);
            actions.Remove(action);
        }

        private void ListView_Drop(object sender, DragEventArgs e)
        {
            // Sibling(1) of the cell is its constant combo box; while that is hidden the argument
            // holds no constant and may be bound by drag.
            if (e.Data.GetDataPresent("Argument"))
                if ((e.OriginalSource as TextBlock).Sibling(1).GetValue(UIElement.VisibilityProperty).Equals(Visibility.Hidden))
                {
                    BindingElement bindingElement = e.Data.GetData("Argument") as BindingElement;
                    bindingElement.SetTarget(e.OriginalSource as TextBlock);
                    // Types are compared before anything changes; on a match the target takes the
                    // source brush and is bound to the source cell's row index.
                    if (bindingElement.source.data.Matches(bindingElement.target.data))
                    {
                        bindingElement.Color();
                        bindingElement.target.action[bindingElement.target.index].Binding(bindingElement.source.index);
                    }
                    else MessageBox.Show("Types do not match","Error");
                }
                else MessageBox.Show("If you want to change the argument type, you must delete the action.");
        }

        internal void Load(string input, List<UAction> steps)
        {
            actions.Clear();
            foreach (UAction uaction in steps)
            {
                actions.Add(new ColoredUAction(new ColoredAction(input),uaction));
            }
        }

        private void Primary_Checked(object sender, RoutedEventArgs e)
        {
            // Clears primary on every other step so only the checked one stays primary; Refresh
            // makes the rows re-read the values.
            foreach (ColoredUAction item in list.Items)
            {
                if(!item.Equals((e.OriginalSource as CheckBox).GetListViewItem().DataContext as ColoredUAction))
                {
                    item.primary = false;
                }
            }
            list.Items.Refresh();
        }

        private void Constant_Click(object sender, RoutedEventArgs e)
        {
            ComboBox combo = (e.OriginalSource as Button).Sibling(1) as ComboBox;
            combo.Visibility = Visibility.Visible;
            // Selects the first constant, hides the button, marks the cell light green as constant
            // bindings are, and binds the argument to the constant's text.
            combo.SelectedIndex = 0;
            (e.OriginalSource as Button).Visibility = Visibility.Hidden;
            combo.Sibling(0).SetValue(TextBlock.BackgroundProperty, Brushes.LightGreen);
            (combo.GetListViewItem().DataContext as ColoredUAction)?.uaction[combo.GetIndex()].Binding(combo.SelectedValue.ToString());
        }


        private void Push_Up(object sender, RoutedEventArgs e)
        {
            int index = (e.OriginalSource as Button).GetIndex();
            if (index > 0)
            {
                ColoredUAction item = actions[index];
                actions.Remove(item);
                // Example: in [A,B,C] pushing B (index 1) up gives [B,A,C]; the owner then
                // receives the new step order.
                actions.Insert(index - 1, item);
                OnReOrder?.Invoke(actions.ToList().Select(z => z.uaction));
            }
        }

        private void Push_Down(object sender, RoutedEventArgs e)
        {
            int index = (e.OriginalSource as Button).GetIndex();
            if (index < actions.Count - 1)
            {
                ColoredUAction item = actions[index];
                // Inserting before removing keeps the original at index: [A,B,C] at index 0
                // becomes [A,B,A,C], then [B,A,C]. The guard keeps index+2 within Count.
                actions.Insert(index+2, item);
                actions.RemoveAt(index);
                OnReOrder?.Invoke(actions.ToList().Select(z => z.uaction));
            }
        }

        private void ConstantSelected(object sender, SelectionChangedEventArgs e)
        {
            ComboBox box = e.OriginalSource as ComboBox;
            // A cleared selection falls back to the first constant before binding.
            if (box.SelectedIndex == -1) box.SelectedIndex = 0;
            (box.GetListView().DataContext as ColoredUAction)?.uaction[box.GetIndex()].Binding(box.SelectedValue.ToString());
        }

        /// <summary>
        /// Undoes any uncheck, so the primary step changes only by checking another one.
        /// </summary>
        private void Primary_Unchecked(object sender, RoutedEventArgs e)
        {
            (e.OriginalSource as CheckBox).IsChecked = true;
        }
    }
}
