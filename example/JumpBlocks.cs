// The Jump scene's platform blocks: the manager, the pools of levels 1 to 6 (the levels the stories'
// segments use) and the tutorial pool, and the block templates with their platforms (each kind of
// src/Jump/Platforms), monsters (each kind of src/Jump/Monsters), power-up pickups, crystals and the
// portal, with the animator clips the code expects.
using UnityEngine;
using Jump.Platforms;
using Jump.Platforms.Pools;
using Jump.Platforms._Fire;
using Jump.Platforms._Ice;
using Jump.Platforms._Explosion;
using Jump.Monsters;
using Static = Jump.Platforms.Static;
using Jump.PowerUps;
using static Example.Build;

namespace Example
{
    public static partial class JumpScene
    {
        /// <summary>
        /// Local height of every block: Block puts each block's TopLimit marker at this y. The
        /// platforms, monsters and pickups built below sit between y 2.5 and 8.5, inside that
        /// height.
        /// </summary>
        public const float BlockHeight = 10f;

        /// <summary>
        /// Each block template is built once, and the same instances are shared by all seven pools.
        /// The returned container's parent is the Platforms object that holds the manager.
        /// JumpScene.Build finds the manager through blocksContainer.parent, so the container has
        /// to stay a direct child of Platforms.
        /// </summary>
        static Transform BuildBlocks(Transform camera)
        {
            GameObject platforms = Obj("Platforms");
            GameObject container = Obj("Blocks", platforms);
            // The point the manager starts stacking blocks from, five units below the origin.
            Transform start = Obj("BlocksStart", platforms).At(0, -5).transform;

            // Built only here; every pool below refers to these same template objects.
            PlatformBlock startBlock = StartBlock(), portal = PortalBlock(), power = PowerBlock();
            // Order matters: a level's pool takes a prefix of this array, so the first entry is
            // the one used earliest.
            PlatformBlock[] normals = { NormalBlockA(), NormalBlockB(), NormalBlockC() };
            // Also taken as a prefix, so MonsterBlockA is the only monster block on level 1 and in
            // the tutorial.
            PlatformBlock[] monsters = { MonsterBlockA(), MonsterBlockB() };

            // The pool's fields are filled by name through EngineHost.SetField. The strings
            // "level1" to "level6" built in the loop therefore have to match those field names
            // exactly.
            PlatformBlocksPool pool = Add<PlatformBlocksPool>(platforms);
            // Level k takes the first min(k, 3) normal blocks and the first min(k, 2) monster
            // blocks. Level 1 gets NormalBlockA and MonsterBlockA. Level 2 gets A and B plus both
            // monster blocks. Levels 3 to 6 get all three normal blocks and both monster blocks.
            // The range operator copies each prefix into a new array.
            for (int level = 1; level <= 6; level++)
            {
                // Higher levels draw from more kinds.
                EngineHost.SetField(pool, "level" + level, new BlocksPool
                {
                    start = new[] { startBlock },
                    normal = normals[..System.Math.Min(level, normals.Length)],
                    monsters = monsters[..System.Math.Min(level, monsters.Length)],
                    power = new[] { power },
                    portal = new[] { portal },
                });
            }
            // The tutorial draws the same kinds as level 1: the first normal block and the first
            // monster block.
            EngineHost.SetField(pool, "tutorialPool", new BlocksPool
            {
                start = new[] { startBlock }, normal = new[] { normals[0] }, monsters = new[] { monsters[0] },
                power = new[] { power }, portal = new[] { portal },
            });
            // The manager is handed the container, the start marker, the filled pool and the
            // camera.
            Add<PlatformBlocksManager>(platforms, "platformBlocksContainer", container.transform, "blocksStartPosition", start,
                "platformBlocksPool", pool, "camera", camera);
            return container.transform;
        }

        /// <summary>
        /// GetComponentInChildren looks at the block itself and then its children. At this point
        /// only the Background child has a SpriteRenderer, because platforms are added by the
        /// callers only after Block returns. So the background field always gets that renderer.
        /// </summary>
        static GameObject Block(string name, BlockType type)
        {
            GameObject block = Template(name);
            Add<SpriteRenderer>(Obj("Background", block));
            Transform top = Obj("TopLimit", block).At(0, BlockHeight).transform;
            Add<PlatformBlock>(block, "type", type, "topLimit", top, "background", block.GetComponentInChildren<SpriteRenderer>());
            return block;
        }

