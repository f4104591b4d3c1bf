/*
 * Checks the menu bar dialog by reading and clicking its UI tree the way a user would. Each test
 * loads menus from a base type of its own, gets the DlgMenuBar through Bar, and works under the
 * dialog's "MenuBar" child. There, each top-level name is a button, and its entries sit in that
 * button's "MenuItemList" child. ActiveLabels and Click look only at direct children whose own
 * activeSelf is set and which have a child named "Text", so a hidden list or button is neither
 * read nor clicked.
 */
using System;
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
            // OpenWnd returns the dialog it already holds, so after the first call every test gets
            // the same DlgMenuBar, and passing false hides no other dialog.
            return FrameworkUIManager.GetInstance().OpenWnd<DlgMenuBar>(false);
        }

        // Clicks the active child of parent labelled label and gives it back.
        internal static Transform Click(Transform parent, string label)
        {
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.gameObject.activeSelf && child.Find("Text")?.GetComponent<Text>().text == label)
                {
                    child.GetComponent<Button>().onClick.Invoke();
                    return child;
                }
            }
            // Throwing rather than returning null makes a missing or hidden label fail the test at
            // the click itself.
            throw new KeyNotFoundException(label);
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
            [FrameworkMenuItem("LoadTop1/One")] static void Again() { }
        }

        [Fact]
        public void LoadAllMenusShowsOneButtonForEachTopNameAndDropsARepeatedPath()
        {
            // The stub Debug.LogError writes to Console.Error, so redirecting it captures the
            // message logged for the repeated path. The finally restores the real stream even when
            // loading throws.
            System.IO.TextWriter stderr = Console.Error;
            System.IO.StringWriter errors = new System.IO.StringWriter();
            Console.SetError(errors);
            try
            {
                MenuManager.Instance.LoadAllMenus(typeof(LoadBase));
            }
            finally
            {
                Console.SetError(stderr);
            }

            Transform bar = Bar().transform.Find("MenuBar");
            List<string> labels = ActiveLabels(bar);
            // Both classes declare paths under LoadTop1, yet the bar shows only one LoadTop1
            // button.
            Assert.Single(labels, "LoadTop1");
            Assert.Single(labels, "LoadTop2");
            Assert.Contains("already exist", errors.ToString());
            // LoadMenusB's second "LoadTop1/One" is dropped, so the list holds exactly One and
            // Two.
            Assert.Equal(new[] { "One", "Two" }, ActiveLabels(Click(bar, "LoadTop1").Find("MenuItemList")));
        }

        public class DropBase { }
        public class DropMenus : DropBase
        {
            [FrameworkMenuItem("DropTop1/First")] static void First() { }
            [FrameworkMenuItem("DropTop1/Second/Deep")] static void Deep() { }
            [FrameworkMenuItem("DropTop2/Other")] static void Other() { }
        }

        [Fact]
        public void ABarButtonTogglesItsListAndAnotherButtonSwitchesToItsOwn()
        {
            MenuManager.Instance.LoadAllMenus(typeof(DropBase));
            Transform bar = Bar().transform.Find("MenuBar");

            Transform list1 = Click(bar, "DropTop1").Find("MenuItemList");
            // Only the first level under the top name is listed, so "DropTop1/Second/Deep" shows
            // as the entry "Second".
            Assert.Equal(new[] { "First", "Second" }, ActiveLabels(list1));
            Click(bar, "DropTop1");
            Assert.False(list1.gameObject.activeSelf);

            // The previous click closed list1, so this reopens it before DropTop2 is clicked, to
            // check that opening another list closes an open one.
            Click(bar, "DropTop1");
            Transform list2 = Click(bar, "DropTop2").Find("MenuItemList");
            Assert.False(list1.gameObject.activeSelf);
            Assert.Equal(new[] { "Other" }, ActiveLabels(list2));
        }

        public class RunBase { }
        public class RunMenus : RunBase
        {
            internal static int s_runs;
            [FrameworkMenuItem("RunTop/Go")] static void Go() { s_runs++; }
        }

        [Fact]
        public void AnEntryHidesItsListAndRunsItsMethodOnce()
        {
            MenuManager.Instance.LoadAllMenus(typeof(RunBase));
            Transform bar = Bar().transform.Find("MenuBar");
            Transform list = Click(bar, "RunTop").Find("MenuItemList");

            Click(list, "Go");
            // s_runs is static and only this test calls Go, so one click must raise it from 0 to
            // 1.
            Assert.Equal(1, RunMenus.s_runs);
            Assert.False(list.gameObject.activeSelf);

            Click(bar, "RunTop");
            Assert.True(list.gameObject.activeSelf);
        }

        [Fact]
        public void UpdateKeepsTheBarLastUnderTheUIRoot()
        {
            DlgMenuBar dlg = Bar();
            Transform uiRoot = dlg.transform.parent;
            // The new sibling is added last under the root, so the bar is no longer last until
            // Update moves it back.
            new GameObject("Other").transform.SetParent(uiRoot);

            dlg.Update();
            Assert.Same(dlg.transform, uiRoot.GetChild(uiRoot.childCount - 1));
        }
    }
}
