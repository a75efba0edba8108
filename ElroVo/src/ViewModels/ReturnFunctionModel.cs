/*
 * One return function entry: display name, availability and page model type.
 */
using System;
namespace ElroVo.ViewModels
{
    public class ReturnFunctionModel
    {
        public string Name { get; set; }
        public bool Available { get; set; }
        public Type PageModel { get; set; }
    }
}
