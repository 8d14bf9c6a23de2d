// Stand-in for Prism 4's region manager (Microsoft.Practices.Prism.Regions): named ContentControl
// regions in the host window, views registered with a region, and navigation by view name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;

namespace Microsoft.Practices.Prism.Regions
{
    public class NavigationContext
    {
        public NavigationContext(Uri uri, UriQuery parameters)
        {
            Uri = uri;
            Parameters = parameters;
        }

        public Uri Uri { get; private set; }
        public UriQuery Parameters { get; private set; }
    }

    public interface INavigationAware
    {
        bool IsNavigationTarget(NavigationContext navigationContext);
        void OnNavigatedTo(NavigationContext navigationContext);
        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public interface IConfirmNavigationRequest : INavigationAware
    {
        void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback);
    }

    public interface IRegionManager
    {
        IDictionary<string, Region> Regions { get; }
        IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
        void RequestNavigate(string regionName, Uri target);
    }

    /// <summary>
    /// A region shows one active view in its ContentControl; the views it has shown stay in it
    /// so navigation can come back to them.
    /// </summary>
    public class Region
    {
        private readonly List<object> views = new List<object>();
        private readonly ContentControl host;
        private object activeView;

        public Region(string name, ContentControl host)
        {
            Name = name;
            this.host = host;
        }

        public string Name { get; private set; }

        public IEnumerable<object> ActiveViews
        {
            get { return activeView == null ? new object[0] : new[] { activeView }; }
        }

        public void Activate(object view)
        {
            if (!views.Contains(view))
            {
                // Views are never removed from the region. Prism removes a deactivated view whose
                // IRegionMemberLifetime.KeepAlive is false.
                views.Add(view);
            }
            activeView = view;
            host.Content = view;
        }

        public void RequestNavigate(Uri target)
        {
            string strTarget = target.OriginalString;
            int intQuery = strTarget.IndexOf('?');
            string strViewName = intQuery < 0 ? strTarget : strTarget.Substring(0, intQuery);
            NavigationContext context = new NavigationContext(target, new UriQuery(intQuery < 0 ? "" : strTarget.Substring(intQuery)));
            IConfirmNavigationRequest confirm = Find<IConfirmNavigationRequest>(activeView);
            if (confirm == null)
            {
                Navigate(strViewName, context);
            }
            else
            {
                confirm.ConfirmNavigationRequest(context, blnGo =>
                {
                    if (blnGo)
                    {
                        Navigate(strViewName, context);
                    }
                });
            }
        }

        private void Navigate(string strViewName, NavigationContext context)
        {
            object view = views.FirstOrDefault(v => v.GetType().Name == strViewName
                && (Find<INavigationAware>(v) == null || Find<INavigationAware>(v).IsNavigationTarget(context)));
            if (view == null)
            {
                try
                {
                    view = ServiceLocator.Current.GetInstance<object>(strViewName);
                }
                catch (ActivationException)
                {
                    // A view that cannot be resolved ends the navigation silently. Prism reports
                    // it through the region's NavigationFailed event and the navigation callback.
                    return;
                }
            }
            INavigationAware oldView = Find<INavigationAware>(activeView);
            if (oldView != null)
            {
                oldView.OnNavigatedFrom(context);
            }
            Activate(view);
            INavigationAware newView = Find<INavigationAware>(view);
            if (newView != null)
            {
                newView.OnNavigatedTo(context);
            }
        }

        /// <summary>
        /// The view itself, or else its DataContext, as T.
        /// </summary>
        private static T Find<T>(object view) where T : class
        {
            FrameworkElement element = view as FrameworkElement;
            return view as T ?? (element == null ? null : element.DataContext as T);
        }
    }

    public class RegionManager : IRegionManager
    {
        private readonly Dictionary<string, Region> regions = new Dictionary<string, Region>();
        private readonly Dictionary<string, List<Func<object>>> pendingViews = new Dictionary<string, List<Func<object>>>();

        #region RegionName attached property
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionNameChanged));

        public static string GetRegionName(DependencyObject element)
        {
            return (string)element.GetValue(RegionNameProperty);
        }

        public static void SetRegionName(DependencyObject element, string value)
        {
            element.SetValue(RegionNameProperty, value);
        }

        /// <summary>
        /// The ContentControl becomes a region of the region manager that the service locator gives.
        /// </summary>
        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            RegionManager manager = ServiceLocator.Current.GetInstance<IRegionManager>() as RegionManager;
            if (manager != null && e.NewValue != null)
            {
                manager.AddRegion((string)e.NewValue, (ContentControl)d);
            }
        }
        #endregion

        public IDictionary<string, Region> Regions
        {
            get { return regions; }
        }

        /// <summary>
        /// Creates the region and shows in it the views registered for it so far.
        /// </summary>
        public void AddRegion(string regionName, ContentControl host)
        {
            Region region = new Region(regionName, host);
            regions[regionName] = region;
            List<Func<object>> factories;
            if (pendingViews.TryGetValue(regionName, out factories))
            {
                pendingViews.Remove(regionName);
                foreach (Func<object> factory in factories)
                {
                    // Each pending view is activated in turn, so the last one stays shown. Prism's
                    // ContentControl region activates only the first view while none is active.
                    region.Activate(factory());
                }
            }
        }

        public IRegionManager RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            Region region;
            if (regions.TryGetValue(regionName, out region))
            {
                // As in AddRegion, the new view replaces the shown one, whereas Prism would keep a
                // view that is already active.
                region.Activate(getContentDelegate());
            }
            else
            {
                if (!pendingViews.ContainsKey(regionName))
                {
                    pendingViews[regionName] = new List<Func<object>>();
                }
                pendingViews[regionName].Add(getContentDelegate);
            }
            return this;
        }

        public void RequestNavigate(string regionName, Uri target)
        {
            regions[regionName].RequestNavigate(target);
        }
    }
}
