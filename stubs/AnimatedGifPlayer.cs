// Stand-in for the Animated GIF Player asset (OldMoatGames.AnimatedGifPlayer): Play() only records that
// the GIF plays and says so. The asset's enums live in src/OldMoatGames/GifPath.cs. Not the asset's code.
using UnityEngine;

namespace OldMoatGames
{
    public class AnimatedGifPlayer : MonoBehaviour
    {
        /// <summary>Set by Play; read by the host's screen dump.</summary>
        public bool IsPlaying;

        public void Play()
        {
            IsPlaying = true;
            Debug.Log("GIF plays: " + name);
        }
    }
}
