using DordaTia.CodeAssistant.Common;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DordaTia.CodeAssistant.Views
{
    /// <summary>
    /// HomePageFrm.xaml 的交互逻辑
    /// </summary>
    public partial class HomePageFrm : UserControl
    {

        public HomePageFrm()
        {
            InitializeComponent();
            UseTheScrollViewerScrolling(this.homepanel);

            this.DataContext = new ViewModels.HomePageViewModel();
        }


        /// <summary>
        /// Turns each preview wheel event into a bubbling wheel event raised on the same element,
        /// so scrolling inside children still reaches the outer scroll viewer, once per notch.
        /// </summary>
        public void UseTheScrollViewerScrolling(FrameworkElement fElement)
        {
            fElement.PreviewMouseWheel += (sender, e) =>
            {
                e.Handled = true;
                var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                eventArg.RoutedEvent = MouseWheelEvent;
                eventArg.Source = sender;
                fElement.RaiseEvent(eventArg);
            };
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Tag must be set on every button wired here; a button without one throws on ToString.
            if ((sender as System.Windows.Controls.Button).Tag.ToString() == "ContactUs")
            {
                // Clears the main window's navigation selection through the delegate set in its
                // constructor.
                GlobalHandler.SetNavNull();
            }
        }
    }
}
