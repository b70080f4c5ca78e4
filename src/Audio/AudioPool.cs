/*
 * Maps enum values to audio clips that are assigned in the Inspector, and forwards each clip to
 * the static AudioManager. One public method handles each category: jump sounds, story sounds,
 * music, intro tracks and interface sounds. Each method switches over its enum, and each case
 * names exactly one field. Most cases go through ReproduceSound. Star and BlackHole use
 * ReproduceSecondaryMusic, and every music and intro case uses ReproduceMusic. Callers reach the
 * pool through the static Instance, for example GameEvents when a story is won.
 */
using UnityEngine;

namespace Audio{
    public class AudioPool : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so Instance is null until this component wakes, and it refers to the most
        /// recently woken pool.
        /// </summary>
        private static AudioPool instance;
        public static AudioPool Instance { get { return instance; } }


        /// <summary>
        /// One clip per JumpAudio value, read only by PlayJumpAudio. A field left empty in the
        /// Inspector is passed on to AudioManager as null.
        /// </summary>
        [Header("JUMP AUDIOS")]
        [SerializeField] AudioClip Falling;
        [SerializeField] AudioClip Jump;
        [SerializeField] AudioClip GrabBook;
        [SerializeField] AudioClip WordPickUp;

        [SerializeField] AudioClip Burn;
        [SerializeField] AudioClip Chew;
        [SerializeField] AudioClip Freeze;
        [SerializeField] AudioClip FreezeExplosion;
        [SerializeField] AudioClip KO;
        [SerializeField] AudioClip Landing;
        [SerializeField] AudioClip Mushroom;
        [SerializeField] AudioClip MushroomJump;
        [SerializeField] AudioClip Kaioken;
        /// <summary>
        /// Unlike its neighbours, this clip goes to the secondary music route rather than to
        /// ReproduceSound.
        /// </summary>
        [SerializeField] AudioClip Star;
        [SerializeField] AudioClip Stomp;
        [SerializeField] AudioClip MonsterKO;

        [SerializeField] AudioClip PlatformChange;

        [SerializeField] AudioClip Explosion;
        [SerializeField] AudioClip Fake;
        [SerializeField] AudioClip Fire;
        [SerializeField] AudioClip Cloud;

        [SerializeField] AudioClip Reset;


        /// <summary>
        /// One clip per StoryAudio value, read only by PlayStoryAudio.
        /// </summary>
        [Header("STORY AUDIOS")]
        [SerializeField] AudioClip Bouncy;
        [SerializeField] AudioClip Solid;

        [SerializeField] AudioClip EnemySqueezed;
        [SerializeField] AudioClip Lose;
        [SerializeField] AudioClip Win;

        /// <summary>
        /// Like the jump Star clip, this one is played through ReproduceSecondaryMusic.
        /// </summary>
        [SerializeField] AudioClip BlackHole;

        [SerializeField] AudioClip Mine;

        [SerializeField] AudioClip SphereCrash;
        [SerializeField] AudioClip EatSphere;

        [SerializeField] AudioClip Claw;

        [SerializeField] AudioClip Separator;
        [SerializeField] AudioClip LoseSegment;
        [SerializeField] AudioClip WinSegment;

        [SerializeField] AudioClip Collectible;
        /// <summary>
        /// The three star clips are separate fields, each reached by its own StoryAudio value.
        /// </summary>
        [SerializeField] AudioClip Star1;
        [SerializeField] AudioClip Star2;
        [SerializeField] AudioClip Star3;

        [SerializeField] AudioClip MetalGrab;
        [SerializeField] AudioClip MetalHit;
        [SerializeField] AudioClip FlavorGrab;
        [SerializeField] AudioClip FlavorHit;


        /// <summary>
        /// Tracks reached only through PlayMusic, and every one of them is handed to ReproduceMusic
        /// with true.
        /// </summary>
        [Header("MUSIC")]
        [SerializeField] AudioClip BrinCuentos;
        [SerializeField] AudioClip Book;
        [SerializeField] AudioClip iPad;
        [SerializeField] AudioClip Jungle;
        [SerializeField] AudioClip Night;
        [SerializeField] AudioClip Ice;
        [SerializeField] AudioClip Volcano;
        [SerializeField] AudioClip Balloons;

        /// <summary>
        /// These intro clips also go through ReproduceMusic, not through the sound route.
        /// </summary>
        [Header("INTRO")]
        [SerializeField] AudioClip MonsterArrival;
        [SerializeField] AudioClip UnknownTongue;

