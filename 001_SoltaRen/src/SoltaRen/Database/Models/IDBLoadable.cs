/*
 * Lets a type build an entity of type T through CreateEntity.
 */
namespace SoltaRen.Database.Models
{
    public interface IDBLoadable<T>
    {
        T CreateEntity();
    }
}
