// Stand-in for Adventure Creator's ActionList, Cutscene and Interaction components and the ActionListManager.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AC
{
    public class ActionList : MonoBehaviour
    {
        public List<Action> actions = new List<Action>();
        private Coroutine routine;
        private bool listRunning;

        internal bool IsRunning
        {
            get { return listRunning; }
        }

        public void Interact()
        {
            if (routine != null)
            {
                StopCoroutine(routine);
            }
            routine = null;
            SetRunning(true);
            Coroutine c = StartCoroutine(RunActions());
            if (listRunning)
            {
                routine = c;
            }
        }

        /// <summary>
        /// This stub runs the actions strictly in list order; Adventure Creator follows each
        /// action's chosen ending instead, so there an action can skip ahead, jump back or stop the
        /// list.
        /// </summary>
        private IEnumerator RunActions()
        {
            for (int i = 0; i < actions.Count; i++)
            {
                Action action = actions[i];
                if (action == null)
                {
                    continue;
                }
                action.isRunning = false;
                float wait = action.Run();
                while (action.isRunning)
                {
                    if (wait > 0f)
                    {
                        yield return new WaitForSeconds(wait);
                    }
                    else
                    {
                        yield return null;
                    }
                    if (!action.isRunning)
                    {
                        wait = 0f;
                        break;
                    }
                    wait = action.Run();
                }
                if (wait > 0f)
                {
                    yield return new WaitForSeconds(wait);
                }
            }
            routine = null;
            SetRunning(false);
        }

        private void SetRunning(bool state)
        {
            listRunning = state;
            if (state)
            {
                KickStarter.actionListManager.running.Add(this);
            }
            else
            {
                KickStarter.actionListManager.running.Remove(this);
            }
        }

        private void OnDisable()
        {
            if (listRunning && !gameObject.activeInHierarchy)
            {
                routine = null;
                SetRunning(false);
            }
        }
    }

    public class Cutscene : ActionList
    {
    }

    public class Interaction : ActionList
    {
    }

    public class ActionListManager
    {
        internal readonly List<ActionList> running = new List<ActionList>();

        public bool haveActiveActions
        {
            get
            {
                running.RemoveAll(l => l == null);
                return running.Count > 0;
            }
        }

        public bool IsListRunning(ActionList actionList)
        {
            return actionList != null && actionList.IsRunning;
        }
    }
}
