/*
 * Carries one drag-and-drop binding from a source argument cell to a target argument cell. It is
 * created with the dragged TextBlock, SetTarget attaches the cell it is dropped on, and Color
 * copies the source brush onto the target. Each BindingArgument reads its row index, list and
 * argument data from the ListView item that holds its TextBlock.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Correlator
{
    public class BindingElement
    {
        public BindingArgument source { get; private set; }

        public TargetBindingArgument target { get; private set; }

        public BindingElement(TextBlock text)
        {
            source = new BindingArgument(text);
        }

        public void SetTarget(TextBlock targetText)
        {
            target = new TargetBindingArgument(targetText);
        }

        /// <summary>
        /// Call only after SetTarget, because target stays null until then.
        /// </summary>
        internal void Color()
        {
            target.background = source.background;
        }
    }
    public class BindingArgument
    {
        protected Library.Argument argument;

        public int index { get { return text.GetIndex(); } }
        public TextBlock text { get; private set; }

        public SolidColorBrush background
        {
            get { return text.Background as SolidColorBrush; }
            set { text.Background = value; }
        }

        public Library.Argument data
        {
            // Looked up once from the row's ColoredArgument, then cached in argument.
            get { return argument ?? (argument = (text.GetListViewItem().DataContext as ColoredArgument).argument); }
        }

        public ListView list { get { return text.GetListView(); } }

        public BindingArgument(TextBlock text)
        {
            this.text = text;
        }
    }

    public class TargetBindingArgument : BindingArgument
    {
        public Library.UAction action { get { return (list.DataContext as ColoredUAction).uaction; } }

        public TargetBindingArgument(TextBlock text) : base(text)
        {
        }
    }
}
