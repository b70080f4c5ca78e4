/*
 * Monster variant whose three hit overrides only call the base methods. Those have empty bodies,
 * so tongue, body and brain hits cause no reaction.
 */
using UnityEngine;
using Utilities.Transitions;

namespace StoryGame.Game_Board
{
    public class Reversible : StoryMonster
    {
        public override void TongueHit(Sphere sphere)
        {
            base.TongueHit(sphere);
        }

        public override void BodyHit(Sphere sphere)
        {
            base.BodyHit(sphere);
        }

        public override void BrainHit(Sphere sphere)
        {
            base.BrainHit(sphere);
        }

    }
}
