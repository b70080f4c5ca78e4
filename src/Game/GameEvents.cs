/*
 * Runs the game flow between the additively loaded Jump and Story scenes. It registers itself as
 * GameManager.Events, starts each scene load and waits for Unity's sceneLoaded callback, then
 * tells JumpGame or StoryManager to prepare and start. The LoadingScreen wraps loading and blocks
 * input until EndLoading runs its callback. Winning a jump round saves progress and opens the
 * story, and finishing a story segment advances StorySave's segment counter and sends the jump
 * game back to its beginning, until the last segment completes the story. The storyDebugMode and
 * jumpDebugMode flags skip one side of this loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using Utilities.Transitions;

using App;
using Loading;
using App.Notifications;

using StoryGame.Management;
using Jump;

namespace Game
{
    public class GameEvents : MonoBehaviour
    {
        void Awake()
        {
            // GameManager reaches these flow methods through this reference, so it must be set
            // before anything calls GameManager.Events.
            GameManager.Events = this;
        }

        //Loading all the game's elements
        public void LoadGame()
        {
            //JUMP SCENE
            LoadJump();
            
            //STORY UI
            LoadStory();

            //LETS START
            if (GameManager.Instance.storyDebugMode) StartStoryMode();
        }

        public void LoadJump()
        {
            // This shows the loading overlay and disables input. JumpSceneLoaded turns input back
            // on.
            LoadingScreen.StartLoading();

            //Hacemos load de la escena y cuando está, llamamos a su load de juego
            SceneManager.sceneLoaded += JumpSceneLoaded;
            // The handler is subscribed before the load starts, so the sceneLoaded event for
            // "Jump" cannot be missed.
            SceneManager.LoadSceneAsync("Jump", LoadSceneMode.Additive);
        }

        void JumpSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // sceneLoaded fires for every scene, including "Story", which may be loading at the
            // same time, so the handler filters by name and then unsubscribes.
            if (scene.name == "Jump")
            {
                AppManager.Instance.eventSystem.enabled = true;
                SceneManager.sceneLoaded -= JumpSceneLoaded;

                //Loading Jump Game elements
                JumpGame.Instance.enableDebug = GameManager.Instance.jumpDebugMode;
                JumpGame.Instance.LoadGame(Jump.Backgrounds.BackgroundType.Jungle);

                //Starting game if debug is false
                if (!GameManager.Instance.storyDebugMode)
                {
                    // In normal play, spheres are reset before the round. The round starts only
                    // after the loading screen has finished fading out.
                    StorySave.SaveState.ResetSpheres();
                    LoadingScreen.EndLoading(delegate { JumpGame.Instance.StartGame(); });
                    Debug.Log("Loaded + Start in Jump");
                }
            }
        }

        public void RestartJump()
        {
            // A restart resets the spheres, hides the black screen and rebuilds the jump level
            // with the Jungle background.
            StorySave.SaveState.ResetSpheres();

            BlackScreen.Disappear();
            JumpGame.Instance.LoadGame(Jump.Backgrounds.BackgroundType.Jungle);

            if(GameManager.Instance.storyDebugMode)
            {
                LoadStory();
            }
            else
            {
                StartCoroutine(Delay_RestartJump());
            }
        }

        IEnumerator Delay_RestartJump()
        {
            // The 0.4 s wait matches the default fade time of BlackScreen.Disappear, so the game
            // starts once the overlay has gone.
            yield return new WaitForSeconds(0.4f);
            JumpGame.Instance.StartGame();
        }

        //End of Jump Game, we start story scene
        public void WinJump()
        {
            StorySave.JumpGameEnded();

            // In jump debug mode the story is skipped and the segment counts as finished at once.
            // Otherwise the story loads after 1.5 s.
            if(GameManager.Instance.jumpDebugMode)
            {
                SegmentFinished();
            }
            else
            {
                StartCoroutine(Delay_LoadStory());
            }
        }

        public IEnumerator Delay_LoadStory()
        {
            yield return new WaitForSeconds(1.5f);
            LoadStory();
        }

        


        public void LoadStory()
        {
            // If the scene is already loaded, the story is prepared and started at once. On first
            // load, StorySceneLoaded only prepares it, and starting is left to a later
            // StartStoryMode call.
            if (SceneManager.GetSceneByName("Story").isLoaded)
            {
                LoadStoryMode();
                StartStoryMode();
                

            }
            else
            {
                SceneManager.sceneLoaded += StorySceneLoaded;
                SceneManager.LoadSceneAsync("Story", LoadSceneMode.Additive);
            }
        }

        void StorySceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (scene.name == "Story")
            {
                SceneManager.sceneLoaded -= StorySceneLoaded;
                LoadStoryMode();
            }
        }

        void LoadStoryMode()
        {
            StoryManager.Instance.enableDebug = GameManager.Instance.storyDebugMode;

            //Si es debug, Mostramos la interfaz y cargamos las esferas
            if (GameManager.Instance.storyDebugMode)
            {
                // In story debug mode the crystal HUD is shown and saved spheres are restored,
                // because no jump round ran before the story.
                Transition.FadeInCanvasGroup(JumpGame.Instance.HudCrystalUI, 0.4f, true);
                StorySave.SaveState.ReloadSpheres();
            }


            //Aquí cargamos el zonog correspondiente
            StoryManager.Instance.LoadStory();
            Debug.Log("Loaded + Story");
        }

        public void StartStoryMode()
        {
            // The story starts only after the loading screen finishes. If no loading screen is
            // showing, it starts at once.
            LoadingScreen.EndLoading(delegate
            {
                StoryManager.Instance.StartStory();
            });

        }


        public void StoryModeEnded()
        {
            // The parallax is reset to its starting phase before the segment advances, so the jump
            // level begins from the start again.
            Jump.Backgrounds.ParallaxManager.Instance.ChangePhase(Jump.Backgrounds.ParallaxPhases.Beginning);
            SegmentFinished();
        }

        public void SegmentFinished()
        {
            // Example: with 5 segments and currentSegment 1, segment is 2. InverseLerp(0, 4, 2) =
            // 0.5, which is above 0.3, so SetSegment receives the story name. Segment 1 would give
            // 0.25 and skip it.
            int segment = StorySave.SaveState.currentSegment + 1;

            if (Mathf.InverseLerp(0, GameManager.Instance.Story.segments.Count - 1, segment) > 0.3f)
                NotificationsManager.SetSegment(GameManager.Instance.Story.name);

            // Once segment reaches the segment count, no segment is left. With 5 segments,
            // finishing index 4 gives 5, which ends the story.
            if (segment >= GameManager.Instance.Story.segments.Count)
            {
                //Se acabó todo
                StoryFinished();
            }
            else
            {
                GoToNextSegment(segment);
            }
        }

        public void GoToNextSegment(int segment)
        {
            Debug.Log("NEXT SEGMENT REACHED");
            // The new segment is saved before the story is hidden and the jump game is returned to
            // its beginning.
            StorySave.UpdateCurrentSegment(segment);
            StoryManager.Instance.HideStory();
            JumpGame.Instance.ReturnToBeginning();
        }

        public void StoryFinished()
        {
            StorySave.CompleteStory();

            // After completion is saved, the book is allowed to open sections up to the current
            // story.
            Interfaces.V2.BookManager.Instance.SetMaxAllowedSection(StorySave.SaveState.currentStory);

            Debug.Log("LAST SEGMENT REACHED");

            Audio.AudioPool.Instance.PlayStoryAudio(Audio.StoryAudio.Win);
            StoryManager.Instance.storyFinishedUI.AppearWin();

        }
    }
}
