/*
 * Key–value store contract that reads, writes or removes an untyped value under a string key.
 */
namespace CytaRex.Interfaces
{
    public interface IDefaultsInterface
    {
        object GetValueForKey(string key);
        void SetValueForKey(object value, string key);
        void removeValueForKey(string key);
	}
}
