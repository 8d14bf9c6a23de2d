using MenuModule.Models;

namespace MenuModule.Services
{
    /// <summary>
    /// Holds the one DataItems model that GetModel hands to every consumer.
    /// </summary>
    public class DataService : IDataService
    {
        private readonly DataItems _model = new DataItems();

        public DataItems GetModel()
        {
            return _model;
        }
    }
}
