using System.Windows;

namespace MovieMaker.DependencyInjection
{
    /// <summary>
    /// The editor's services, kept in Application.Properties under their interface type. The start
    /// registers them; the modules ask for them.
    /// </summary>
    public static class ServiceExtensions
    {
        public static void AddService<T>(this Application app, T service) where T : class
        {
            app.Properties[typeof(T)] = service;
        }

        /// <summary>
        /// The registered service, or null when none was registered.
        /// </summary>
        public static T GetService<T>(this Application app) where T : class
        {
            return app.Properties[typeof(T)] as T;
        }
    }
}
