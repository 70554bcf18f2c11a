/*
 * Harmony prefix that blocks leaderboard score submission for level 4-2 and lets every other level
 * submit normally.
 */
using HarmonyLib;

namespace ShesDefrosting.Patches
{
    [HarmonyPatch(typeof(LeaderboardController))]
    class LeaderboardControllerPatches
    {
        [HarmonyPatch(nameof(LeaderboardController.SubmitLevelScore))]
        [HarmonyPrefix]
        public static bool SubmitLevelScorePrefix(LeaderboardController __instance, string levelName)
        {
            if (levelName == "Level 4-2")
            {
                Plugin.Log.LogMessage("Aborting level submit because the level is '" + levelName + "'");
                // A false return tells Harmony to skip the original SubmitLevelScore.
                return false;
            }

            return true;
        }
    }
}
