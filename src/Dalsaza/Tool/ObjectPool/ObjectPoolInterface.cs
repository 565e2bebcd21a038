namespace Dalsaza.Tool.ObjectPool
{
    /// <summary>
    /// An item an ObjectPool hands out: GetState true while it is in use.
    /// </summary>
    public interface ObjectPoolInterface
    {
        bool GetState();
        void Hide();
    }
}
