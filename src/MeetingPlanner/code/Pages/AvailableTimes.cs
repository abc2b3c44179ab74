/*
 * Lists the found free times from the shared view model. On arrival it ends the busy state, or
 * goes back to the previous page when no slots exist.
 */
namespace MeetingPlanner.Pages
{
    public partial class AvailableTimes
    {
        public AvailableTimes()
        {
            InitializeComponent();
            DataContext = App.ViewModel;
        }

        protected override void OnNavigatedTo(System.Windows.Navigation.NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);

            if (App.ViewModel.HasDateSlots())
            {
                App.ViewModel.IsFinding = false;
            }
            else
            {
                NavigationService.GoBack();
            }
        }
    }
}
