/*
 * Teasers show for premium players, or once a player reaches wave score 2, has started two games,
 * or skipped onboarding.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class GameSequenceManager : MonoBehaviour {

    public static  bool ShowTeasers() {

        if (Persistence.PREMIUM)
            return true;

        if (StatisticsManager.statsObject.highestWaveScore >= 2 ||
            TutorialManager.onboardingSkipped ||
            StatisticsManager.statsObject.totalGamesStarted >= 2)
            return true;


        return false;
    }
}
