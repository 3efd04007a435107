/*
 * Where a JsonDataProvider keeps its raw data: whether there is any, reading and writing it.
 */
namespace SpecialEvents.DataProviding
{
    public interface IDataStorage
    {
        bool IsDataExists();

        string GetData();

        void SetData(string data);
    }
}
