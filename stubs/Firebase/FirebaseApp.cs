// Stand-in for Firebase's FirebaseApp and DependencyStatus (Firebase Unity SDK; no Firebase off a device): the dependencies are always there, at once.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableOther,
    }

    public sealed class FirebaseApp
    {
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            UnityEngine.Debug.Log("[Firebase] app initialized");
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}
