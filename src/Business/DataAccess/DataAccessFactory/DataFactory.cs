using System;
using System.Linq;

namespace Business.DataAccess.DataAccessFactory
{
    /// <summary>
    /// Gives each business the implementation of its data-access interface, the class in
    /// Business.DataAccess.DataAccess that implements it.
    /// </summary>
    public static class DataFactory
    {
        public static T Create<T>()
        {
            Type implementation = typeof(DataFactory).Assembly.GetTypes()
                .Single(t => t.Namespace == "Business.DataAccess.DataAccess" && !t.IsInterface && typeof(T).IsAssignableFrom(t));
            return (T)Activator.CreateInstance(implementation);
        }
    }
}
