/*
 * A string id, name and description record, plus an observable list of them that reports additions
 * and removals.
 */
using System.Collections.ObjectModel;

namespace MenuModule.Models
{
    public class DataItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public class DataItems : ObservableCollection<DataItem>
    {
    }
}
