/*
 * After each scene load, records whether the scene is level 4-2 in a shared plugin flag, then on
 * that level finds the boss arena speaker and swaps its clip for the plugin's intro audio. A
 * delayed object activator is retimed to fire shortly before the intro ends, and when it activates
 * it switches the music manager's battle theme to the plugin's loop audio.
 */
using HarmonyLib;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace ShesDefrosting.Patches
{
    [HarmonyPatch(typeof(SceneHelper))]
    class SceneHelperPatches
    {
        [HarmonyPatch(nameof(SceneHelper.OnSceneLoaded))]
        [HarmonyPostfix]
        public static void OnSceneLoadedPostfix()
        {
            string scene = SceneHelper.CurrentScene;
            if (scene != "Level 4-2")
            {
                // Reset on every other scene so the flag never stays true after leaving 4-2.
                Plugin.isSisyphusLevel = false;
                return;
            }
            Plugin.isSisyphusLevel = true;

            // get the speaker
            UnityEngine.GameObject rootGameObject = null;
            foreach (UnityEngine.GameObject g in SceneManager.GetActiveScene().GetRootGameObjects())
            {
                if (g.name.Equals("7 - Boss Arena"))
                {
                    rootGameObject = g;
                    break;
                }
            }
            if (rootGameObject == null)
            {
                Plugin.Log.LogError("Couldn't find root gameobject");
                return;
            }

            // get the components
            UnityEngine.Transform cube = rootGameObject.transform.Find("7 Nonstuff/Speakers/Cube");
            UnityEngine.AudioSource speaker = cube.Find("Audio Source").gameObject.GetComponent<UnityEngine.AudioSource>();
            ObjectActivator objAct = cube.Find("Delay 2").gameObject.GetComponent<ObjectActivator>();
            
            // fix audio
            speaker.clip = Plugin.introAudio;
            speaker.loop = false; // make it not loop
            // For example, a 30 s intro makes the activator fire at 29.5 s.
            objAct.delay = Plugin.introAudio.length - 0.5f; // start to fade in the music 500ms from the clip end
            objAct.events.onActivate.AddListener(delegate
            {
                MonoSingleton<MusicManager>.Instance.battleTheme.clip = Plugin.loopAudio; // load audio
            });
        }
    }
}
