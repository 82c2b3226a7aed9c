/*
 * Drives the reward card shown from a chest. Open fills the icon and count while keeping both
 * hidden, picks the card material by quality and starts the reveal animation. OnFinished then
 * shows the icon and count and, if Open asked for it, plays the car sound.
 */
using UnityEngine;
using UnityEngine.UI;
using cargame;

namespace ChestShow
{
    public class CardController : MonoBehaviour
    {

        public Animator animator;

        public Material[] materials;
        public MeshRenderer mesh;

        public Image imageIcon;
        public Text textCount;

        /// <summary>
        /// Kept from Open so that OnFinished knows whether to play the car sound.
        /// </summary>
        private bool showGetCarSound;

        public void Open(Sprite sprite, float sizeScale, ItemQualityID quality, int count, bool showGetCarSound)
        {
            this.showGetCarSound = showGetCarSound;

            if (imageIcon != null)
            {
                // Hidden here so the icon appears only when OnFinished runs after the card
                // animation.
                imageIcon.gameObject.SetActive(false);
                imageIcon.sprite = sprite;
                imageIcon.rectTransform.localScale = Vector3.one * sizeScale;
                imageIcon.SetNativeSize();
            }

            if(textCount != null)
            {
                textCount.text = count.ToString();
                textCount.gameObject.SetActive(false);
            }

            if (materials != null && materials.Length > 0 && mesh != null)
            {
                // The quality enum's integer value indexes materials directly, so the array must
                // hold one entry per quality, in enum order.
                mesh.material = materials[(int)quality];
            }

            if (animator != null)
            {
                animator.SetTrigger("Chuka");
            }
        }

        public void Reset()
        {
            if (animator != null)
            {
                animator.SetTrigger("Reset");
            }
        }

        public void OnFinished()
        {
            if(imageIcon != null)
            {
                imageIcon.gameObject.SetActive(true);
            }

            if (textCount != null)
            {
                textCount.gameObject.SetActive(true);
            }


            if (showGetCarSound)
            {
                MyGame.soundManager.playSound(SoundType.GetCar);
            }
        }

    }
}
