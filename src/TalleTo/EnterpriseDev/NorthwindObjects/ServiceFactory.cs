using System;
using System.Configuration;

namespace TalleTo.EnterpriseDev.NorthwindObjects
{
    /// <summary>
    /// Creates the implementation that appSettings names under the interface's full name.
    /// </summary>
    public static class ServiceFactory
    {
        public static T GetService<T>()
        {
            return (T)Activator.CreateInstance(Type.GetType(ConfigurationManager.AppSettings[typeof(T).FullName], true));
        }
    }
}
