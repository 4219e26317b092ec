// Stand-in for Adventure Creator's characters (Char, Player) and Conversation.
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
    /// <summary>
    /// In this stub Char only holds fields, and nothing moves or turns it, unlike Adventure
    /// Creator's characters.
    /// </summary>
    public class Char : MonoBehaviour
    {
        public float turnSpeed = 7.5f;
        public bool canMove = true;
        public float speedAccum;
        public float angleToTargetLeft;
        public float angleToZeroTurn;
    }

    public class Player : Char
    {
        public bool ignoreGravity;
    }

    public class Conversation : MonoBehaviour
    {
        public List<ActionList> options = new List<ActionList>();

        public void RunOption(int slot)
        {
            if (slot < 0 || slot >= options.Count || options[slot] == null)
            {
                return;
            }
            if (KickStarter.playerInput.activeConversation == this)
            {
                KickStarter.playerInput.activeConversation = null;
            }
            options[slot].Interact();
        }
    }
}
