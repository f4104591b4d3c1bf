using System;

namespace NDPluginsKit.FrameworkAttribute
{
    /// <summary>
    /// Marks a static, parameterless method as a menu entry; platformSetting holds the platforms
    /// the entry is left out on.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public class FrameworkMenuItemAttribute : Attribute
    {
        public enum Platform
        {
            BasePlatform = 0,
            EditorMode = 1,
            WindowsPlayer = 2,
            AndroidPlayer = 4,
            IphonePlayer = 8,
        }

        public string menuPath;
        public int platformSetting;

        public FrameworkMenuItemAttribute(string menuPath, Platform platformSetting = Platform.BasePlatform)
        {
            this.menuPath = menuPath;
            this.platformSetting = (int)platformSetting;
        }
    }
}
