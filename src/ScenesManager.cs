/*
 * Switches the game between scenes and keeps a history of scenes for the back action. Each To*
 * method, and each pairwise method that forwards to one, calls TransitionTo. TransitionTo may add
 * the scene to scenesHistory and then calls ExecuteTransitionTo. GlobalBack removes the newest
 * history entry and calls ExecuteTransitionTo directly, so it adds nothing. ExecuteTransitionTo
 * registers GUIScenes objects with TransitionManager under "transitionMidIn" and "transitionEndIn"
 * and starts the transition. The static BACKBLOCK and GUICAMERA are shared with other components.
 */
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;


public class ScenesManager : MonoBehaviour
{

    public GameObject gameScene;
    public GameObject overlayWindow;
    public GameObject GameCamera;
    public static Camera GUICAMERA;
    public bool gameNeedsReloading;
    public static GameObject activeGUI;
    public GameObject ccWaitPanel;
    private GScenes lastScene;
    public GScenes currentScene;
    public GScenes targetScene;
    public GScenes sceneNames;
    /// <summary>
    /// While true, GlobalBack does nothing; ToPachinko and GameReady clear it.
    /// </summary>
    public static bool BACKBLOCK;
    /// <summary>
    /// Indexed by casting a GScenes value to int, so element order must follow the enum
    /// declaration: for example, element 7 is the game scene object.
    /// </summary>
    public GameObject[] GUIScenes = new GameObject[0];
    float gameTimeScale = 1.0f;
    public GameObject GUIPause;

    static ScenesManager _instance;
    public static ScenesManager Instance
    {
        get
        {
            if (_instance == null)
            {
                // Looked up in the loaded scene on first access; it stays null if no ScenesManager
                // exists.
                _instance = FindObjectOfType(typeof(ScenesManager)) as ScenesManager;
            }

            return _instance;
        }
    }

    public List<GScenes> scenesHistory = new List<GScenes>();
    bool cardCollectionCreated;
    private GScenes lastStoredScene;
    /// <summary>
    /// TransitionTo never records these scenes in scenesHistory. While the last history entry is
    /// one of them, no other scene is recorded either.
    /// </summary>
    List<GScenes> excludeLastSceneList = new List<GScenes>()
    {
        GScenes.doublesSelection,
        GScenes.fullSetReveal,
        GScenes.noDoublesReveal,
        GScenes.singleReveal,
        GScenes.pachinko,
        GScenes.options,
        GScenes.optionsGui,
        GScenes.controllerGui
    };


    void Awake()
    {
        // The pause GUI and wait panel are switched on, then ResetGui deactivates every non-null
        // GUIScenes entry until the first transition registers some.
        GUIPause.SetActive(true);

        BACKBLOCK = false;
        GUICAMERA = GetComponent<Camera>();
        ccWaitPanel.SetActive(true);
        ResetGui();
    }

    public void ToCardCollection()
    {
        targetScene = GScenes.cardCollection;
        // The wait runs only on the first call, and the flag is set even if the TransitionTo below
        // returns early because a transition is running.
        if (!cardCollectionCreated)
        {
            CollectionWaitController.Instance.SetWait(true);
            cardCollectionCreated = true;
        }
        TransitionTo(GScenes.cardCollection);
    }

    public void ToGame()
    {
        TransitionTo(GScenes.game);
    }

    public void ToLanguageChange()
    {
        TransitionTo(GScenes.languageChange);
    }

    public void ToController()
    {
        TransitionTo(GScenes.controllerGui);
        // Set after TransitionTo because ExecuteTransitionTo clears gameNeedsReloading at its end,
        // so setting it earlier would be lost. The next transition to game then reloads instead.
        if (Control.Instance.mode==Control.State.gameplay)
        {
            gameNeedsReloading = true;
        }
    }

    public void ToSingleReveal()
    {
        TransitionTo(GScenes.singleReveal);
    }

    public void ToDoublesSelection()
    {
        TransitionTo(GScenes.doublesSelection);
    }

    public void ToNoDoublesReveal()
    {
        GUIRevealSceneNoDouble.RevealMode = GUIRevealSceneNoDouble.Mode.noDupe;
        TransitionTo(GScenes.noDoublesReveal);
    }

    public void ToAwardReveal()
    {
        GUIRevealSceneNoDouble.RevealMode = GUIRevealSceneNoDouble.Mode.awarded;
        TransitionTo(GScenes.noDoublesReveal);
    }

    public void ToFullSetReveal()
    {
        TransitionTo(GScenes.fullSetReveal);
    }

    public void ToPachinko()
    {
        BACKBLOCK = false;
        PachinkoController.pachinkoMode = true;
        TransitionTo(GScenes.pachinko);
    }

    public void ToPachinkoBuy()
    {
        PachinkoController.pachinkoMode = false;
        TransitionTo(GScenes.pachinko);
    }