        /// <summary>A platform of kind T: its landing collider tagged "Floor", its sprite and the point
        /// that must drop below the destruction trigger for it to go.</summary>
        static GameObject Platform<T>(GameObject block, string name, float x, float y, params object[] fields) where T : Platform
        {
            // The tag goes on the platform object itself, the same object that carries the
            // BoxCollider added next.
            GameObject platform = Obj(name, block).At(x, y).Tagged("Floor");
            Add<BoxCollider>(platform);
            Add<SpriteRenderer>(platform, "sprite", Art(name));
            // One unit above the platform's own centre.
            Transform death = Obj("DeathPosition", platform).At(0, 1).transform;
            // deathPosition is set after the caller's own field pairs, so callers never pass it.
            Set(Add<T>(platform, fields), "deathPosition", death);
            return platform;
        }

        /// <summary>
        /// A bare marker at a local offset from its parent. It is used both for movement limits and
        /// for a monster's named points.
        /// </summary>
        static Transform Limit(GameObject parent, string name, float x, float y)
        {
            return Obj(name, parent).At(x, y).transform;
        }

        /// <summary>
        /// A template carrying only a ParticleSystem.
        /// </summary>
        static GameObject Particle(string name)
        {
            GameObject particle = Template(name);
            Add<ParticleSystem>(particle);
            return particle;
        }

        /// <summary>
        /// A sphere trigger at a local offset. Passing active false lets a clip or a component
        /// switch it on later, as with Flames and Explosion.
        /// </summary>
        static GameObject Trigger(GameObject parent, string name, float x, float y, bool active = true)
        {
            GameObject go = Obj(name, parent, active).At(x, y);
            Add<SphereCollider>(go, "isTrigger", true);
            return go;
        }

        /// <summary>
        /// A Static platform at y 3 and a Cloud at (1.5, 7), the cloud carrying its poof particle
        /// template.
        /// </summary>
        static PlatformBlock StartBlock()
        {
            GameObject block = Block("StartBlock", BlockType.Start);
            Platform<Static>(block, "Static", 0, 3);
            Platform<Cloud>(block, "Cloud", 1.5f, 7, "cloudPoofParticle", Particle("CloudPoof"));
            return block.GetComponent<PlatformBlock>();
        }

        /// <summary>
        /// The moving platform's limits are placed 1.5 units to each side of it. The crystal floats
        /// one unit above the Static platform at y 7.5.
        /// </summary>
        static PlatformBlock NormalBlockA()
        {
            GameObject block = Block("NormalBlockA", BlockType.Normal);
            GameObject mobile = Platform<Mobile_X>(block, "Mobile_X", 0, 2.5f);
            Set(mobile.GetComponent<Mobile_X>(), "leftLimit", Limit(mobile, "LeftLimit", -1.5f, 0), "rightLimit", Limit(mobile, "RightLimit", 1.5f, 0));
            Platform<Changing_X>(block, "Changing_X", -1, 5);
            Platform<Static>(block, "Static", 1, 7.5f);
            Add<Jump.Collectibles.Crystal>(Trigger(block, "Crystal", 1, 8.5f));
            return block.GetComponent<PlatformBlock>();
        }

        /// <summary>
        /// Holds a vertically moving platform, a Changing_XY platform, a False platform and a Fire
        /// platform.
        /// </summary>
        static PlatformBlock NormalBlockB()
        {
            GameObject block = Block("NormalBlockB", BlockType.Normal);
            // The up and down limits are one unit above and below the platform.
            GameObject mobile = Platform<Mobile_Y>(block, "Mobile_Y", -1, 2.5f);
            Set(mobile.GetComponent<Mobile_Y>(), "upLimit", Limit(mobile, "UpLimit", 0, 1), "downLimit", Limit(mobile, "DownLimit", 0, -1));
            Platform<Changing_XY>(block, "Changing_XY", 1, 4, "yAmount", 1.5f);
            GameObject fake = Platform<False>(block, "False", -1, 6);
            // The Break clip calls DestroyPlatform 0.4 into the clip.
            fake.AddComponent<Animator>().Clip("Break", 0.4f, "DestroyPlatform");
            // startDelayRange is given as 0.5.
            GameObject fire = Platform<Fire>(block, "Fire", 1, 8, "startDelayRange", 0.5f);
            // The flames trigger starts inactive, half a unit above the fire platform.
            Add<Flames>(Trigger(fire, "Flames", 0, 0.5f, false));
            // The flame cycle: flames on with their sound, then off.
            fire.AddComponent<Animator>()
                .Clip("PrepareFlames", 0.3f, a => a.transform.Find("Flames").gameObject.SetActive(true))
                .Clip("PrepareFlames", 0.3f, "PlayFireSound")
                .Clip("Idle", 0f, a => a.transform.Find("Flames").gameObject.SetActive(false));
            // The clips look the child up by the name "Flames" given on the trigger above.
            // Renaming either one makes Find return null, and the clip then throws a
            // NullReferenceException.
            return block.GetComponent<PlatformBlock>();
        }

