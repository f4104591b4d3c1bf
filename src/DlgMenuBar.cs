/*
 * Builds a top menu bar from menu paths registered in MenuDataMgr and opens drop-down lists of
 * sub-items when a bar button is clicked. AddMenuFunc registers a path, and the first time a
 * top-level guid comes back it clones the MenuItem template into the bar and wires the click to
 * OnMenuClick. OnMenuClick toggles the lists so at most one is open at a time, tracked by
 * m_preMenuGuid. LoadMenuList builds a list once per top-level guid and reuses it afterwards, and
 * CloseMenuList hides it. AddMenuFunc relies on the templates that OnEnter looks up, so OnEnter
 * must run first.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using NDPluginsKit.UISystem;

namespace FrameworkUI
{
    /// <summary>
    /// 菜单栏
    /// </summary>
    [PrefabPath("3DFramework/UIPrefabs/DlgMenuBar")]
    public class DlgMenuBar : FrameworkBaseDlg
    {
        /// <summary>
        /// 菜单栏
        /// </summary>
        private RectTransform m_menuBar;
        /// <summary>
        /// 子菜单prefab
        /// </summary>
        private GameObject m_prefabMenuItem;
        /// <summary>
        /// 菜单背景遮罩
        /// </summary>
        private GameObject m_prefabMenuBg;

        /// <summary>
        /// Guid of the top-level item whose list is open, or null when none is; CloseMenuList
        /// clears it.
        /// </summary>
        string m_preMenuGuid;

        /// <summary>
        /// UI打开时回调
        /// </summary>
        public override void OnEnter()
        {
            base.OnEnter();

            // The templates are children of the bar itself; the ?. chains leave the fields null
            // instead of throwing when a child is missing.
            m_menuBar = transform.Find("MenuBar") as RectTransform;
            m_prefabMenuItem = m_menuBar?.Find("MenuItem")?.gameObject;
            m_prefabMenuBg = m_menuBar?.Find("MenuItemList")?.gameObject;
        }

        public void AddMenuFunc(string menuPath, MethodInfo onMenuMethod)
        {
            // InsertMenu returns the guid of the path's first segment, so every path under one
            // top-level name maps to the same bar button; an empty result means the full path was
            // already registered.
            string guid = MenuDataMgr.Instance.InsertMenu(menuPath, onMenuMethod);
            if (string.IsNullOrEmpty(guid))
            {
                Debug.LogError("DlgMenuBar.AddMenuFunc Error: menuPath error or already exist!");
                return;
            }

            FrameworkMenuItem menuItem = null;
            // A second path under an existing top-level name, e.g. File/Save after File/Open, only
            // adds data here; the drop-down list reads the children from MenuDataMgr when it is
            // built.
            if (m_dictMenuItem.TryGetValue(guid, out menuItem))
            {
                return;
            }
            GameObject itemObj = GameObject.Instantiate(m_prefabMenuItem);
            // The clone is activated before AddComponent so the new component's Awake runs at once
            // and finds its Text before SetMenuName is called.
            itemObj.SetActive(true);
            itemObj.transform.SetParent(m_menuBar);
            itemObj.transform.localScale = Vector3.one;
            itemObj.transform.localPosition = Vector3.zero;
            menuItem = itemObj.AddComponent<FrameworkMenuItem>();
            menuItem.SetMenuGuid(guid);

            string menuName = MenuDataMgr.Instance.GetMenuName(guid);
            menuItem.SetMenuName(menuName);

            menuItem.SetMenuCallback(OnMenuClick);

            // LoadMenuList looks the button up here by the same guid, to parent the drop-down
            // under it.
            m_dictMenuItem[guid] = menuItem;
        }

        /// <summary>
        /// Both maps are keyed by top-level guid: buttons are created in AddMenuFunc, lists only on
        /// the first click.
        /// </summary>
        Dictionary<string, FrameworkMenuList> m_dictMenuList = new Dictionary<string, FrameworkMenuList>();
        Dictionary<string, FrameworkMenuItem> m_dictMenuItem = new Dictionary<string, FrameworkMenuItem>();


        /// <summary>
        /// 加载菜单的子菜单
        /// </summary>
        /// <param name="menuGuid"></param>
        /// <param name="bCreate"></param>
        /// <returns></returns>
        private FrameworkMenuList LoadMenuList(string menuGuid, bool bCreate = true)
        {
            FrameworkMenuList script = null;
            m_dictMenuList.TryGetValue(menuGuid, out script);
            // A cached list is reactivated as it is; its items were built once, from the children
            // known when it first opened.
            if (script)
            {
                script.gameObject.SetActive(true);
                return script;
            }

            // With bCreate false, a caller can ask for an existing list without building one.
            if (!bCreate)
                return null;

            FrameworkMenuItem menuItem = null;
            m_dictMenuItem.TryGetValue(menuGuid, out menuItem);

            GameObject ui = GameObject.Instantiate(m_prefabMenuBg);
            ui.SetActive(true);
            // The list is parented under its top-level button and placed at the button's origin,
            // so it opens where the button is.
            ui.transform.SetParent(menuItem.transform);
            ui.transform.localScale = Vector3.one;
            ui.transform.localPosition = Vector3.zero;

            RectTransform rect = ui.GetComponent<RectTransform>();
            if (rect)
            {
                rect.anchoredPosition = Vector2.zero;
            }

            script = ui.AddComponent<FrameworkMenuList>();
            script.SetMenuPrefab(m_prefabMenuItem);
            // CloseMenuList is handed to every sub-item. On a click it receives the sub-item's
            // guid, finds no list for it and just clears m_preMenuGuid, so the next top-level
            // click opens a list instead of toggling.
            script.UpdateSubMenuList(menuGuid, CloseMenuList);

            m_dictMenuList[menuGuid] = script;
            return script;
        }

        private void OnMenuClick(string menuGuid)
        {
            // Clicking the open item again closes it; clicking another item closes the old list
            // first and then opens the new one.
            if (m_preMenuGuid == menuGuid)
            {
                CloseMenuList(m_preMenuGuid);
                return;
            }

            if (!string.IsNullOrEmpty(m_preMenuGuid))
            {
                CloseMenuList(m_preMenuGuid);
            }

            m_preMenuGuid = menuGuid;
            LoadMenuList(menuGuid);
        }

        private void CloseMenuList(string menuGuid)
        {
            if (string.IsNullOrEmpty(menuGuid))
                return;

            FrameworkMenuList script = null;
            m_dictMenuList.TryGetValue(menuGuid, out script);
            if (script)
            {
                script.gameObject.SetActive(false);
            }

            // This is cleared even when no list was found, which is how sub-item clicks reset the
            // toggle state.
            m_preMenuGuid = null;
        }

        public override void Update()
        {
            base.Update();
            // In Unity UI, later siblings draw on top, so moving to the last sibling every frame
            // keeps the bar and its lists above the other UI.
            transform.SetAsLastSibling();
        }
    }
}