    public void ToOptions()
    {
        TransitionTo(GScenes.options);
    }

    public void BackFromPachinko()
    {
        GlobalBack();
    }

    /// <summary>
    /// Removes the newest history entry and goes there, discarding it and recursing if it equals
    /// the current scene. Example: history [game, cardCollection] while on cardCollection removes
    /// cardCollection, recurses, then removes game and transitions to game. Needs an entry other
    /// than the current scene to be in the history.
    /// </summary>
    public void GlobalBack()
    {
        if (BACKBLOCK)
        {
            return;
        }
        if (TransitionManager.Instance.IsTransitioning())
        {
            return;
        }
        GScenes lastScene=scenesHistory[scenesHistory.Count -1];
        scenesHistory.RemoveAt(scenesHistory.Count - 1);
        if (lastScene == currentScene)
        {
            GlobalBack();
        }
        else
        {
            ExecuteTransitionTo(lastScene);
        }
    }

    /// <summary>
    /// With a non-empty history, a scene is appended only if neither it nor the last entry is
    /// excluded and it differs from the last entry. An empty history takes any scene, excluded ones
    /// included. Example: from [game], singleReveal is not recorded, then cardCollection gives
    /// [game, cardCollection].
    /// </summary>
    public void TransitionTo(GScenes whichScene)
    {
        // A request made during a running transition is dropped and the history is left as it was.
        if (TransitionManager.Instance.IsTransitioning())
        {
            return;
        }
        if (scenesHistory.Count > 0)
        {
            if (!excludeLastSceneList.Contains(whichScene) && !excludeLastSceneList.Contains(scenesHistory[scenesHistory.Count - 1]) && whichScene != scenesHistory[scenesHistory.Count - 1])
            {
                lastStoredScene = whichScene;
                scenesHistory.Add(whichScene);
            }
        }
        else
        {
            scenesHistory.Add(whichScene);
        }
        
        ExecuteTransitionTo(whichScene);
    }

    public void ExecuteTransitionTo(GScenes whichScene)
    {
        ExecuteTransitionTo(whichScene,true);
    }

    /// <summary>
    /// When InOut is true the full transition plays; when false only the in part plays. The
    /// one-argument overload passes true.
    /// </summary>
    public void ExecuteTransitionTo(GScenes whichScene,bool InOut)
    {
        // A pending reload replaces the transition: nothing in the else branch runs, so
        // currentScene and gameNeedsReloading keep their values here.
        if (whichScene==GScenes.game && gameNeedsReloading)
        {
            NavigationFunctions.Instance.ReloadGame();
        }
        else
        {
            // Runs before the transitioning check, so notifications are scheduled even when the
            // request is then dropped.
            NotificationManager.SchedulePresentNotifications();

            if (TransitionManager.Instance.IsTransitioning())
            {
                return;
            }

            // Stops effects of the scene being left: the collection's scaling tween, and tweens
            // with id "rotate" when leaving pachinko.
            if (currentScene == GScenes.cardCollection && RectTransScaler.Instance != null)
            {
                RectTransScaler.Instance.StopTween();
            }

            if (currentScene == GScenes.pachinko)
            {
                DOTween.Pause("rotate");
            }

            // Clears earlier registrations so only the objects registered below take part in this
            // transition.
            TransitionManager.Instance.ClearLists();

            if (InGameBubbleManager.Instance!=null)
            {
                InGameBubbleManager.Instance.HideBubble();
            }

            switch (whichScene)
            {
                case GScenes.game:
                    // Entering game resets the history to just [game], so GlobalBack cannot return
                    // to scenes visited before it.
                    scenesHistory = new List<GScenes>();
                    scenesHistory.Add(whichScene);
                    // Game needs five registrations across four objects, gameGui under both keys;
                    // then time scales and gravity are set for play.
                    TransitionManager.Instance.RegisterTransitionObject("transitionMidIn", GUIScenes[(int)GScenes.spawnAttach]);
                    TransitionManager.Instance.RegisterTransitionObject("transitionMidIn", GUIScenes[(int)GScenes.game]);
                    TransitionManager.Instance.RegisterTransitionObject("transitionMidIn", GUIScenes[(int)GScenes.gameGui]);
                    TransitionManager.Instance.RegisterTransitionObject("transitionEndIn", GUIScenes[(int)GScenes.gameGui]);
                    TransitionManager.Instance.RegisterTransitionObject("transitionMidIn", GUIScenes[(int)GScenes.gameCamera]);
                    Persistence.Instance.SetTimeScales(Control.GameTime);
                    Control.SetGameGravity();
                    FirstLaunchPerformanceChecker.Instance.CheckForRedo();
                    break;
                case GScenes.pachinko:
                    TransitionManager.Instance.RegisterTransitionObject("transitionMidIn", GUIScenes[(int)GScenes.pachinko]);
                    GUIPachinko.SetPachinkoGravity();
                    TransitionManager.Instance.RegisterTransitionObject("transitionMidIn", GUIScenes[(int)GScenes.pachinkoGui]);
                    break;
                case GScenes.options:
                    TransitionManager.Instance.RegisterTransitionObject("transitionMidIn", GUIScenes[(int)GScenes.options]);
                    TransitionManager.Instance.RegisterTransitionObject("transitionMidIn", GUIScenes[(int)GScenes.optionsGui]);
                    break;
                case GScenes.cardCollection:
                    TransitionManager.Instance.RegisterTransitionObject("transitionEndIn", GUIScenes[(int)whichScene]);
                    TransitionManager.Instance.RegisterTransitionObject("transitionMidIn", GUIScenes[(int)whichScene]);
                    break;
                default:
                    TransitionManager.Instance.RegisterTransitionObject("transitionMidIn", GUIScenes[(int)whichScene]);
                    TransitionManager.Instance.RegisterTransitionObject("transitionEndIn", GUIScenes[(int)whichScene]);
                    break;
            }

            currentScene = whichScene;
            if (InOut)
            {
                TransitionManager.Instance.StarManualAddedTransitionFull();
            }
            else
            {
                TransitionManager.Instance.StarManualAddedTransitionIn();
            }
            // Clears the targetScene that ToCardCollection set, once the transition has started.
            targetScene = GScenes.none;

            gameNeedsReloading = false;
        }
    }

