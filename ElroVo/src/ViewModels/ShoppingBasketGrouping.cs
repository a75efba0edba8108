/*
 * Names a set of shopping basket rows under a string key by passing both straight to Grouping.
 */
using System.Collections.Generic;
using MvvmHelpers;

namespace ElroVo.ViewModels
{
    public class ShoppingBasketGrouping : Grouping<string, ShoppingBasketViewModel>
    {
        public ShoppingBasketGrouping(string key, IEnumerable<ShoppingBasketViewModel> items) : base(key, items)
        {

        }
    }
}
