/*
 * Reads the aspect ratio of its RectTransform each frame and treats width greater than height as
 * landscape. It tweens the game camera's field of view to a target set by orientation, selected
 * player count, mode view and a game-over addon. An orientation switch stores GLOBALORIENTATION
 * and raises OnScreenChanged. GameReady and GameOver change the addon and tween time that Update
 * uses. Start takes the camera from ScenesManager.Instance, so that manager must exist.
 */
using UnityEngine;
using DG.Tweening;

public class ScreenOrientationManager : MonoBehaviour
{
	ScreenOrientation myOrientation;
	Camera gameCamera;
	public Camera guiCamera;
	public bool isPortrait;
	bool currentIsPortrait;
	float fovTarget;
	float fovTime=0.5f;
    public float gameOverFovAddonValue=10;
    /// <summary>
    /// Extra field of view added to targets: zero after GameReady, random after GameOver.
    /// </summary>
    float gameOverFovAddon=10;
	int players;
	public bool playerChange;
    Tween fovTween;
    public RectTransform rectTrans;
    bool lastOrientationIsPortrait;
    public static float aspect;
    bool gameOver;
    bool gameReady;
    public bool flipped;
    bool localFlipped;
    public float iphoneXFactor=0.7f;

    #region SINGLETON PATTERN
    static ScreenOrientationManager _instance;
    public static ScreenOrientationManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(ScreenOrientationManager)) as ScreenOrientationManager;
            }
            return _instance;
        }
    }
    #endregion

    public void GameReady()
    {
        ModeSelect(false);
        gameOver = false;
        fovTime = 0.5f;
        gameOverFovAddon = 0;
        // With the addon at zero, fovTarget is unchanged; gameReady makes the next Update set the
        // camera's fov to the target directly.
        fovTarget += gameOverFovAddon;

        gameCamera.gameObject.transform.localEulerAngles = Vector3.zero;
        gameReady = true;
    }

    public void GameOver()
    {
        modeView = false;
        gameOver = true;
        // The shorter tween time also applies to later Update tweens until GameReady restores 0.5.
        fovTime = 0.15f;
        gameOverFovAddon = GRND.Range(7f, 20.1f);
        fovTarget += gameOverFovAddon;
        fovTween=gameCamera.DOFieldOfView(fovTarget, fovTime * Time.timeScale).SetEase(Ease.OutQuint);
        gameCamera.gameObject.transform.localEulerAngles = new Vector3(0, 0, GRND.Range(-5f, 5.1f));
	}

    public bool modeView;
    public static void GameLoaded()
    {
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortrait = true;
        Screen.autorotateToPortraitUpsideDown = true;
        Screen.orientation = ScreenOrientation.AutoRotation;
    }

    void Awake()
    {
        rectTrans = this.GetComponent<RectTransform>();
        localFlipped = !flipped;
    }


    // Use this for initialization
    void Start()
	{
		gameCamera=ScenesManager.Instance.GameCamera.GetComponent<Camera>();
	}

    bool aspectChange;
    public void ModeSelect(bool which)
    {
        if (which)
        {
            modeView = true;
            playerChange = true;
        }
        else
        {
            modeView = false;
            playerChange = true;
        }

    }

    public delegate void ScreenChanged();
    public static event ScreenChanged OnScreenChanged;

    public void ForcePlayerChange()
    {
        playerChange = true;
    }

    void Update()
	{
		if (!modeView)
		{
			// A change in player count sets playerChange; a count of zero or less sets 111 plus
			// the addon each frame without starting a tween.
			if (PlayersManager.LASTELECTEDPLAYERNUMBER > 0)
			{
				if (players != PlayersManager.LASTELECTEDPLAYERNUMBER)
				{
					players = PlayersManager.LASTELECTEDPLAYERNUMBER;
					playerChange = true;
				}
			}
			else
			{
				fovTarget = 111;
                fovTarget += gameOverFovAddon;
            }
		}

        // Shared through the static aspect; only values above 1 count as landscape, so a square
        // rect is portrait.
        aspect = rectTrans.rect.width / rectTrans.rect.height;

        aspectChange = false;

        if (aspect > 1f)
        {
            if (isPortrait)
            {
                isPortrait = false;
                ScreenOrientationChange();
                aspectChange = true;
            }
            if (aspectChange || playerChange || modeView)
            {
                playerChange = false;
                fovTarget = 60;
                fovTarget += gameOverFovAddon;
                // Example: landscape with no addon gives 60, and mode view forces 72. Since
                // modeView stays true, a new tween starts every frame in mode view.
                if (modeView)
                {
                    fovTarget = 72;
                } 
                fovTween = gameCamera.DOFieldOfView(fovTarget, fovTime).SetEase(Ease.OutExpo);
            }
        }
        else
        {
            if (!isPortrait)
            {
                isPortrait = true;
                ScreenOrientationChange();
                aspectChange = true;
            }

            if (aspectChange || playerChange || modeView)
			{
				playerChange = false;
				// 1, 2, 4 and 8 players map to 66, 81, 102 and 111; any other count keeps the
				// previous fovTarget.
				if (PlayersManager.LASTELECTEDPLAYERNUMBER == 1)
				{
					fovTarget = 66;
				}

				if (PlayersManager.LASTELECTEDPLAYERNUMBER == 2)
				{
					fovTarget = 81;
				}

				if (PlayersManager.LASTELECTEDPLAYERNUMBER == 4)
				{
					fovTarget = 102;
				}

				if (PlayersManager.LASTELECTEDPLAYERNUMBER == 8)
				{
					fovTarget = 111;
				}

                fovTarget += gameOverFovAddon;
                if (modeView)
                {
                    fovTarget = 102;
                }

                // Example: 2 players, addon 0, aspect 0.5 gives 81 × 1.1 = 89.1.
                if (aspect < 0.55f)
                {
                    fovTarget *= 1.1f;
                }

				fovTween = gameCamera.DOFieldOfView(fovTarget, fovTime).SetEase(Ease.OutExpo);
			}
		}
        // Also catches orientation changes that keep the same side of the aspect, such as turning
        // between the two landscape orientations.
        if (Screen.orientation!=GLOBALORIENTATION)
        {
            ScreenOrientationChange();
        }

        // A switch also sets playerChange, so the next frame recomputes and tweens again.
        if (lastOrientationIsPortrait != isPortrait)
        {
            playerChange = true;
        }
        lastOrientationIsPortrait = isPortrait;
        if (gameReady)
        {
            gameReady = false;
            gameCamera.fov = fovTarget;
        }
	}

    void ScreenOrientationChange()
    {
        localFlipped = flipped;
        GLOBALORIENTATION = Screen.orientation;
        if (OnScreenChanged != null)
        {
            OnScreenChanged();
        }
    }

    public static ScreenOrientation GLOBALORIENTATION;


}
