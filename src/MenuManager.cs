/*
 * Collects menu commands by reflection and adds them to the menu bar. LoadAllMenus opens
 * DlgMenuBar and scans the class types that AssemblyMgr reports, keeping those assignable to the
 * given base type. It registers each static, parameterless method marked with
 * FrameworkMenuItemAttribute under the attribute's path. The attribute's platform bits decide
 * whether a method is left out on the running platform, and IsContainFlag does the bit test.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using AssemblyManager;
using NDPluginsKit.UISystem;
using NDPluginsKit.FrameworkAttribute;
using System.Linq;

namespace FrameworkUI
{
    /// <summary>
    /// 菜单构件
    /// </summary>
    public class MenuManager
    {
        public static readonly MenuManager Instance = new MenuManager();

        /// <summary>
        /// 加载所有的菜单
        /// </summary>
        public void LoadAllMenus(Type menuClassBaseType)
        {
            //打开菜单界面
            DlgMenuBar dlg = FrameworkUIManager.GetInstance().OpenWnd<DlgMenuBar>(false);
            // Without the dialog there is nowhere to add items, so nothing is scanned.
            if (!dlg)
                return;

            List<Type> classTypeList = AssemblyMgr.Instance.GetClassTypeList();
            if (classTypeList == null || 0 == classTypeList.Count)
            {
                return;
            }

            Type attributeType = typeof(FrameworkMenuItemAttribute);

            foreach (Type classType in classTypeList)
            {
                // The base type itself, its subclasses and, for an interface, its implementers
                // pass this filter.
                if (!menuClassBaseType.IsAssignableFrom(classType))
                {
                    continue;
                }

                // Without FlattenHierarchy, a static method is found only on the class that
                // declares it, not again on each subclass.
                MethodInfo[] methodInfos = classType.GetMethods(BindingFlags.Static
                        | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod);

                foreach (MethodInfo methodInfo in methodInfos)
                {
                    if (methodInfo.IsStatic == false)
                    {
                        continue;
                    }

                    //是否挂接了菜单特性
                    if (!methodInfo.IsDefined(attributeType, false))
                    {
                        continue;
                    }

                    //判断有无输入参数
                    var param = methodInfo.GetParameters();
                    // OnBnMenu calls these methods with no arguments, so methods with parameters
                    // are skipped.
                    if (param.Length > 0)
                    {
                        //挂接函数不允许有输入参数
                        continue;
                    }

                    //找到时
                    object[] objects = methodInfo.GetCustomAttributes(true);
                    // Picks the attribute of exactly this type from the method's attributes, to
                    // read its path and platform bits.
                    FrameworkMenuItemAttribute theAttribute = (FrameworkMenuItemAttribute)objects
                        .FirstOrDefault(attribute => attribute.GetType() == attributeType);

                    string menuPath = theAttribute.menuPath;

                    // BasePlatform means all platforms, so the method is added without any flag
                    // test.
                    if (theAttribute.platformSetting == (int)FrameworkMenuItemAttribute.Platform.BasePlatform)
                    {
                        //全平台
                        if (dlg)
                            dlg.AddMenuFunc(menuPath, methodInfo);
                    }
                    else
                    {
                        // Otherwise the bits mark platforms to exclude, and a set bit for the
                        // current one skips the method. The editor is checked first, so in the
                        // editor only the EditorMode bit counts. On a platform not listed here,
                        // the method is always added.
                        if(Application.isEditor)
                        {
                            //编辑器环境
                            if(IsContainFlag(theAttribute.platformSetting, FrameworkMenuItemAttribute.Platform.EditorMode))
                            {
                                //不允许编辑器环境
                                continue;
                            }
                        }
                        else if(Application.platform == RuntimePlatform.WindowsPlayer)
                        {
                            //Windows
                            if (IsContainFlag(theAttribute.platformSetting, FrameworkMenuItemAttribute.Platform.WindowsPlayer))
                            {
                                //不允许Windows
                                continue;
                            }
                        }
                        else if (Application.platform == RuntimePlatform.Android)
                        {
                            //Android
                            if (IsContainFlag(theAttribute.platformSetting, FrameworkMenuItemAttribute.Platform.AndroidPlayer))
                            {
                                //不允许Android
                                continue;
                            }
                        }
                        else if (Application.platform == RuntimePlatform.IPhonePlayer)
                        {
                            //IPhone
                            if (IsContainFlag(theAttribute.platformSetting, FrameworkMenuItemAttribute.Platform.IphonePlayer))
                            {
                                //不允许IPhone
                                continue;
                            }
                        }

                        if (dlg)
                            dlg.AddMenuFunc(menuPath, methodInfo);
                    }
                }

            }

            return;
        }

        /// <summary>
        /// 是否包含某个枚举
        /// </summary>
        /// <param name="platformSetting"></param>
        /// <param name="platformType"></param>
        /// <returns></returns>
        public bool IsContainFlag(int platformSetting, FrameworkMenuItemAttribute.Platform platformType)
        {
            // True only when every bit of platformType is also set in platformSetting. For
            // example, a setting of 6 with a flag of 2 gives 6 & 2 = 2, which is true; with a flag
            // of 1 it gives 0, which is false.
            return (platformSetting & (int)platformType) == (int)platformType;
        }

    }
}
