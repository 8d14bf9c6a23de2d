// Stand-in for DevExpress WPF 13.1's grid and tree list (DevExpress.Xpf.Grid): a GridControl
// shows its TableView, a DataGrid with a column per GridColumn; a TreeListControl shows its
// TreeListView, a TreeView built from the rows' key and parent fields.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Data.Async.Helpers;

namespace DevExpress.Xpf.Grid
{
    public class ColumnBase : DependencyObject
    {
        public ColumnBase()
        {
            Visible = true;
        }

        public string FieldName { get; set; }
        public object Header { get; set; }
        public bool Visible { get; set; }

        /// <summary>
        /// The value at a dotted property path of the row, or null where a step is missing.
        /// </summary>
        internal static object Read(object row, string path)
        {
            foreach (string name in (path ?? "").Split('.'))
            {
                System.Reflection.PropertyInfo property = row == null ? null : row.GetType().GetProperty(name);
                row = property == null ? null : property.GetValue(row, null);
            }
            return row;
        }
    }

    public class GridColumn : ColumnBase
    {
    }

    public class TreeListColumn : ColumnBase
    {
    }

    internal interface IRowsView
    {
        void Show(IEnumerable rows, IEnumerable<ColumnBase> columns);
    }

    /// <summary>
    /// Shows its View with its rows and columns.
    /// </summary>
    public class DataControlBase<TColumn, TView> : ContentControl where TColumn : ColumnBase where TView : class
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(object), typeof(DataControlBase<TColumn, TView>), new PropertyMetadata(null, (d, e) => ((DataControlBase<TColumn, TView>)d).Refresh()));

        public DataControlBase()
        {
            Columns = new ObservableCollection<TColumn>();
        }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public ObservableCollection<TColumn> Columns { get; set; }

        public TView View
        {
            get { return Content as TView; }
            set { Content = value; Refresh(); }
        }

        private void Refresh()
        {
            IRowsView view = View as IRowsView;
            if (view != null)
            {
                view.Show(ItemsSource as IEnumerable, Columns);
            }
        }
    }

    public class GridControl : DataControlBase<GridColumn, TableView>
    {
        public const int InvalidRowHandle = int.MinValue;
    }

    public class TableView : DataGrid, IRowsView
    {
        public TableView()
        {
            AutoGenerateColumns = false;
            // Editing is switched off here, while a DevExpress TableView allows cell editing
            // unless AllowEditing is false.
            IsReadOnly = true;
            SelectionMode = DataGridSelectionMode.Single;
        }

        public int FocusedRowHandle
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        public static readonly DependencyProperty FocusedRowProperty = DependencyProperty.Register(
            "FocusedRow", typeof(object), typeof(TableView), new FrameworkPropertyMetadata(null,
                FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TableView)d).SelectedItem = e.NewValue));

        public object FocusedRow
        {
            get { return GetValue(FocusedRowProperty); }
            set { SetValue(FocusedRowProperty, value); }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            FocusedRow = SelectedItem;
        }

        /// <summary>
        /// Shows the rows with a column per grid column; with none, a column per property of the
        /// first row (of the row a server-mode proxy wraps).
        /// </summary>
        void IRowsView.Show(IEnumerable rows, IEnumerable<ColumnBase> columns)
        {
            List<ColumnBase> lstColumns = columns.ToList();
            object first = rows == null ? null : rows.Cast<object>().FirstOrDefault();
            if (lstColumns.Count == 0 && first != null)
            {
                ReadonlyThreadSafeProxyForObjectFromAnotherThread proxy = first as ReadonlyThreadSafeProxyForObjectFromAnotherThread;
                object sample = proxy == null ? first : proxy.OriginalRow;
                foreach (System.Reflection.PropertyInfo property in sample.GetType().GetProperties())
                {
                    lstColumns.Add(new GridColumn { FieldName = (proxy == null ? "" : "OriginalRow.") + property.Name, Header = property.Name });
                }
            }
            Columns.Clear();
            foreach (ColumnBase column in lstColumns)
            {
                Columns.Add(new DataGridTextColumn
                {
                    Header = column.Header ?? column.FieldName,
                    Binding = new Binding(column.FieldName),
                    Visibility = column.Visible ? Visibility.Visible : Visibility.Collapsed
                });
            }
            ItemsSource = rows;
        }

        /// <summary>
        /// The index of the row under the pointer, or GridControl.InvalidRowHandle.
        /// </summary>
        public int GetRowHandleByMouseEventArgs(MouseButtonEventArgs e)
        {
            DependencyObject element = e.OriginalSource as DependencyObject;
            while (element != null && !(element is DataGridRow))
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return element == null ? GridControl.InvalidRowHandle : ((DataGridRow)element).GetIndex();
        }

        /// <summary>
        /// Writes a header line and a line a row of the visible columns' values, tab separated.
        /// </summary>
        public void ExportToXls(string path)
        {
            List<DataGridBoundColumn> lstColumns = Columns.OfType<DataGridBoundColumn>().Where(c => c.Visibility == Visibility.Visible).ToList();
            // This writes tab-separated plain text to the path, not an Excel workbook as the
            // DevExpress export does, so a file named .xls holds text.
            using (StreamWriter writer = new StreamWriter(path))
            {
                writer.WriteLine(string.Join("\t", lstColumns.Select(c => c.Header)));
                foreach (object row in Items)
                {
                    writer.WriteLine(string.Join("\t", lstColumns.Select(c => ColumnBase.Read(row, ((Binding)c.Binding).Path.Path))));
                }
            }
        }
    }

    public class TreeListControl : DataControlBase<TreeListColumn, TreeListView>
    {
    }

    public class TreeListView : TreeView, IRowsView
    {
        public static readonly DependencyProperty FocusedRowProperty = DependencyProperty.Register(
            "FocusedRow", typeof(object), typeof(TreeListView), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public string KeyFieldName { get; set; }
        public string ParentFieldName { get; set; }

        /// <summary>
        /// The row of the selected node.
        /// </summary>
        public object FocusedRow
        {
            get { return GetValue(FocusedRowProperty); }
            set { SetValue(FocusedRowProperty, value); }
        }

        protected override void OnSelectedItemChanged(RoutedPropertyChangedEventArgs<object> e)
        {
            base.OnSelectedItemChanged(e);
            TreeViewItem node = SelectedItem as TreeViewItem;
            FocusedRow = node == null ? null : node.Tag;
        }

        /// <summary>
        /// Rows whose parent field names no row's key are the roots; each node shows the first
        /// visible column's value.
        /// </summary>
        void IRowsView.Show(IEnumerable rows, IEnumerable<ColumnBase> columns)
        {
            Items.Clear();
            if (rows == null)
            {
                return;
            }
            List<object> lstRows = rows.Cast<object>().ToList();
            List<object> lstKeys = lstRows.Select(r => ColumnBase.Read(r, KeyFieldName)).ToList();
            ColumnBase caption = columns.FirstOrDefault(c => c.Visible);
            foreach (object row in lstRows.Where(r => !lstKeys.Contains(ColumnBase.Read(r, ParentFieldName))))
            {
                Items.Add(CreateNode(row, lstRows, caption));
            }
        }

        private TreeViewItem CreateNode(object row, List<object> lstRows, ColumnBase caption)
        {
            // Every node starts expanded and shows a single value. A DevExpress tree list shows
            // each visible column as a cell and starts with nodes collapsed unless
            // AutoExpandAllNodes is set.
            TreeViewItem node = new TreeViewItem { Header = caption == null ? row : ColumnBase.Read(row, caption.FieldName), Tag = row, IsExpanded = true };
            object key = ColumnBase.Read(row, KeyFieldName);
            foreach (object child in lstRows.Where(r => Equals(ColumnBase.Read(r, ParentFieldName), key)))
            {
                node.Items.Add(CreateNode(child, lstRows, caption));
            }
            return node;
        }
    }
}
