// Stand-in for the Windows Phone IsolatedStorageSettings: values kept with DataContractSerializer in the application's isolated storage.
namespace System.IO.IsolatedStorage
{
    using System.Collections.Generic;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml;

    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "ApplicationSettings.xml";
        private static readonly DataContractSerializer StoreSerializer = new DataContractSerializer(typeof(Dictionary<string, string>));
        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        private IsolatedStorageSettings()
        {
            using (var store = IsolatedStorageFile.GetUserStoreForDomain())
            {
                if (store.FileExists(FileName))
                {
                    using (var stream = store.OpenFile(FileName, FileMode.Open))
                    {
                        _values = (Dictionary<string, string>)StoreSerializer.ReadObject(stream);
                    }
                }
            }
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            // Each access builds a new instance read from the file, while Windows Phone returns
            // one shared instance.
            get { return new IsolatedStorageSettings(); }
        }

        public object this[string key]
        {
            set
            {
                var text = new StringWriter();
                using (var writer = XmlWriter.Create(text))
                {
                    new DataContractSerializer(value.GetType()).WriteObject(writer, value);
                }

                // Every set rewrites the file at once, while Windows Phone keeps changes in memory
                // until Save or application exit.
                _values[key] = text.ToString();
                using (var store = IsolatedStorageFile.GetUserStoreForDomain())
                using (var stream = store.CreateFile(FileName))
                {
                    StoreSerializer.WriteObject(stream, _values);
                }
            }
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            string text;
            var found = _values.TryGetValue(key, out text);
            value = found ? (T)new DataContractSerializer(typeof(T)).ReadObject(XmlReader.Create(new StringReader(text))) : default(T);
            return found;
        }
    }
}
