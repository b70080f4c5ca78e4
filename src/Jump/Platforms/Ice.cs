/*
 * Ice platform whose Disable turns off its own collider and also the ice spikes' collider once the
 * player loses.
 */
using UnityEngine;

namespace Jump.Platforms
{
    public class Ice : Platform
    {
        #region - Variables -
        [SerializeField] private GameObject iceSpikes;

        #endregion
        #region - Methods -
        protected override void Disable()
        {
            base.Disable();
            iceSpikes.GetComponent<Collider>().enabled = false;
        }
        #endregion
    }
}
