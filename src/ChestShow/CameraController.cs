/*
 * Fires animator triggers that switch the camera between two states; Open and Close do nothing
 * when no animator is assigned.
 */
using UnityEngine;

namespace ChestShow
{
    public class CameraController : MonoBehaviour
    {

        public Animator animator;

        public void Open()
        {
            if (animator != null)
            {
                animator.SetTrigger("Camera1");
            }
        }

        public void Close()
        {
            if (animator != null)
            {
                animator.SetTrigger("Camera2");
            }
        }

    }
}