    /// <summary>
    /// Values are also GUIScenes indices, so inserting or reordering members shifts every index;
    /// none, the last member, marks no target scene.
    /// </summary>
    public enum GScenes
    {
        cardCollection,
        singleReveal,
        doublesSelection,
        noDoublesReveal,
        fullSetReveal,
        gameGui,
        gameCamera,
        game,
        spawnAttach,
        pachinko,
        pachinkoGui,
        options,
        optionsGui,
        controllerGui,
        languageChange,
        none

    }

    /// <summary>
    /// The overlay window is activated but its panels are hidden; each non-null GUIScenes entry is
    /// deactivated and null slots are skipped.
    /// </summary>
    public void ResetGui()
    {
        if (InGameBubbleManager.Instance != null)
        {
            InGameBubbleManager.Instance.HideBubble();
        }

        overlayWindow.SetActive(true);
        GuiOverlayWindowManager.Instance.HidePanels();

        for (int i = 0; i < GUIScenes.Length; i++)
        {
            if (GUIScenes[i] != null)
            {
                GUIScenes[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// This method and the other pairwise methods below only forward to a To* method; the source
    /// scene in their names is never checked.
    /// </summary>
    public void GameToCollection()
    {
        ToCardCollection();
    }

    public void GameToSingleCardReveal()
    {
        ToSingleReveal();
    }

    public void SingleCardRevealToGame()
    {
        ToGame();
    }

    public void SingleCardRevealToCollection()
    {
        ToCardCollection();
    }

    public void CollectionToGame()
    {
        ToGame();
    }

    public void CollectionToSingleCardReveal()
    {
        ToSingleReveal();
    }

    public void SingleCardRevealToDoublesSelect()
    {
        ToDoublesSelection();
    }

    public void CollectionToDoublesSelect()
    {
        ToDoublesSelection();
    }

    public void DoublesSelectToCollection()
    {
        ToCardCollection();
    }

    public void NoDoublesRevealToCollection()
    {
        ToCardCollection();
    }

    public void DoublesSelectToNoDoublesReveal()
    {
        ToNoDoublesReveal();
    }

    public void NoDoublesRevealToGame()
    {
        ToGame();
    }

    public void CardSetToRevealFullSet()
    {
        ToFullSetReveal();
    }

    public void RevealFullSetToCardSet()
    {
        ToCardCollection();
    }

    public void RevealFullSetToGame()
    {
        ToGame();
    }

    public void GameReady()
    {
        if (RectTransScaler.Instance!=null)
        {
            RectTransScaler.Instance.StopTween();
        }
        BACKBLOCK = false;
        // The history is emptied first so TransitionTo below records game as its first entry. The
        // tutorial, shadow, mission and interstitial calls run after the transition has been
        // started.
        scenesHistory = new List<GScenes>();

        InGameShotCam.Instance.GameReady();
        TransitionManager.Instance.GameReady();
        MusicManager.Instance.GameReady();
        ScreenOrientationManager.Instance.GameReady();
        StatisticsManager.Instance.GameReady();
        PowerupManager.Instance.GameReady();

        TransitionManager.Instance.SetFader(false);
        GUIGamePause.Instance.ClearPause();

        TransitionTo(ScenesManager.GScenes.game);

        TutorialManager.Instance.GameReady();
        ShadowManager.Instance.SetShadows();
        MissionManager.Instance.ShowMissions();
        InterstitialsManager.Instance.GameReady();
    }
}