        /// <summary>
        /// Button and menu feedback clips, read only by PlayInterface.
        /// </summary>
        [Header("INTERFACES")]
        [SerializeField] AudioClip GenericButton;
        [SerializeField] AudioClip Play;
        [SerializeField] AudioClip Close;
        [SerializeField] AudioClip ChooseLeo;
        [SerializeField] AudioClip ChooseLeonor;
        [SerializeField] AudioClip UpdateMusic;
        [SerializeField] AudioClip UpdateFX;
        [SerializeField] AudioClip ChangePage;
        [SerializeField] AudioClip Buy;
        [SerializeField] AudioClip ChooseStory;
        [SerializeField] AudioClip BookTab;
        [SerializeField] AudioClip BookUnlocked;


        void Awake()
        {
            instance = this;
            
        }



        //# JUMP AUDIOS
        public void PlayJumpAudio(JumpAudio audio)
        {
            // Only listed values produce audio, and any other JumpAudio value does nothing. Adding
            // a sound needs a new field here, assigned in the Inspector, plus a matching case.
            switch (audio)
            {
                // For example, PlayJumpAudio(JumpAudio.Jump) reaches its case and calls
                // AudioManager.ReproduceSound with the Jump clip.
                case JumpAudio.Falling:
                    AudioManager.ReproduceSound(Falling);
                    break;
                case JumpAudio.Jump:
                    AudioManager.ReproduceSound(Jump);
                    break;
                case JumpAudio.GrabBook:
                    AudioManager.ReproduceSound(GrabBook);
                    break;
                case JumpAudio.WordPickUp:
                    AudioManager.ReproduceSound(WordPickUp);
                    break;

                case JumpAudio.Burn:
                    AudioManager.ReproduceSound(Burn);
                    break;
                case JumpAudio.Chew:
                    AudioManager.ReproduceSound(Chew);
                    break;
                case JumpAudio.Freeze:
                    AudioManager.ReproduceSound(Freeze);
                    break;
                case JumpAudio.FreezeExplosion:
                    AudioManager.ReproduceSound(FreezeExplosion);
                    break;
                case JumpAudio.KO:
                    AudioManager.ReproduceSound(KO);
                    break;
                case JumpAudio.Landing:
                    AudioManager.ReproduceSound(Landing);
                    break;
                case JumpAudio.Mushroom:
                    AudioManager.ReproduceSound(Mushroom);
                    break;
                case JumpAudio.MushroomJump:
                    AudioManager.ReproduceSound(MushroomJump);
                    break;
                case JumpAudio.Kaioken:
                    AudioManager.ReproduceSound(Kaioken);
                    break;
                case JumpAudio.Star:
                    // This is the only jump case that uses ReproduceSecondaryMusic, with true as
                    // its second argument.
                    AudioManager.ReproduceSecondaryMusic(Star, true);
                    break;
                case JumpAudio.Stomp:
                    AudioManager.ReproduceSound(Stomp);
                    break;
                case JumpAudio.MonsterKO:
                    AudioManager.ReproduceSound(MonsterKO);
                    break;

                case JumpAudio.PlatformChange:
                    AudioManager.ReproduceSound(PlatformChange);
                    break;

                case JumpAudio.Explosion:
                    AudioManager.ReproduceSound(Explosion);
                    break;
                case JumpAudio.Fake:
                    AudioManager.ReproduceSound(Fake);
                    break;
                case JumpAudio.Fire:
                    AudioManager.ReproduceSound(Fire);
                    break;
                case JumpAudio.Cloud:
                    AudioManager.ReproduceSound(Cloud);
                    break;

                case JumpAudio.Reset:
                    AudioManager.ReproduceSound(Reset);
                    break;
            }
        }


