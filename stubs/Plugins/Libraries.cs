// Stand-ins for two outside libraries that can't be had: Mercury's storage helper (the app's
// persistent folder) and BestHTTP's connection type (no member is called).
namespace Mercury.Util.Storage
{
    public static class Storage
    {
        public static string PersistentDataPath
        {
            get { return UnityEngine.Application.persistentDataPath; }
        }
    }
}

namespace BestHTTP
{
    public class ConnectionBase
    {
    }
}
