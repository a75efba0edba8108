/*
 * A keyed, observable group of counting products that also carries a numeric Id with change
 * notification.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MvvmHelpers;

namespace ElroVo.ViewModels.MIT.CountingInfo
{
    public class CountingLocationModel : Grouping<string, CountingProductModel>, ICountingInfo
    {
        private int id;
        public int Id
        {
            get { return id; }
            set
            {
                if (id == value)
                    return;

                id = value;
                // Grouping derives from ObservableCollection, whose OnPropertyChanged takes event
                // args, so the property name is wrapped here.
                OnPropertyChanged(new PropertyChangedEventArgs(nameof(Id)));
            }
        }

        public CountingLocationModel(string key, int id, IEnumerable<CountingProductModel> items) : base(key, items)
        {
            // Id starts at 0, so passing id 0 hits the setter's early return and raises nothing.
            Id = id;
        }
    }
}
