// Stand-in for the BugSense crash-reporting service: nothing is reported.
namespace BugSense
{
    using System.Windows;

    public class BugSenseHandler
    {
        public static readonly BugSenseHandler Instance = new BugSenseHandler();

        public void Init(Application application, string apiKey)
        {
        }
    }
}
