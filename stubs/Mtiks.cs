// Stand-in for the mtiks analytics service: nothing is sent.
namespace com.mtiks.winmobile
{
    using System.Collections.Generic;
    using System.Reflection;

    public class mtiks
    {
        public static readonly mtiks Instance = new mtiks();

        public void Start(string appKey, Assembly assembly)
        {
        }

        public void Stop()
        {
        }

        /// <summary>
        /// Ignores the event and its attributes, which the real service records.
        /// </summary>
        public void postEventAttributes(string eventName, Dictionary<string, string> attributes)
        {
        }
    }
}
