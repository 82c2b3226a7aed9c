/*
 * Fires the light animator's "light1" or "light2" trigger on Open or Close, doing nothing when no
 * animator is assigned.
 */
using UnityEngine;

namespace ChestShow
{
    public class LightController : MonoBehaviour
    {

        public Animator animator;

        public void Open()
        {
            if (animator != null)
            {
                animator.SetTrigger("light1");
            }
        }

        public void Close()
        {
            if (animator != null)
            {
                animator.SetTrigger("light2");
            }
        }
    }
}
