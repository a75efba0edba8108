using System.Net.Http;
using ElroVo.Attributes;
using ElroVo.Controls;
using ElroVo.Dialogs;
using ElroVo.Models;
using ElroVo.Models.Cells;
using ElroVo.Services;
using ElroVo.Views;
using Xamarin.Forms;
using Talteto.Backend.APIClient;
using Talteto.Backend.Extensions;
using Talteto.Models.ENTITIES;
using Talteto.Models.Helpers.Barcode2D;
using Talteto.Shared;
using Talteto.Shared.i18n;
using Talteto.Shared.Pages;
using Talteto.Shared.Resx;
using Talteto.Shared.Services;
using Talteto.Shared.Extensions;
using Talteto.Shared.Managers;
using ElroVo.Messages;
using ElroVo.Pages.Restaurant.Issue;
using ElroVo.SharedViewModels;
using Talteto.Shared.ViewModels;
using Talteto.Shared.ViewModels.Driver;
using Talteto.Shared.ViewModels.Restaurant;
using Xamarin.Forms.Internals;
using Talteto.Shared.Controls;
using ElroVo.App.Dialogs;
using ElroVo.Managers;
using ElroVo.Pages.Driver;
using Talteto.Services.Extensions;
using Talteto.Shared.Interfaces;
using ElroVo.Controls.Subviews.Delivery;
using ElroVo.Models.Constants;
using ElroVo.Models.Enums;
using ElroVo.Resx;
using ElroVo.ViewModels;
using Plugin.SimpleAudioPlayer;
using Talteto.Models.Enums;

namespace ElroVo.Pages.Restaurant.DeliveryCheck
{
    public partial class DeliveryCheckPage : BasePage
    {
    }
}
