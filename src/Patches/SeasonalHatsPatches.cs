using HarmonyLib;

namespace ShesDefrosting.Patches
{
    [HarmonyPatch(typeof(SeasonalHats))]
    class SeasonalHatsPatches
    {
        // patch to insert seasonal hats
        [HarmonyPatch(nameof(SeasonalHats.Start))]
        [HarmonyPostfix]
        public static void StartPostfix(SeasonalHats __instance)
        {
            if (__instance.christmas.activeSelf)
                return; // avoid conflict with christmas hat
            if (!Plugin.isSisyphusLevel)
                return; // make sure it only runs on 4-2
            
            // avoid inserting things into things that aren't 4-2 bosses
            Sisyphus sisyphus = __instance.GetComponentInParent<Sisyphus>();
            // GetComponentInParent also checks this object itself; hats not under a Sisyphus are
            // left alone.
            if (sisyphus == null)
                return;
            
            int currentMonth = __instance.time.Month;
            // November, or January 1 to 6; && binds tighter than ||, so the day check only applies
            // to January.
            if (currentMonth >= 11 && currentMonth < 12 || currentMonth == 1 && __instance.time.Day <= 6)
            {
                // patch for 4-2
                __instance.christmas.SetActive(true);
            }
        }
    }
}
