// The Jump scene's player templates (Leo and Leonor): controller, tilt movement within its limits,
// jumping with its feet and stomp particle, camera follow, body, animator, sprite, aura, knock-out
// stars, frozen sprite and ice shards, the "Player" collider and the "Body" trigger.
using UnityEngine;
using Jump.Player;
using static Example.Build;

namespace Example
{
    public static partial class JumpScene
    {
        static PlayerController PlayerTemplate(string name)
        {
            GameObject player = Template(name).Tagged("Player");
            // The sprite comes first: PlayerMoving flips the first SpriteRenderer it finds.
            SpriteRenderer sprite = Add<SpriteRenderer>(Obj("Sprite", player), "sprite", Art(name));
            Transform feet = Obj("Feet", player).At(0, -0.5f).transform;
            GameObject aura = Obj("Aura", player, false);
            GameObject stars = Obj("KnockOutStars", player, false);
            GameObject frozen = Obj("FrozenSprite", player, false);
            GameObject shards = Template("IceShards");
            Add<ParticleSystem>(shards);
            Transform left = Obj("LeftLimit", player).At(-2.5f, 0).transform;
            Transform right = Obj("RightLimit", player).At(2.5f, 0).transform;
            GameObject body = Obj("Body", player).Tagged("Body");
            Add<BoxCollider>(body, "isTrigger", true);
            GameObject stomp = Template("StompParticle");
            Add<ParticleSystem>(stomp);

            // The player's own collider is the first one PlayerJumping finds (it is on only while falling).
            Add<CapsuleCollider>(player);
            Add<Rigidbody>(player);
            player.AddComponent<Animator>();
            PlayerController controller = Add<PlayerController>(player, "invincible", false, "feet", feet,
                "spriteRenderer", sprite, "aura", aura, "stars", stars, "frozenSprite", frozen, "iceShards", shards);
            Add<PlayerMoving>(player, "leftLimit", left, "rightLimit", right);
            Add<PlayerJumping>(player, "monsterStompedParticle", stomp, "feetPosition", feet);
            Add<PlayerCameraFollow>(player);
            return controller;
        }
    }
}
