using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ElroVo.Controls.Cells
{
    /// <summary>
    /// One news item in the news stream list: severity strip, posting date, title (bold while
    /// unread) and the number of file attachments.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NewsStreamCellView : ContentView
    {
        public NewsStreamCellView()
        {
            InitializeComponent();
        }
    }
}
