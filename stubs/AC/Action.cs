// Stand-in for Adventure Creator's AC.Action (one step of an action list) and ActionCategory.
using System;

namespace AC
{
    public enum ActionCategory
    {
        Camera,
        Engine,
        Hotspot,
        Player,
        Custom
    }

    [Serializable]
    public class Action
    {
        public bool isDisplayed;
        public ActionCategory category = ActionCategory.Custom;
        public string title;
        public string description;
        public bool isRunning;

        public Action()
        {
        }

        public virtual float Run()
        {
            return 0f;
        }
    }
}
