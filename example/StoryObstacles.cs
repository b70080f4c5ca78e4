// The Story scene's obstacle boards: the empty board, the tutorial board and one board for each
// obstacle pool the stories name (1 to 6), holding the obstacles, power-up pickups and crystals.
using System;
using UnityEngine;
using TMPro;
using StoryGame.Game_Board;
using StoryGame.Game_Board.PowerUps;
using static Example.Build;

namespace Example
{
    public static partial class StoryScene
    {
        /// <summary>
        /// Each piece delegate runs on the board in the order listed. For example, Board5 gets a
        /// mine, a timer, a Metal pickup and a crystal. The empty board gets no pieces. The
        /// tutorial board's crystal is the only one built with the tutorial flag set.
        /// </summary>
        static ObstaclesPool BuildObstaclesPool(GameObject manager)
        {
            return Add<ObstaclesPool>(Obj("ObstaclesPool", manager),
                "empty", Board("EmptyBoard"),
                "tutorial", Board("TutorialBoard", Separator, b => Crystal(b, true)),
                "pool1", new[] { Board("Board1", StaticSolid, b => Crystal(b)) },
                "pool2", new[] { Board("Board2", Mine, StaticBouncy, b => Crystal(b)) },
                "pool3", new[] { Board("Board3", Separator, MobileSolid, b => PowerUp(b, PowerUpTypes.Metal)) },
                "pool4", new[] { Board("Board4", BlackHole, MobileBouncy, b => PowerUp(b, PowerUpTypes.Flavor)) },
                "pool5", new[] { Board("Board5", Mine, Timer, b => PowerUp(b, PowerUpTypes.Metal), b => Crystal(b)) },
                "pool6", new[] { Board("Board6", BlackHole, Separator, Mine, b => PowerUp(b, PowerUpTypes.Metal), b => PowerUp(b, PowerUpTypes.Flavor)) });
        }

        /// <summary>
        /// The ObstaclesBoard is added only after every piece has been built as a child.
        /// </summary>
        static ObstaclesBoard Board(string name, params Action<GameObject>[] pieces)
        {
            GameObject board = Template(name);
            foreach (Action<GameObject> piece in pieces) piece(board);
            return Add<ObstaclesBoard>(board);
        }

        /// <summary>
        /// A solid mine at (−1, 0); its collider is not a trigger.
        /// </summary>
        static void Mine(GameObject board)
        {
            GameObject mine = Obj("Mine", board).At(-1, 0);
            Add<SphereCollider>(mine);
            GameObject explosion = Template("MineExplosion");
            Add<ParticleSystem>(explosion);
            Add<Mine>(mine, "explosionPrefab", explosion);
        }

        static void BlackHole(GameObject board)
        {
            // A trigger at (1, −1) with a Hole sprite child and a particle child.
            GameObject hole = Obj("BlackHole", board).At(1, -1);
            Add<SphereCollider>(hole, "isTrigger", true);
            Add<SpriteRenderer>(Obj("Hole", hole));
            Add<ParticleSystem>(Obj("Particles", hole));
            // One hole sprite and particle colour per ParticleColors value.
            string[] colors = Enum.GetNames(typeof(ParticleColors));
            // Both arrays follow the names of ParticleColors in declaration order, so index i of
            // each matches the same value. Every particle colour is white.
            Add<BlackHole>(hole, "holes", Array.ConvertAll(colors, n => Art("Hole_" + n)),
                "particleColors", Array.ConvertAll(colors, n => Color.white));
        }

        /// <summary>The divider slides on a rail between two limits (outside it, so they stay put).</summary>
        static void Separator(GameObject board)
        {
            // The rail sits at y 0.5, with limits two units to each side.
            GameObject rail = Obj("SeparatorRail", board).At(0, 0.5f);
            GameObject left = Obj("LeftLimit", rail).At(-2, 0);
            GameObject right = Obj("RightLimit", rail).At(2, 0);
            GameObject separator = Obj("Separator", rail);
            Add<BoxCollider>(separator);
            // The secondary collider is a child of the separator and has a rigidbody of its own.
            GameObject secondary = Obj("Secondary", separator);
            Add<BoxCollider>(secondary);
            // Gravity is off on both rigidbodies.
            Add<Separator>(separator, "leftLimit", left.transform, "rightLimit", right.transform,
                "mainRigidbody", Add<Rigidbody>(separator, "useGravity", false),
                "secondaryRigidbody", Add<Rigidbody>(secondary, "useGravity", false));
        }

