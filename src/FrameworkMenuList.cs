/*
 * A drop-down list that fills itself with one FrameworkMenuItem per child guid of a menu, each
 * cloned from a given template. SetMenuPrefab must be called before UpdateSubMenuList, and
 * DlgMenuBar does both once per list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FrameworkUI
{
    /// <summary>
    /// 拉下菜单列表
    /// </summary>
    public class FrameworkMenuList : MonoBehaviour
    {
        void Awake()
        {

        }

        private string m_guid = string.Empty;
        private GameObject m_prefab;
        private Action<string> m_ClickAction;
        public void SetMenuPrefab(GameObject prefab)
        {
            m_prefab = prefab;
        }

        public void UpdateSubMenuList(string guid, Action<string> click = null)
        {
            m_guid = guid;
            // Children come back in registration order; a menu with no children yields an empty
            // list and no items.
            List<string> list = MenuDataMgr.Instance.GetSubMenuList(guid);
            foreach (string item in list)
            {
                GameObject ui = GameObject.Instantiate(m_prefab);
                ui.SetActive(true);
                ui.transform.SetParent(transform);
                ui.transform.localScale = Vector3.one;
                ui.transform.localPosition = Vector3.zero;

                FrameworkMenuItem menuItem = ui.AddComponent<FrameworkMenuItem>();
                menuItem.SetMenuGuid(item);

                string menuName = MenuDataMgr.Instance.GetMenuName(item);
                menuItem.SetMenuName(menuName);

                var methodInfo = MenuDataMgr.Instance.GetMenuMethodInfo(item);
                // Each item gets its own registered method, or null when it has none, plus the
                // shared click callback. It also gets a link back to this list, so a click hides
                // the list.
                menuItem.SetMenuCallback(methodInfo, click);
                menuItem.SetMenuParent(this);
            }
        }
    }
}
