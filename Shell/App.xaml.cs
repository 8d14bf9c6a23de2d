using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows;
using Common;
using CommonServiceLocator;
using MenuModule;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Unity;

namespace Shell
{
    /// <summary>
    /// The host's part for MenuModule: the container, the region manager, the module and the
    /// window with its regions.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            IUnityContainer container = new UnityContainer();
            container.RegisterInstance<IRegionManager>(new RegionManager());
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            ServiceLocator.SetLocatorProvider(() => new UnityServiceLocatorAdapter(container));

            // Stand-in for the program's sign-in, which isn't rebuilt here: the signed-in user
            // comes from appSettings.
            SecurityInfoClient.UserId = int.Parse(ConfigurationManager.AppSettings["UserId"]);
            SecurityInfoClient.OfficeId = int.Parse(ConfigurationManager.AppSettings["OfficeId"]);
            SecurityInfoClient.PortLoginId = ConfigurationManager.AppSettings["PortLoginId"];

            container.Resolve<ModuleInit>().Initialize();
            MainWindow = new ShellWindow();
            MainWindow.Show();
        }
    }

    /// <summary>
    /// Hands the container's instances, by type and name, to the service locator; a name the
    /// container does not hold is not resolved.
    /// </summary>
    public class UnityServiceLocatorAdapter : ServiceLocatorImplBase
    {
        private readonly IUnityContainer container;

        public UnityServiceLocatorAdapter(IUnityContainer container)
        {
            this.container = container;
        }

        protected override object DoGetInstance(Type serviceType, string key)
        {
            if (key != null && !container.IsRegistered(serviceType, key))
            {
                throw new ActivationException("Nothing is registered as " + serviceType.Name + " under the name " + key + ".");
            }
            return container.Resolve(serviceType, key);
        }

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType)
        {
            return container.ResolveAll(serviceType);
        }
    }
}
