/*
 * Lets a subscription be removed when only its source and its numeric id are known.
 */
namespace Scripts.Util
{
    public interface IUnsubscribable
    {
        void Unsubscribe(uint observerId);
    }
}
