// Stand-in for the analytics service's client library: the dependency check always succeeds and
// every call is only printed. Nothing is sent anywhere; it is not the real service.
using System;
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus { Available, UnavailableOther }

    public class FirebaseApp
    {
        // Returns a task that has already completed with Available.
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            Console.WriteLine("analytics: dependency check");
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string UserPropertySignUpMethod = "sign_up_method";

        public static void SetAnalyticsCollectionEnabled(bool enabled)
        {
            Console.WriteLine("analytics: collection enabled " + enabled);
        }

        public static void SetUserProperty(string name, string property)
        {
            Console.WriteLine("analytics: user property " + name + " = " + property);
        }

        public static void SetUserId(string userId)
        {
            Console.WriteLine("analytics: user id " + userId);
        }

        public static void LogEvent(string name)
        {
            Console.WriteLine("analytics: event " + name);
        }
    }
}