        /// <summary>
        /// Holds an Ice platform with spikes, an Explosive platform with its explosion, and a
        /// Static platform on top.
        /// </summary>
        static PlatformBlock NormalBlockC()
        {
            GameObject block = Block("NormalBlockC", BlockType.Normal);
            GameObject ice = Platform<Ice>(block, "Ice", -1, 3);
            // The spikes trigger sits half a unit under the ice and starts active.
            GameObject spikes = Trigger(ice, "IceSpikes", 0, -0.5f);
            Add<IceSpikes>(spikes);
            Set(ice.GetComponent<Ice>(), "iceSpikes", spikes);
            // The sprites are passed in the order Explosive3, Explosive2, Explosive1, Blast1,
            // Blast2.
            GameObject explosive = Platform<Explosive>(block, "Explosive", 1, 6,
                "sprites", new[] { Art("Explosive3"), Art("Explosive2"), Art("Explosive1"), Art("Blast1"), Art("Blast2") },
                "explosionParticles", Particle("ExplosionParticles"));
            // The explosion trigger starts inactive at the explosive platform's centre.
            GameObject explosion = Trigger(explosive, "Explosion", 0, 0, false);
            Add<Explosion>(explosion);
            Set(explosive.GetComponent<Explosive>(), "explosion", explosion);
            Platform<Static>(block, "Static", 0, 8.5f);
            return block.GetComponent<PlatformBlock>();
        }

        /// <summary>A monster of kind T: brain (stomp, tagged "Monster"), body and mouth, the word
        /// sphere and explosion templates, and the clips of its stomp and of eating the player.</summary>
        static GameObject Monster<T>(GameObject block, string name, float x, float y) where T : Monster
        {
            // The monster root carries the sprite, the animator and the component T. Its brain,
            // body and mouth are separate children.
            GameObject monster = Obj(name, block).At(x, y);
            Add<SpriteRenderer>(monster, "sprite", Art(name));
            // The brain is the only part with a solid collider and the "Monster" tag; it sits 0.6
            // above the root.
            GameObject brain = Obj("Brain", monster).At(0, 0.6f).Tagged("Monster");
            Add<BoxCollider>(brain);
            Add<MonsterBrain>(brain);
            GameObject body = Obj("Body", monster);
            Add<BoxCollider>(body, "isTrigger", true);
            Add<MonsterBody>(body);
            // The mouth trigger sits half a unit to the right. MouthPosition below uses the same
            // (0.5, 0) offset.
            GameObject mouth = Obj("Mouth", monster).At(0.5f, 0);
            Add<BoxCollider>(mouth, "isTrigger", true);
            Add<MonsterMouth>(mouth);
            Animator animator = monster.AddComponent<Animator>();
            // The Stomped clip calls TriggerExplosion at 0.5.
            animator.Clip("Stomped", 0.5f, "TriggerExplosion");
            // Each of the two eat clips gets two events: HidePlayer at 0.3 and ReappearPlayer at
            // 1.2.
            foreach (string eat in new[] { "Eat_Leo", "Eat_Leonor" })
                animator.Clip(eat, 0.3f, "HidePlayer").Clip(eat, 1.2f, "ReappearPlayer");
            // Every monster gets a new WordSphere and MonsterPoof template of its own.
            Add<T>(monster, "spherePrefab", WordSphere(), "explosionPrefab", Particle("MonsterPoof"),
                "mouthPosition", Limit(monster, "MouthPosition", 0.5f, 0), "spitPosition", Limit(monster, "SpitPosition", 0, 1.5f),
                "deathPosition", Limit(monster, "DeathPosition", 0, 1), "poofPosition", Limit(monster, "PoofPosition", 0, 0));
            return monster;
        }

