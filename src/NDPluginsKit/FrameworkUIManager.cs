using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace NDPluginsKit.UISystem
{
    /// <summary>
    /// Opens dialogs from their views under one UI root and keeps the open ones.
    /// </summary>
    public class FrameworkUIManager
    {
        private static readonly FrameworkUIManager s_instance = new FrameworkUIManager();

        private GameObject m_uiRoot;
        private Dictionary<Type, FrameworkBaseDlg> m_dictDlg = new Dictionary<Type, FrameworkBaseDlg>();

        public static FrameworkUIManager GetInstance()
        {
            return s_instance;
        }

        /// <summary>
        /// Opens the dialog T, or returns it when it is open already; null when its view can't be
        /// loaded. bHideOthers hides the other open dialogs.
        /// </summary>
        public T OpenWnd<T>(bool bHideOthers) where T : FrameworkBaseDlg, new()
        {
            FrameworkBaseDlg dlg = null;
            if (!m_dictDlg.TryGetValue(typeof(T), out dlg))
            {
                PrefabPathAttribute prefabPath = typeof(T).GetCustomAttribute<PrefabPathAttribute>();
                GameObject prefab = prefabPath == null ? null : Resources.Load<GameObject>(prefabPath.path);
                if (!prefab)
                {
                    Debug.LogError("FrameworkUIManager.OpenWnd Error: can not load the view of " + typeof(T).Name);
                    return null;
                }

                if (!m_uiRoot)
                {
                    m_uiRoot = new GameObject("UIRoot");
                }

                GameObject ui = GameObject.Instantiate(prefab);
                ui.transform.SetParent(m_uiRoot.transform);
                dlg = ui.AddComponent<T>();
                dlg.OnEnter();
                m_dictDlg[typeof(T)] = dlg;
            }

            if (bHideOthers)
            {
                foreach (FrameworkBaseDlg other in m_dictDlg.Values)
                {
                    other.gameObject.SetActive(other == dlg);
                }
            }
            return (T)dlg;
        }
    }
}
