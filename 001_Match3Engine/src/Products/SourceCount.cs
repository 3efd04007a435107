/*
 * Delegate that returns an integer count for any object of type T.
 */
namespace Products
{
    public delegate int SourceCount<T>(T obj);
}
