using UnityEngine;

namespace NDPluginsKit.UISystem
{
    /// <summary>
    /// Base of the dialogs that FrameworkUIManager opens.
    /// </summary>
    public class FrameworkBaseDlg : MonoBehaviour
    {
        /// <summary>
        /// Called once the dialog's view is loaded.
        /// </summary>
        public virtual void OnEnter()
        {
        }

        /// <summary>
        /// Called every frame by the host.
        /// </summary>
        public virtual void Update()
        {
        }
    }
}
