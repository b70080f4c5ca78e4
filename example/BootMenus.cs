// The boot scene's menus: settings, store, book sections, stories shelf and book reader.
using UnityEngine;
using Interfaces;
using static Example.Build;

namespace Example
{
    public static partial class BootScene
    {
        static void BuildMenus(GameObject canvas, TitleInterface title)
        {
            Interfaces.Title.PlayButton play = title.GetComponentInChildren<Interfaces.Title.PlayButton>(true);
            Set(play, "titleInterface", title);
        }
    }
}
