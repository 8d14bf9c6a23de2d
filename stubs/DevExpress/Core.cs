// Stand-in for DevExpress WPF 13.1 (assembly DevExpress.Xpf.Core.v13.1): the tab control, editor,
// command, server-mode data source and row proxy that the module uses, built on WPF's own controls.
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/core", "DevExpress.Xpf.Core")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/editors", "DevExpress.Xpf.Editors")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/grid", "DevExpress.Xpf.Grid")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/navbar", "DevExpress.Xpf.NavBar")]

namespace DevExpress.Xpf.Core
{
    public class DXTabControl : TabControl
    {
        /// <summary>
        /// Raised when the selected tab changes, with the newly selected DXTabItem.
        /// </summary>
        public new event EventHandler<TabControlSelectionChangedEventArgs> SelectionChanged;

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            EventHandler<TabControlSelectionChangedEventArgs> handler = SelectionChanged;
            if (handler != null)
            {
                // Only the new item is passed, whereas the DevExpress arguments also carry the old
                // item and both indices.
                handler(this, new TabControlSelectionChangedEventArgs(SelectedItem));
            }
        }
    }

    public class DXTabItem : TabItem
    {
    }

    public class TabControlSelectionChangedEventArgs : EventArgs
    {
        public TabControlSelectionChangedEventArgs(object newSelectedItem)
        {
            NewSelectedItem = newSelectedItem;
        }

        public object NewSelectedItem { get; private set; }
    }
}

namespace DevExpress.Xpf.Core.ServerMode
{
    /// <summary>
    /// Runs its Query when it is set; Data then holds the query's rows, each wrapped in a
    /// ReadonlyThreadSafeProxyForObjectFromAnotherThread.
    /// </summary>
    public class WcfInstantFeedbackDataSource : Freezable
    {
        public static readonly DependencyProperty QueryProperty = DependencyProperty.Register(
            "Query", typeof(IEnumerable), typeof(WcfInstantFeedbackDataSource), new PropertyMetadata(null, OnQueryChanged));

        public IEnumerable Query
        {
            get { return (IEnumerable)GetValue(QueryProperty); }
            set { SetValue(QueryProperty, value); }
        }

        private static void OnQueryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The whole query is enumerated at once, on the calling thread, when Query is set. The
            // DevExpress source loads rows in the background and on demand.
            IEnumerable rows = (IEnumerable)e.NewValue;
            ((WcfInstantFeedbackDataSource)d).Data = rows == null ? null
                : rows.Cast<object>().Select(r => new DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread(r)).ToList();
        }

        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(
            "Data", typeof(IEnumerable), typeof(WcfInstantFeedbackDataSource));

        public IEnumerable Data
        {
            get { return (IEnumerable)GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new WcfInstantFeedbackDataSource();
        }
    }
}

namespace DevExpress.Xpf.Editors
{
    public class TextEdit : TextBox
    {
    }
}

namespace DevExpress.Xpf.Mvvm
{
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> execute;

        public DelegateCommand(Action<T> execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // This always returns true, and the DevExpress command's canExecute delegate has no
            // overload here.
            return true;
        }

        public void Execute(object parameter)
        {
            execute(parameter is T ? (T)parameter : default(T));
        }
    }
}

namespace DevExpress.Data.Async.Helpers
{
    /// <summary>
    /// The row a server-mode grid shows in place of the entity it wraps.
    /// </summary>
    public class ReadonlyThreadSafeProxyForObjectFromAnotherThread
    {
        public ReadonlyThreadSafeProxyForObjectFromAnotherThread(object originalRow)
        {
            OriginalRow = originalRow;
        }

        public object OriginalRow { get; private set; }
    }
}
