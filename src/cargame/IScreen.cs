using UnityEngine;

namespace cargame
{
    /// <summary>
    /// Base of every panel, popup and item: Init once with its object, InitValue with its data, then
    /// Show and Hide.
    /// </summary>
    public abstract class IScreen : MonoBehaviour
    {
        public abstract void Init(GameObject item);

        public abstract void InitValue(object data);

        public abstract void Show();

        public abstract void Hide();

        /// <summary>
        /// Closes the screen; it stays built, so showing it again reuses it.
        /// </summary>
        public void Remove()
        {
            Hide();
            gameObject.SetActive(false);
        }
    }
}
