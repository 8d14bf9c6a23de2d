/*
 * Declares a contract for services that supply the menu module's DataItems model.
 */
using MenuModule.Models;

namespace MenuModule.Services
{
    public interface IDataService
    {
        DataItems GetModel();
    }
}
