// Stand-in for Adventure Creator's PlayerInput, Dialog, StateHandler and SettingsManager, over the engine's Input and Time.
using System;
using UnityEngine;

namespace AC
{
    public enum InputMethod
    {
        MouseAndKeyboard,
        KeyboardOrController
    }

    public class SettingsManager
    {
        public InputMethod inputMethod = InputMethod.MouseAndKeyboard;
        public bool useAsyncLoading;
    }

    public class StateHandler
    {
        public bool isACDisabled;

        public void SetACState(bool state)
        {
            isACDisabled = !state;
        }
    }

    public class Dialog : MonoBehaviour
    {
    }

    public class PlayerInput : MonoBehaviour
    {
        public Vector2 xboxCursor;
        public float cursorMoveSpeed = 4f;
        public Conversation activeConversation;

        private void Update()
        {
            if (KickStarter.settingsManager.inputMethod != InputMethod.KeyboardOrController || KickStarter.stateHandler.isACDisabled)
            {
                return;
            }
            Vector2 move = new Vector2(InputGetAxis("CursorHorizontal"), InputGetAxis("CursorVertical"));
            xboxCursor += move * cursorMoveSpeed * Time.unscaledDeltaTime * 60f;
            xboxCursor.x = Mathf.Clamp(xboxCursor.x, 0f, Screen.width);
            xboxCursor.y = Mathf.Clamp(xboxCursor.y, 0f, Screen.height);
        }

        public void SetTimeScale(float timeScale)
        {
            Time.timeScale = timeScale;
        }

        public bool InputGetButtonDown(string buttonName)
        {
            try
            {
                return Input.GetButtonDown(buttonName);
            }
            catch (ArgumentException)
            {
                return false;
            }
        }

        public float InputGetAxis(string axisName)
        {
            try
            {
                return Input.GetAxis(axisName);
            }
            catch (ArgumentException)
            {
                return 0f;
            }
        }

        public Vector2 GetMousePosition()
        {
            if (KickStarter.settingsManager.inputMethod == InputMethod.KeyboardOrController)
            {
                return xboxCursor;
            }
            return Input.mousePosition;
        }
    }
}
