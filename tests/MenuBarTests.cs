using System.Collections.Generic;
using FrameworkUI;
using NDPluginsKit.FrameworkAttribute;
using NDPluginsKit.UISystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu data and the UI manager are process-wide, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FrameworkUI.Tests
{
    public class MenuBarTests
    {
        // The labels of the active objects directly under t that hold a Text child.
        internal static List<string> ActiveLabels(Transform t)
        {
            List<string> labels = new List<string>();
            for (int i = 0; i < t.childCount; i++)
            {
                Transform child = t.GetChild(i);
                if (child.gameObject.activeSelf && child.Find("Text"))
                {
                    labels.Add(child.Find("Text").GetComponent<Text>().text);
                }
            }
            return labels;
        }

        internal static DlgMenuBar Bar()
        {
            return FrameworkUIManager.GetInstance().OpenWnd<DlgMenuBar>(false);
        }

        public class LoadBase { }
        public class LoadMenusA : LoadBase
        {
            [FrameworkMenuItem("LoadTop1/One")] static void One() { }
            [FrameworkMenuItem("LoadTop1/Two")] static void Two() { }
        }
        public class LoadMenusB : LoadBase
        {
            [FrameworkMenuItem("LoadTop2/Three")] public static void Three() { }
        }

        [Fact]
        public void LoadAllMenusShowsOneButtonForEachTopName()
        {
            MenuManager.Instance.LoadAllMenus(typeof(LoadBase));

            List<string> labels = ActiveLabels(Bar().transform.Find("MenuBar"));
            Assert.Single(labels, "LoadTop1");
            Assert.Single(labels, "LoadTop2");
        }
    }
}
