/*
 * Declares one generic lookup that returns an array of services for a requested type T.
 */
namespace VALRELIO.Studio.Extensibility.Service
{
    public interface IStudioServiceProvider
    {
        T[] GetService<T>();
    }
}
