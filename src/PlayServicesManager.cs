/*
 * Reports progress to the platform's social services through Unity's Social API: three
 * leaderboards for XP, hunts and kills, and achievements named by the public A_ id constants.
 * Submitting and unlocking return silently unless Social.localUser is authenticated. The result
 * callbacks only log the success flag, so a failed report is not retried here. Signing in is not
 * done in this class.
 */
using com.velnero.pockettrain3dsniper;
using UnityEngine;

public class PlayServicesManager
{

    /// <summary>
    /// Private, so scores reach these boards only through the SubmitScore methods.
    /// </summary>
    private const string LEADERBOARD_ID_XP="YOUR_LEADERBOARD_ID_XP";
    private const string LEADERBOARD_ID_HUNTS="YOUR_LEADERBOARD_ID_HUNTS";
    private const string LEADERBOARD_ID_KILLS="YOUR_LEADERBOARD_ID_KILLS";
    //////////////Achievement ids///////////////////////////



    /// <summary>
    /// ////////////////hints//////////
    /// </summary>
    public const string A_FIRST_HUNT = "YOUR_ACHIEVEMENT_ID_FIRST_HUNT";
    /// <summary>
    /// Each A_ id is a value for the achievementId parameter of UnlockAchievement.
    /// </summary>
    public const string A_FIVE_HUNT = "YOUR_ACHIEVEMENT_ID_FIVE_HUNT";
    public const string A_TEN_HUNT = "YOUR_ACHIEVEMENT_ID_TEN_HUNT";
    public const string A_TWENTY_HUNT = "YOUR_ACHIEVEMENT_ID_TWENTY_HUNT";
    public const string A_FIFTY_HUNT = "YOUR_ACHIEVEMENT_ID_FIFTY_HUNT";
    public const string A_HUNDRED_HUNT = "YOUR_ACHIEVEMENT_ID_HUNDRED_HUNT";
    public const string A_TWO_FIFTY_HUNT = "YOUR_ACHIEVEMENT_ID_TWO_FIFTY_HUNT";
    public const string A_FIVE_HUNRDRED_HUNT = "YOUR_ACHIEVEMENT_ID_FIVE_HUNDRED_HUNT";

    /// <summary>
    /// //////thriftty/////////
    /// </summary>
    public const string A_FIRST_ROAST = "YOUR_ACHIEVEMENT_ID_FIRST_ROAST";
    public const string A_JUST_STARTED = "YOUR_ACHIEVEMENT_ID_JUST_STARTED";
    public const string A_JOB_WELL_DONE = "YOUR_ACHIEVEMENT_ID_JOB_WELL_DONE";
    public const string A_HALF_WAY_DONE = "YOUR_ACHIEVEMENT_ID_HALF_WAY_DONE";
    public const string A_THREAT_ELIMINATED = "YOUR_ACHIEVEMENT_ID_THREAT_ELIMINATED";
    public const string A_NEW_IN_BUSSINESS = "YOUR_ACHIEVEMENT_ID_NEW_IN_BUSINESS";
    public const string A_GETTING_USE_TO = "YOUR_ACHIEVEMENT_ID_GETTING_USE_TO";
    public const string A_CONTRACT_HUNTER = "YOUR_ACHIEVEMENT_ID_CONTRACT_HUNTER";
    public const string A_BEAST_HUNTER = "YOUR_ACHIEVEMENT_ID_BEAST_HUNTER";
    public const string A_DRAGON_EATER = "YOUR_ACHIEVEMENT_ID_DRAGON_EATER";

    /// <summary>
    /// /////////// stylish////////
    /// </summary>

    public const string A_TASTE_OF_FINER_LIFE = "YOUR_ACHIEVEMENT_ID_TASTE_OF_FINER_LIFE";
    public const string A_CLASSY_HUNTER = "YOUR_ACHIEVEMENT_ID_CLASSY_HUNTER";
    public const string A_STYLISH_DRAGON_KILLER = "YOUR_ACHIEVEMENT_ID_STYLISH_DRAGON_KILLER";


    public const string A_FIRST_UPGRADE = "YOUR_ACHIEVEMENT_ID_FIRST_UPGRADE";
    public const string A_SUPER_CHARGED = "YOUR_ACHIEVEMENT_ID_SUPER_CHARGED";
    public const string A_RIFLE_MAN = "YOUR_ACHIEVEMENT_ID_RIFLE_MAN";
    public const string A_MACHINE_GUNNER = "YOUR_ACHIEVEMENT_ID_MACHINE_GUNNER";
    public const string A_EXOTIC_COLLECTOR = "YOUR_ACHIEVEMENT_ID_EXOTIC_COLLECTOR";
    public const string A_GUNS_COLLECTOR = "YOUR_ACHIEVEMENT_ID_GUNS_COLLECTOR";
    public const string A_Exquisite_GUN_COLLECTOR = "YOUR_ACHIEVEMENT_ID_EXQUISITE_GUN_COLLECTOR";




    public const string A_UNTOUCHABLE1 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE1";
    public const string A_UNTOUCHABLE5 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE5";
    public const string A_UNTOUCHABLE10 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE10";
    public const string A_UNTOUCHABLE50 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE50";


    public static void SubmitScoreXP(int XP)
    {
        // Returns early when the local user is not signed in.
        if (!Social.localUser.authenticated)
        {
            return;
        }
        // ReportScore takes a long, so the int widens without loss; the success flag is then
        // passed to OnSubmitScore.
        Social.ReportScore(XP, LEADERBOARD_ID_XP, OnSubmitScore);
    }
    public static void SubmitScoreHUNTS(int HUNTS)
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }
        Social.ReportScore(HUNTS, LEADERBOARD_ID_HUNTS, OnSubmitScore);
    }
    public static void SubmitScoreKILLS(int KIllS)
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }
        Social.ReportScore(KIllS, LEADERBOARD_ID_KILLS, OnSubmitScore);
    }

    private static void OnSubmitScore(bool result)
    {
        Debug.Log("GPGUI: OnSubmitScore: " + result);
    }

    public static void ShowLeaderboard()
    {
        // Unlike the submit methods, there is no sign-in check before the leaderboard UI is
        // opened.
        Social.ShowLeaderboardUI();
    }

    /// <summary>
    /// Does nothing when the local user is not signed in.
    /// </summary>
    public static void UnlockAchievement(string achievementId)
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }
        // Social.ReportProgress takes a percentage, so 100.0 unlocks the achievement in a single
        // report.
        Social.ReportProgress(achievementId, 100.0, OnUnlockAC);
    }

    /// <summary>
    /// Public, unlike OnSubmitScore, but it likewise only logs the result flag.
    /// </summary>
    public static void OnUnlockAC(bool result)
    {
        Debug.Log("OnUnlockAC " + result);
    }
    public static void ShowAchievement()
    {
        // Opens the achievements UI with no sign-in check, as ShowLeaderboard does.
        Social.ShowAchievementsUI();
    }

}
