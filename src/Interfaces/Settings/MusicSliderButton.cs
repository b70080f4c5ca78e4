/*
 * Plays the music-update sound once, when the pointer is released on this object, not on each
 * slider value change.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Audio;

namespace Interfaces.Settings
{
    public class MusicSliderButton : MonoBehaviour, IPointerUpHandler
    {
        public void OnPointerUp(PointerEventData eventData)
        {
            AudioPool.Instance.PlayInterface(Audio.Interfaces.UpdateMusic);
        }
    }
}