        //# STORY AUDIOS
        public void PlayStoryAudio(StoryAudio audio)
        {
            // Same pattern as PlayJumpAudio: one case per clip, and unlisted values are silently
            // ignored.
            switch (audio)
            {
                case StoryAudio.Bouncy:
                    AudioManager.ReproduceSound(Bouncy);
                    break;
                case StoryAudio.Solid:
                    AudioManager.ReproduceSound(Solid);
                    break;

                case StoryAudio.EnemySqueezed:
                    AudioManager.ReproduceSound(EnemySqueezed);
                    break;
                // GameEvents.StoryFinished plays this clip just before it shows the win screen.
                case StoryAudio.Win:
                    AudioManager.ReproduceSound(Win);
                    break;
                case StoryAudio.Lose:
                    AudioManager.ReproduceSound(Lose);
                    break;
                case StoryAudio.BlackHole:
                    // This is the only story case sent to the secondary music route.
                    AudioManager.ReproduceSecondaryMusic(BlackHole, true);
                    break;
                case StoryAudio.Mine:
                    AudioManager.ReproduceSound(Mine);
                    break;

                case StoryAudio.SphereCrash:
                    AudioManager.ReproduceSound(SphereCrash);
                    break;
                case StoryAudio.EatSphere:
                    AudioManager.ReproduceSound(EatSphere);
                    break;

                case StoryAudio.Claw:
                    AudioManager.ReproduceSound(Claw);
                    break;

                case StoryAudio.Separator:
                    AudioManager.ReproduceSound(Separator);
                    break;
                case StoryAudio.LoseSegment:
                    AudioManager.ReproduceSound(LoseSegment);
                    break;
                case StoryAudio.WinSegment:
                    AudioManager.ReproduceSound(WinSegment);
                    break;

                case StoryAudio.Collectible:
                    AudioManager.ReproduceSound(Collectible);
                    break;
                case StoryAudio.Star1:
                    AudioManager.ReproduceSound(Star1);
                    break;
                case StoryAudio.Star2:
                    AudioManager.ReproduceSound(Star2);
                    break;
                case StoryAudio.Star3:
                    AudioManager.ReproduceSound(Star3);
                    break;

                case StoryAudio.MetalGrab:
                    AudioManager.ReproduceSound(MetalGrab);
                    break;
                case StoryAudio.MetalHit:
                    AudioManager.ReproduceSound(MetalHit);
                    break;
                case StoryAudio.FlavorGrab:
                    AudioManager.ReproduceSound(FlavorGrab);
                    break;
                case StoryAudio.FlavorHit:
                    AudioManager.ReproduceSound(FlavorHit);
                    break;
            }
        }


        //# MUSIC
        public void PlayMusic(Music audio)
        {
            // The default branch makes the no-op for unknown Music values explicit. All listed
            // tracks pass true to ReproduceMusic.
            switch (audio)
            {
                case Music.BrinCuentos:
                    AudioManager.ReproduceMusic(BrinCuentos, true);
                    break;
                case Music.Jungle:
                    AudioManager.ReproduceMusic(Jungle, true);
                    break;
                case Music.Book:
                    AudioManager.ReproduceMusic(Book, true);
                    break;
                case Music.iPad:
                    AudioManager.ReproduceMusic(iPad, true);
                    break;
                case Music.Volcano:
                    AudioManager.ReproduceMusic(Volcano, true);
                    break;
                case Music.Ice:
                    AudioManager.ReproduceMusic(Ice, true);
                    break;
                case Music.Night:
                    AudioManager.ReproduceMusic(Night, true);
                    break;
                case Music.Balloons:
                    AudioManager.ReproduceMusic(Balloons, true);
                    break;
                default:
                    break;
            }
        }

        public void PlayIntro(Intro audio)
        {
            // Intro clips are treated as music, so a call here goes to ReproduceMusic rather than
            // to a one-shot sound.
            switch (audio)
            {
                case Intro.MonsterArrival:
                    AudioManager.ReproduceMusic(MonsterArrival, true);
                    break;
                case Intro.UnknownTongue:
                    AudioManager.ReproduceMusic(UnknownTongue, true);
                    break;
                default:
                    break;
            }
        }



        //# INTERFACES
        public void PlayInterface(Interfaces audio)
        {
            // Interface sounds all go through ReproduceSound. An Interfaces value without a case
            // plays nothing.
            switch (audio)
            {
                case Interfaces.GenericButton:
                    AudioManager.ReproduceSound(GenericButton);
                    break;
                case Interfaces.Play:
                    AudioManager.ReproduceSound(Play);
                    break;
                case Interfaces.Close:
                    AudioManager.ReproduceSound(Close);
                    break;
                // There are separate clips for choosing Leo and choosing Leonor, matching the two
                // characters that LoadingScreen switches between.
                case Interfaces.ChooseLeo:
                    AudioManager.ReproduceSound(ChooseLeo);
                    break;
                case Interfaces.ChooseLeonor:
                    AudioManager.ReproduceSound(ChooseLeonor);
                    break;
                case Interfaces.UpdateMusic:
                    AudioManager.ReproduceSound(UpdateMusic);
                    break;
                case Interfaces.UpdateFX:
                    AudioManager.ReproduceSound(UpdateFX);
                    break;
                case Interfaces.ChangePage:
                    AudioManager.ReproduceSound(ChangePage);
                    break;
                case Interfaces.Buy:
                    AudioManager.ReproduceSound(Buy);
                    break;
                case Interfaces.ChooseStory:
                    AudioManager.ReproduceSound(ChooseStory);
                    break;
                case Interfaces.BookTab:
                    AudioManager.ReproduceSound(BookTab);
                    break;
                case Interfaces.BookUnlocked:
                    AudioManager.ReproduceSound(BookUnlocked);
                    break;

            }
        }
    }
}
