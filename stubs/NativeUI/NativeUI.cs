// Stand-in for NativeUI: a small working replacement with the members DMV calls. Menus and timer bars
// are drawn as lines on the screen of the stand-in host (GTA.Native.Host).
using System.Collections.Generic;
using GTA;
using GTA.Native;

namespace NativeUI
{
    public class MenuPool
    {
        private List<UIMenu> menus = new List<UIMenu>();

        public void Add(UIMenu menu)
        {
            menus.Add(menu);
        }

        // Draws each visible menu; the back control closes it.
        public void ProcessMenus()
        {
            foreach (UIMenu menu in menus)
            {
                if (menu.Visible && Game.IsControlJustPressed(2, Control.FrontendCancel))
                {
                    menu.Visible = false;
                }
                if (menu.Visible)
                {
                    Host.Show("menu", menu.Title);
                    foreach (UIMenuItem item in menu.Items)
                    {
                        Host.Show("menu", item.Text + ": " + item.RightLabel);
                    }
                }
            }
        }
    }

    public class UIMenu
    {
        public string Title;
        public List<UIMenuItem> Items = new List<UIMenuItem>();
        public bool Visible;

        public UIMenu(string title, string subtitle)
        {
            // The subtitle is dropped here, while NativeUI's UIMenu keeps it and draws it under
            // the title.
            Title = title;
        }

        public void AddItem(UIMenuItem item)
        {
            Items.Add(item);
        }
    }

    public class UIMenuItem
    {
        public string Text;
        public string RightLabel;

        public UIMenuItem(string text, string description = "")
        {
            // The description is dropped; NativeUI shows it under the menu while the item is
            // selected.
            Text = text;
        }

        public void SetRightLabel(string label)
        {
            RightLabel = label;
        }
    }

    public class TimerBarPool
    {
        private List<TextTimerBar> bars = new List<TextTimerBar>();

        public void Add(TextTimerBar bar)
        {
            bars.Add(bar);
        }

        public void Remove(TextTimerBar bar)
        {
            bars.Remove(bar);
        }

        public void Draw()
        {
            foreach (TextTimerBar bar in bars)
            {
                Host.Show("timer", bar.Label + " " + bar.Text);
            }
        }
    }

    public class TextTimerBar
    {
        public string Label;
        public string Text;

        public TextTimerBar(string label, string text)
        {
            Label = label;
            Text = text;
        }
    }
}
