/*
 * Extends the WPF TreeView with a bindable SelectedObject property, because TreeView.SelectedItem
 * cannot be set. Selections made in the tree are copied into SelectedObject, and a value written
 * to SelectedObject from a binding is searched for among the generated item containers and
 * selected in the tree.
 */
using System;
using System.Windows;
using System.Windows.Controls;

using static System.Windows.DependencyProperty;

namespace FenraVik.AssemblyViewer
{
    public class EnhancedTreeView : TreeView
    {
        public static readonly DependencyProperty SelectedObjectProperty = Register(nameof(SelectedObject),
            typeof(object), typeof(EnhancedTreeView), new PropertyMetadata(OnSelectedItemChanged));

        [System.ComponentModel.Bindable(true)]
        public object SelectedObject
        {
            get { return this.GetValue(EnhancedTreeView.SelectedObjectProperty); }
            set { this.SetValue(EnhancedTreeView.SelectedObjectProperty, value); }
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            // Writing the property runs the static callback, which returns at once because
            // SelectedItem already equals the new value.
            SelectedObject = e.NewValue;
            base.OnSelectedItemChanged(e);
        }

        private static void OnSelectedItemChanged(DependencyObject e,
            DependencyPropertyChangedEventArgs a)
        {
            var treeViewItem = e as EnhancedTreeView;
            // The equality test stops the round trip, so a selection that came from the tree is
            // not searched for again.
            if (treeViewItem.SelectedItem == a.NewValue)
            {
                return;
            }
            
            ChoiceItem(treeViewItem, a.NewValue);
        }

        /// <summary>
        /// Looks for the item's container at this level, then recurses into each child container.
        /// ContainerFromItem returns null for containers that have not been generated, such as
        /// those in collapsed branches, so only realized items can be found. A null child container
        /// makes the nested call throw, and its catch returns false so the loop moves on.
        /// </summary>
        private static bool ChoiceItem(ItemsControl control, object item)
        {
            try
            {
                var treeViewItem = control.ItemContainerGenerator.ContainerFromItem(item)
                    as TreeViewItem;

                if (treeViewItem != null)
                {
                    treeViewItem.Focus();
                    // The assignment yields true, which ends the search at every recursion level.
                    return treeViewItem.IsSelected = true;
                }

                if (control.Items.Count > 0)
                {
                    foreach (var childItem in control.Items)
                    {
                        var subControl = control.ItemContainerGenerator
                            .ContainerFromItem(childItem) as ItemsControl;

                        if (ChoiceItem(subControl, item))
                        {
                            return true;
                        }
                    }

                }
                return false;
            }
            catch (Exception e)
            {
                e.ToString();
                return false;
            }
        }
    }
}
