// Stand-in for Adventure Creator's Hotspot, its interaction Button and PlayerInteraction.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
    [Serializable]
    public class Button
    {
        public Interaction interaction;
        public bool isDisabled;
        public int iconID = -1;
        public int invID;
    }

    public class Hotspot : MonoBehaviour
    {
        public static bool ShowHotspots = true;
        public Transform centrePoint;
        public bool needToDrawIcon = true;
        public List<Button> useButtons = new List<Button>();
        public List<Button> invButtons = new List<Button>();

        static Hotspot()
        {
            Host.OnReset += () => ShowHotspots = true;
        }
    }

    public class PlayerInteraction
    {
        public Hotspot hotspotMovingTo;
        private Hotspot activeHotspot;

        public void UseButton(Hotspot hotspot, Button button)
        {
            if (hotspot == null || button == null || button.isDisabled)
            {
                return;
            }
            activeHotspot = hotspot;
            hotspotMovingTo = null;
            if (button.interaction != null)
            {
                button.interaction.Interact();
            }
        }

        public Hotspot GetHotspotMovingTo()
        {
            return hotspotMovingTo;
        }

        public Hotspot GetActiveHotspot()
        {
            return activeHotspot;
        }
    }
}
