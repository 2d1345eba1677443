// The host's start: settings, the build list, the placeholder prefabs and the first scene.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Game
    {
        /// <summary>
        /// ProductIds and Prices pair by index, and the loop runs over ProductIds, so Prices needs
        /// at least as many entries.
        /// </summary>
        public static readonly string[] ProductIds = { "coin_1000", "coin_7000", "coin_20000", "coin_50000", "coin_150000" };
        static readonly string[] Prices = { "$0.99", "$4.99", "$9.99", "$19.99", "$49.99" };

        /// <summary>
        /// The writable statics recorded on the first Start; every later Start writes these
        /// recorded values back.
        /// </summary>
        static Dictionary<FieldInfo, object> initialStatics;
        /// <summary>
        /// Set once the scenes are added, so starting again does not add the build list a second
        /// time.
        /// </summary>
        static bool registered;

        // Starts the game as a fresh process would: the game's static state as at launch, the
        // engine emptied, then the first scene loaded.
        public static void Start(string dataPath, bool debug = false, string platform = null, string scene = "Title")
        {
            Application.persistentDataPath = dataPath;
            Debug.isDebugBuild = debug;
            // The platform name is parsed ignoring case; null gives LinuxPlayer and an unknown
            // name throws.
            Application.platform = platform == null ? RuntimePlatform.LinuxPlayer : (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), platform, true);
            // Statics go back to launch values and the engine is emptied before registration,
            // prefabs and the scene load, so nothing from an earlier run reaches the new scene.
            RestoreStatics();
            Engine.Reset();
            if (!registered)
            {
                registered = true;
                SceneManager.AddToBuild("Title", TitleScene.Build);
                SceneManager.AddToBuild("Select", SelectScene.Build);
                SceneManager.AddToBuild("Collection", CollectionScene.Build);
                SceneManager.AddToBuild("Battle", BattleScene.Build);
                SceneManager.AddToBuild("Gacha", GachaScene.Build);
                SceneManager.AddToBuild("CoinTreasure", TreasureScene.Build);
                SceneManager.AddToBuild("Setting", SettingScene.Build);
                SceneManager.AddToBuild("BuyGold", BuyGoldScene.Build);
                // Tutorial reuses the battle builder, which checks the active scene name to add
                // the log.
                SceneManager.AddToBuild("Tutorial", BattleScene.Build);
                SceneManager.AddToBuild("TrailDemo", TrailDemoScene.Build);
            }
            for (int i = 0; i < ProductIds.Length; i++)
            {
                UnityPurchasing.PriceStrings[ProductIds[i]] = Prices[i];
            }
            Prefabs.Register();
            SceneManager.LoadScene(scene);
            // Two frames run before Start returns, so the first typed command sees the scene after
            // those frames.
            Engine.Frame();
            Engine.Frame();
        }

        static void RestoreStatics()
        {
            // Every type in GameMain's assembly, except open generic types, gives its own static
            // fields, leaving out constants and readonly fields since those cannot be set.
            IEnumerable<FieldInfo> fields = typeof(GameMain).Assembly.GetTypes()
                .Where(t => !t.ContainsGenericParameters)
                .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(f => !f.IsLiteral && !f.IsInitOnly);
            if (initialStatics == null)
            {
                // The first call only records the values and writes nothing.
                initialStatics = fields.ToDictionary(f => f, f => f.GetValue(null));
                return;
            }
            foreach (KeyValuePair<FieldInfo, object> pair in initialStatics)
            {
                pair.Key.SetValue(null, pair.Value);
            }
        }
    }
}
