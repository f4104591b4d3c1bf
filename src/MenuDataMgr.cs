/*
 * Holds the menu tree as flat maps: full path to guid, guid to display name, guid to method, and
 * guid to ordered child guids. InsertMenu walks a slash-separated path segment by segment,
 * creating a guid for each prefix not yet seen and linking it under the previous one. The getters
 * then let the UI read names, children and methods by guid. The dialog and the lists share the one
 * static Instance.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace FrameworkUI
{
    public class MenuDataMgr
    {
        public static readonly MenuDataMgr Instance = new MenuDataMgr();

        //menuPath->guid
        Dictionary<string, string> m_dictMenuGuid = new Dictionary<string, string>();
        //guid->name
        Dictionary<string, string> m_dictMenuName = new Dictionary<string, string>();
        //guid->method
        Dictionary<string, MethodInfo> m_dicMenuMethod = new Dictionary<string, MethodInfo>();
        /// <summary>
        /// Maps a guid to its child guids in registration order; only menus with children have an
        /// entry.
        /// </summary>
        Dictionary<string, List<string>> m_dictSubMenu = new Dictionary<string, List<string>>();


        /// <summary>
        /// 插入菜单
        /// </summary>
        /// <param name="menuPath"></param>
        /// <param name="onMenuMethod"></param>
        /// <returns></returns>
        public string InsertMenu(string menuPath, MethodInfo onMenuMethod)
        {
            // For example, File/Open splits into File and Open.
            string[] arrayMenu = menuPath.Split('/');
            if (arrayMenu == null || 0 == arrayMenu.Length)
            {
                return string.Empty;
            }

            string menuParentGuid = null;
            // Only an exact full path counts as a duplicate; a new leaf under an existing prefix
            // is still inserted.
            if (ContainsMenu(menuPath))
            {
                return string.Empty;
            }

            //如果菜单不存在的话，就先插入菜单
            string preGuid = string.Empty;
            string currPath = string.Empty;
            // For File/Open on an empty tree: at i=0 currPath is File, and guid A is created with
            // the name File. At i=1 currPath is File/Open, guid B is created with the name Open, B
            // is added under A and the method is stored for B. A is returned. A later File/Save
            // reuses A and appends its new guid after B.
            for (int i = 0; i < arrayMenu.Length; i++)
            {
                string menu = arrayMenu[i];
                if (!string.IsNullOrEmpty(currPath))
                {
                    currPath += "/";
                }
                currPath += menu;
                string guid = GetMenuGuid(currPath);
                if (string.IsNullOrEmpty(guid))
                {
                    guid = Guid.NewGuid().ToString();
                    m_dictMenuGuid[currPath] = guid;
                    m_dictMenuName[guid] = menu;
                    if (!string.IsNullOrEmpty(preGuid))
                    {
                        AddSubMenu(preGuid, guid);
                    }
                }

                // The first segment's guid is kept for the return value, and the final segment of
                // a multi-segment path gets the method; middle segments get no method.
                if (0 == i)
                {
                    menuParentGuid = guid;
                }
                else if(i ==  arrayMenu.Length - 1)
                {
                    m_dicMenuMethod[guid] = onMenuMethod;
                }

                preGuid = guid;
            }

            return menuParentGuid;
        }

        /// <summary>
        /// 查询某个菜单是否存在
        /// </summary>
        /// <param name="menuPath"></param>
        /// <returns></returns>
        public bool ContainsMenu(string menuPath)
        {
            if(m_dictMenuGuid.ContainsKey(menuPath))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 获取菜单的guid
        /// </summary>
        /// <param name="menuPath"></param>
        /// <returns></returns>
        public string GetMenuGuid(string menuPath)
        {
            // Returns null, not empty, for an unknown path; InsertMenu tests with IsNullOrEmpty,
            // which covers both.
            string guid = null;
            m_dictMenuGuid.TryGetValue(menuPath, out guid);
            return guid;
        }

        public MethodInfo GetMenuMethodInfo(string menuGuid)
        {
            MethodInfo methodInfo = null;
            m_dicMenuMethod.TryGetValue(menuGuid, out methodInfo);

            return methodInfo;
        }

        public List<string> GetSubMenuList(string menuGuid)
        {
            List<string> menuList = null;
            // An unknown guid or a leaf gets a fresh empty list; a known guid gets the stored list
            // itself, so callers see the live child order.
            if (!m_dictSubMenu.TryGetValue(menuGuid, out menuList))
            {
                menuList = new List<string>();
            }

            return menuList;
        }

        public string GetMenuName(string menuGuid)
        {
            string menuName = null;
            m_dictMenuName.TryGetValue(menuGuid, out menuName);

            return menuName;
        }

        /// <summary>
        /// Creates the child list on first use and appends to it, so siblings keep their
        /// registration order.
        /// </summary>
        protected void AddSubMenu(string menuGuid, string subMenuGuid)
        {
            List<string> subMenus = null;
            if (!m_dictSubMenu.TryGetValue(menuGuid, out subMenus))
            {
                subMenus = new List<string>();
            }
            subMenus.Add(subMenuGuid);

            m_dictSubMenu[menuGuid] = subMenus;
        }
    }
}
