/*
 * Drives the menu bar from the console. Menus are loaded from the classes derived from
 * ExampleMenuBase, the DlgMenuBar dialog is opened, and the visible labels under its UI root are
 * printed as an indented tree. Each input line is then matched against the label of a visible
 * button, and the first match is clicked. The dialog then gets one Update, as a frame would, and
 * the tree is printed again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FrameworkUI;
using NDPluginsKit.FrameworkAttribute;
using NDPluginsKit.UISystem;
using UnityEngine;
using UnityEngine.UI;

class ExampleMenuBase { }

class FileMenus : ExampleMenuBase
{
    [FrameworkMenuItem("File/New")] static void New() { Console.WriteLine("ran File/New"); }
    [FrameworkMenuItem("File/Open")] static void Open() { Console.WriteLine("ran File/Open"); }
}

class EditMenus : ExampleMenuBase
{
    [FrameworkMenuItem("Edit/Copy")] static void Copy() { Console.WriteLine("ran Edit/Copy"); }
    [FrameworkMenuItem("Edit/Paste")] static void Paste() { Console.WriteLine("ran Edit/Paste"); }

    // Left out on phones.
    [FrameworkMenuItem("Edit/Find", FrameworkMenuItemAttribute.Platform.AndroidPlayer | FrameworkMenuItemAttribute.Platform.IphonePlayer)]
    static void Find() { Console.WriteLine("ran Edit/Find"); }
}

// Plays the engine's part: shows the UI, clicks the button named on each line of input, runs a frame.
static class Program
{
    static void Main()
    {
        MenuManager.Instance.LoadAllMenus(typeof(ExampleMenuBase));
        DlgMenuBar dlg = FrameworkUIManager.GetInstance().OpenWnd<DlgMenuBar>(false);
        Transform uiRoot = dlg.transform.parent;
        Print(uiRoot);

        string label;
        while ((label = Console.ReadLine()) != null)
        {
            // Visible walks the whole tree under the root. The b && test relies on the engine's
            // bool conversion to skip objects without a Button, and ?. skips buttons that have no
            // child named "Text".
            Button button = Visible(uiRoot, 0).Select(v => v.Key.GetComponent<Button>())
                .FirstOrDefault(b => b && b.transform.Find("Text")?.GetComponent<Text>().text == label);
            if (button)
                button.onClick.Invoke();
            else
                Console.WriteLine("no visible button: " + label);
            dlg.Update();
            Print(uiRoot);
        }
    }

    static void Print(Transform uiRoot)
    {
        // Only objects holding a Text are printed, indented two spaces per level below the root,
        // so a label two levels down gets four spaces.
        foreach (KeyValuePair<Transform, int> v in Visible(uiRoot, 0).Where(v => v.Key.GetComponent<Text>()))
            Console.WriteLine(new string(' ', 2 * v.Value) + v.Key.GetComponent<Text>().text);
        Console.WriteLine();
    }

    // The active objects under t with their depth, parents first.
    static IEnumerable<KeyValuePair<Transform, int>> Visible(Transform t, int depth)
    {
        // Stopping before the object itself is yielded means an inactive object hides its whole
        // subtree from both printing and clicking.
        if (!t.gameObject.activeSelf)
            yield break;
        yield return new KeyValuePair<Transform, int>(t, depth);
        for (int i = 0; i < t.childCount; i++)
            foreach (KeyValuePair<Transform, int> child in Visible(t.GetChild(i), depth + 1))
                yield return child;
    }
}