        /// <summary>A piece hit by spheres: its collider and its normal sprite (hit sprite swapped in on a hit).</summary>
        static GameObject Piece(GameObject parent, string name, float x, float y)
        {
            // The name also picks the normal art.
            GameObject piece = Obj(name, parent).At(x, y);
            Add<BoxCollider>(piece);
            Add<SpriteRenderer>(piece, "sprite", Art(name));
            return piece;
        }

        /// <summary>
        /// The hit art name is the piece name plus "Hit": for example, StaticSolid gives
        /// StaticSolidHit. It is returned as field pairs for Add or Set.
        /// </summary>
        static object[] Sprites(string name) { return new object[] { "normalSprite", Art(name), "bounceSprite", Art(name + "Hit") }; }

        /// <summary>
        /// Placed at (1.5, 1).
        /// </summary>
        static void StaticSolid(GameObject board) { Add<StaticSolid>(Piece(board, "StaticSolid", 1.5f, 1), Sprites("StaticSolid")); }

        /// <summary>
        /// Placed at (1.5, −1).
        /// </summary>
        static void StaticBouncy(GameObject board) { Add<StaticBouncy>(Piece(board, "StaticBouncy", 1.5f, -1), Sprites("StaticBouncy")); }

        /// <summary>A moving piece and its two limit markers, siblings under a rail.</summary>
        static GameObject MovingPiece(GameObject board, string name, float y, out GameObject left, out GameObject right)
        {
            // The rail sets the height. The limits sit two units to either side, and the piece
            // sits at the rail's origin.
            GameObject rail = Obj(name + "Rail", board).At(0, y);
            left = Obj("LeftLimit", rail).At(-2, 0);
            right = Obj("RightLimit", rail).At(2, 0);
            return Piece(rail, name, 0, 0);
        }

        static void MobileSolid(GameObject board)
        {
            GameObject piece = MovingPiece(board, "MobileSolid", -1, out GameObject left, out GameObject right);
            // The piece is its own moving transform. Set applies the sprite pairs after Add.
            Set(Add<MobileSolid>(piece, "leftLimit", left.transform, "rightLimit", right.transform, "movingTransform", piece.transform), Sprites("MobileSolid"));
        }

        static void MobileBouncy(GameObject board)
        {
            // Same layout as MobileSolid, on a rail at y 0.5.
            GameObject piece = MovingPiece(board, "MobileBouncy", 0.5f, out GameObject left, out GameObject right);
            Set(Add<MobileBouncy>(piece, "leftLimit", left.transform, "rightLimit", right.transform, "movingTransform", piece.transform), Sprites("MobileBouncy"));
        }

        static void Timer(GameObject board)
        {
            // A text and its shadow share a Texts container.
            GameObject timer = Obj("Timer", board).At(0, 1);
            GameObject texts = Obj("Texts", timer);
            Add<Timer>(timer, "textContainer", texts.transform,
                "texts", new[] { Add<TextMeshPro>(Obj("Text", texts)), Add<TextMeshPro>(Obj("Shadow", texts)) });
        }

        static void PowerUp(GameObject board, PowerUpTypes type)
        {
            // A Metal pickup goes at x −1.5 and any other type at 1.5. This keeps Board6's Metal
            // and Flavor pickups apart, both at y 1.
            GameObject pickup = Obj(type + "PowerUp", board).At(type == PowerUpTypes.Metal ? -1.5f : 1.5f, 1);
            Add<SphereCollider>(pickup, "isTrigger", true);
            // The type name picks the art: for example, Metal gives MetalSphere.
            Add<PowerUp>(pickup, "type", type, "sprite", Art(type + "Sphere"));
        }

        static void Crystal(GameObject board, bool tutorial = false)
        {
            // Placed at (0, −1) as a trigger.
            GameObject crystal = Obj("Crystal", board).At(0, -1);
            Add<SphereCollider>(crystal, "isTrigger", true);
            Add<StoryGame.Collectibles.Crystal>(crystal, "isTutorial", tutorial);
        }
    }
}
