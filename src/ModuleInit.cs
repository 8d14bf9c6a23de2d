/*
 * Prism module that takes the Unity container and region manager through its constructor and, in
 * Initialize, registers the data service, places the left menu view in LeftRegion and registers
 * two views by name.
 */
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Unity;
using Unity.Lifetime;
using MenuModule.Services;
using MenuModule.Views;

namespace MenuModule
{
    public class ModuleInit : IModule
    {
        private readonly IUnityContainer _container;
        private readonly IRegionManager _regionManager;

        public ModuleInit(IUnityContainer container, IRegionManager regionManager)
        {
            _container = container;
            _regionManager = regionManager;
        }

        public void Initialize()
        {
            // The container-controlled lifetime makes every resolve return the same DataService
            // instance.
            _container.RegisterType<IDataService, DataService>(new ContainerControlledLifetimeManager());
            // The lambda resolves the view only when the region asks for it.
            _regionManager.RegisterViewWithRegion("LeftRegion", () => _container.Resolve<LeftMenuView>());
            _container.RegisterType<object, InboxView>("InboxView");
            _container.RegisterType<object, FavouriteMenuView>("FavouriteMenuView");
        }
    }
}
