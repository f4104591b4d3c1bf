using System;

namespace NDPluginsKit.UISystem
{
    /// <summary>
    /// The resource path of a dialog's view.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PrefabPathAttribute : Attribute
    {
        public string path;

        public PrefabPathAttribute(string path)
        {
            this.path = path;
        }
    }
}
