/*
 * Checks which menu methods LoadAllMenus takes in by asking MenuDataMgr.Instance afterwards
 * whether each path was added. It also checks the path structure that InsertMenu builds, and what
 * OpenWnd returns when a view can't be loaded. The platform theory sets the stub engine's
 * Application values before loading and resets them to their defaults in a finally, so later tests
 * load under the default platform.
 */
using System;
using System.Reflection;
using FrameworkUI;
using NDPluginsKit.FrameworkAttribute;
using NDPluginsKit.UISystem;
using UnityEngine;
using Xunit;
using Platform = NDPluginsKit.FrameworkAttribute.FrameworkMenuItemAttribute.Platform;

namespace FrameworkUI.Tests
{
    public class RuleTests
    {
        public class SkipBase { }
        public class SkipMenus : SkipBase
        {
            [FrameworkMenuItem("SkipTop/Kept")] static void Kept() { }
            [FrameworkMenuItem("SkipTop/Param")] static void Param(int value) { }
        }
        public class NotDerived
        {
            [FrameworkMenuItem("SkipTop/Foreign")] static void Foreign() { }
        }

        [Fact]
        public void LoadAllMenusSkipsMethodsWithParametersAndClassesNotDerived()
        {
            MenuManager.Instance.LoadAllMenus(typeof(SkipBase));

            Assert.True(MenuDataMgr.Instance.ContainsMenu("SkipTop/Kept"));
            // Param takes an int, so it is skipped even though its class derives from SkipBase.
            Assert.False(MenuDataMgr.Instance.ContainsMenu("SkipTop/Param"));
            // NotDerived does not derive from SkipBase, so its entry is left out although it
            // shares the SkipTop top name.
            Assert.False(MenuDataMgr.Instance.ContainsMenu("SkipTop/Foreign"));
        }

        // Each class is its own base type: "Own" names the platform it is loaded on, "Other" another.
        public class OnEditor
        {
            [FrameworkMenuItem("OnEditor/Base")] static void Base() { }
            /// <summary>
            /// The first row runs in the editor on a Windows player. Own is left out through its
            /// EditorMode flag, while Other, flagged only for WindowsPlayer, is kept, so in the
            /// editor the player flag does not count.
            /// </summary>
            [FrameworkMenuItem("OnEditor/Own", Platform.EditorMode | Platform.AndroidPlayer)] static void Own() { }
            [FrameworkMenuItem("OnEditor/Other", Platform.WindowsPlayer)] static void Other() { }
        }
        public class OnWindows
        {
            [FrameworkMenuItem("OnWindows/Base")] static void Base() { }
            /// <summary>
            /// Outside the editor, the WindowsPlayer bit in Own's flag leaves it out, while Other's
            /// EditorMode flag alone does not.
            /// </summary>
            [FrameworkMenuItem("OnWindows/Own", Platform.WindowsPlayer | Platform.IphonePlayer)] static void Own() { }
            [FrameworkMenuItem("OnWindows/Other", Platform.EditorMode)] static void Other() { }
        }
        public class OnAndroid
        {
            [FrameworkMenuItem("OnAndroid/Base")] static void Base() { }
            [FrameworkMenuItem("OnAndroid/Own", Platform.AndroidPlayer)] static void Own() { }
            [FrameworkMenuItem("OnAndroid/Other", Platform.IphonePlayer | Platform.WindowsPlayer)] static void Other() { }
        }
        public class OnIphone
        {
            [FrameworkMenuItem("OnIphone/Base")] static void Base() { }
            [FrameworkMenuItem("OnIphone/Own", Platform.IphonePlayer)] static void Own() { }
            [FrameworkMenuItem("OnIphone/Other", Platform.AndroidPlayer)] static void Other() { }
        }

        [Theory]
        [InlineData(typeof(OnEditor), true, RuntimePlatform.WindowsPlayer)]
        [InlineData(typeof(OnWindows), false, RuntimePlatform.WindowsPlayer)]
        [InlineData(typeof(OnAndroid), false, RuntimePlatform.Android)]
        [InlineData(typeof(OnIphone), false, RuntimePlatform.IPhonePlayer)]
        public void AnEntryIsLeftOutOnlyOnThePlatformsItsFlagNames(Type menus, bool isEditor, RuntimePlatform platform)
        {
            Application.isEditor = isEditor;
            Application.platform = platform;
            try
            {
                MenuManager.Instance.LoadAllMenus(menus);
            }
            finally
            {
                Application.isEditor = false;
                Application.platform = RuntimePlatform.LinuxPlayer;
            }

            Assert.True(MenuDataMgr.Instance.ContainsMenu(menus.Name + "/Base"));
            Assert.False(MenuDataMgr.Instance.ContainsMenu(menus.Name + "/Own"));
            Assert.True(MenuDataMgr.Instance.ContainsMenu(menus.Name + "/Other"));
        }

        [Fact]
        public void InsertMenuLinksEachLevelAndKeepsTheMethodOnTheLast()
        {
            // A fresh MenuDataMgr keeps these paths apart from the entries the shared instance
            // holds for other tests.
            MenuDataMgr data = new MenuDataMgr();
            // The method only serves as a MethodInfo to store and is never called.
            MethodInfo method = typeof(RuleTests).GetMethod(nameof(InsertMenuLinksEachLevelAndKeepsTheMethodOnTheLast));

            // InsertMenu gives the key that GetMenuGuid gives for "A". Each level is linked to the
            // next through GetSubMenuList, so "A/B/C" makes three entries, and only "C" holds the
            // method.
            string top = data.InsertMenu("A/B/C", method);
            string middle = data.GetMenuGuid("A/B");
            string last = data.GetMenuGuid("A/B/C");
            Assert.Equal(data.GetMenuGuid("A"), top);
            Assert.Equal(new[] { middle }, data.GetSubMenuList(top));
            Assert.Equal(new[] { last }, data.GetSubMenuList(middle));
            Assert.Equal("C", data.GetMenuName(last));
            Assert.Same(method, data.GetMenuMethodInfo(last));
            Assert.Null(data.GetMenuMethodInfo(middle));

            // A path that stands as part of a longer one exists already.
            Assert.Equal(string.Empty, data.InsertMenu("A/B", method));
            // A one-level path is expected to give no method through the value InsertMenu returns
            // for it.
            Assert.Null(data.GetMenuMethodInfo(data.InsertMenu("Solo", method)));
        }

        [PrefabPath("3DFramework/UIPrefabs/NoSuchView")]
        public class MissingDlg : FrameworkBaseDlg { }

        [Fact]
        public void OpenWndGivesNullWhenTheViewIsMissing()
        {
            // There is no Resources file for NoSuchView, so the stub Load gives null. OpenWnd then
            // logs an error and returns null without keeping the dialog.
            Assert.Null(FrameworkUIManager.GetInstance().OpenWnd<MissingDlg>(false));
        }
    }
}
