/*
 * A clickable menu entry that shows a name. On its Button's click it hides the list it belongs to,
 * calls a static parameterless method if one is set, and then passes its guid to a callback.
 * DlgMenuBar uses it for bar buttons that only have a callback, and FrameworkMenuList uses it for
 * sub-items that have both.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace FrameworkUI
{
    /// <summary>
    /// 菜单
    /// </summary>
    public class FrameworkMenuItem : MonoBehaviour
    {
        private string m_menuGuid = string.Empty;
        private Text m_text;
        private Action<string> m_onMenuClick;
        private MethodInfo m_onMenuClickMethod;
        private FrameworkMenuList m_menuParent;

        void Awake()
        {
            // Awake runs as soon as AddComponent adds this to an active object, so m_text is ready
            // before SetMenuName; without a Text child the name is not shown.
            m_text = transform.Find("Text")?.GetComponent<Text>();

            Button btn = GetComponent<Button>();
            if (btn)
            {
                // Without a Button component the item shows but never reacts.
                btn.onClick.AddListener(OnBnMenu);
            }
        }

        /// <summary>
        /// set menu GUID
        /// </summary>
        /// <param name="guid"></param>
        public void SetMenuGuid(string guid)
        {
            m_menuGuid = guid;
        }

        /// <summary>
        /// set text
        /// </summary>
        /// <param name="text"></param>
        public void SetMenuName(string text)
        {
            if (m_text)
            {
                m_text.text = text;
            }
        }

        /// <summary>
        /// set menu click callback
        /// </summary>
        /// <param name="onMenuClick"></param>
        public void SetMenuCallback(Action<string> onMenuClick)
        {
            m_onMenuClick = onMenuClick;
            // This overload clears any method, so bar buttons only report their guid.
            m_onMenuClickMethod = null;
        }

        /// <summary>
        /// set menu click callback
        /// </summary>
        /// <param name="onMenuClickMethod"></param>
        /// <param name="onMenuClick"></param>
        public void SetMenuCallback(MethodInfo onMenuClickMethod, Action<string> onMenuClick = null)
        {
            m_onMenuClickMethod = onMenuClickMethod;
            m_onMenuClick = onMenuClick;
        }

        public void SetMenuParent(FrameworkMenuList parent)
        {
            m_menuParent = parent;
        }

        /// <summary>
        /// Order matters: the parent list is hidden before the method runs, and the callback runs
        /// last. The method is invoked with no target and no arguments, which suits only static
        /// parameterless methods, the kind MenuManager collects.
        /// </summary>
        void OnBnMenu()
        {
            if (m_menuParent)
            {
                m_menuParent.gameObject.SetActive(false);
            }

            if (m_onMenuClickMethod != null)
            {
                m_onMenuClickMethod.Invoke(null, null);
            }
            if (m_onMenuClick != null)
            {
                m_onMenuClick.Invoke(m_menuGuid);
            }
        }
    }
}