        /// <summary>
        /// A gravityScale of 0 keeps the sphere from falling under its Rigidbody2D.
        /// </summary>
        static Jump.Monsters.Sphere WordSphere()
        {
            GameObject sphere = Template("WordSphere");
            Add<SpriteRenderer>(sphere, "sprite", Art("WordSphere"));
            Add<Rigidbody2D>(sphere, "gravityScale", 0f);
            // The sphere's size settings go from an initialSize of 1 to a finalSize of 0.5.
            return Add<Jump.Monsters.Sphere>(sphere, "speed", 10f, "rotationSpeed", 600f, "distanceThreshold", 0.5f,
                "initialSize", 1f, "finalSize", 0.5f);
        }

        /// <summary>
        /// A Static platform at y 2.5, then a standing monster and a horizontal mover above it.
        /// </summary>
        static PlatformBlock MonsterBlockA()
        {
            GameObject block = Block("MonsterBlockA", BlockType.Monsters);
            Platform<Static>(block, "Static", 0, 2.5f);
            Monster<Jump.Monsters.Static>(block, "StaticMonster", -1, 5);
            GameObject mobile = Monster<MobileX>(block, "MobileXMonster", 1, 8);
            // The limits are two units to the left of the monster and at its own spot.
            Set(mobile.GetComponent<MobileX>(), "leftLimit", Limit(mobile, "LeftLimit", -2, 0), "rightLimit", Limit(mobile, "RightLimit", 0, 0));
            return block.GetComponent<PlatformBlock>();
        }

        /// <summary>
        /// A Static platform at y 2.5, then a vertical mover and a tongue monster above it.
        /// </summary>
        static PlatformBlock MonsterBlockB()
        {
            GameObject block = Block("MonsterBlockB", BlockType.Monsters);
            Platform<Static>(block, "Static", 0, 2.5f);
            GameObject mobile = Monster<MobileY>(block, "MobileYMonster", -1, 5);
            // The limits are one unit above and below the monster.
            Set(mobile.GetComponent<MobileY>(), "upLimit", Limit(mobile, "UpLimit", 0, 1), "downLimit", Limit(mobile, "DownLimit", 0, -1));
            GameObject tongue = Monster<Tongue>(block, "TongueMonster", 1, 8);
            // The tongue's attack: the tongue comes out (touching it knocks the player out), then goes back.
            GameObject lick = Obj("Tongue", tongue, false).At(-1, 0);
            // The tongue trigger carries MonsterBody, the same component as a monster's body. It
            // starts inactive one unit to the left.
            Add<BoxCollider>(lick, "isTrigger", true);
            Add<MonsterBody>(lick);
            Set(tongue.GetComponent<Tongue>(), "tongue", lick);
            // Both events find the child by the name "Tongue". The tongue switches on at the start
            // of the clip and off at 0.8.
            tongue.GetComponent<Animator>()
                .Clip("Tongue", 0f, a => a.transform.Find("Tongue").gameObject.SetActive(true))
                .Clip("Tongue", 0.8f, a => a.transform.Find("Tongue").gameObject.SetActive(false));
            return block.GetComponent<PlatformBlock>();
        }

        /// <summary>
        /// Three pickups rise left to right between two Static platforms, at y 2.5 and y 8.
        /// </summary>
        static PlatformBlock PowerBlock()
        {
            GameObject block = Block("PowerBlock", BlockType.Power);
            Platform<Static>(block, "Static", 0, 2.5f);
            Add<PowerUpPickUp>(Trigger(block, "Mushroom", -1.5f, 5), "powerUp", PowerUpTypes.Mushroom);
            Add<PowerUpPickUp>(Trigger(block, "Kaioken", 0, 6), "powerUp", PowerUpTypes.Kaioken);
            Add<PowerUpPickUp>(Trigger(block, "Star", 1.5f, 7), "powerUp", PowerUpTypes.Star);
            // Its own name, "Static2", is also the art name Platform passes to Art.
            Platform<Static>(block, "Static2", 0, 8);
            return block.GetComponent<PlatformBlock>();
        }

        /// <summary>
        /// A Static platform at y 2.5 with the portal trigger above it at y 6.
        /// </summary>
        static PlatformBlock PortalBlock()
        {
            GameObject block = Block("PortalBlock", BlockType.Portal);
            Platform<Static>(block, "Static", 0, 2.5f);
            GameObject portal = Trigger(block, "Portal", 0, 6);
            // The portal's Animator is added here without any clips.
            portal.AddComponent<Animator>();
            Add<Portal>(portal, "iPadSprite", Art("PortalTablet"), "bookSprite", Art("PortalBook"));
            return block.GetComponent<PlatformBlock>();
        }
    }
}
