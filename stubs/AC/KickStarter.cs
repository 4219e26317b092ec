// Stand-in for Adventure Creator's KickStarter: static access to the running AC managers and engine components.
using UnityEngine;

namespace AC
{
    public static class KickStarter
    {
        private static GameObject engine;
        private static PlayerInput _playerInput;
        private static Dialog _dialog;
        private static LocalVariables _localVariables;
        private static Player _player;
        private static StateHandler _stateHandler;
        private static SceneChanger _sceneChanger;
        private static SettingsManager _settingsManager;
        private static SaveSystem _saveSystem;
        private static VariablesManager _variablesManager;
        private static RuntimeInventory _runtimeInventory;
        private static InventoryManager _inventoryManager;
        private static CursorManager _cursorManager;
        private static ActionListManager _actionListManager;
        private static PlayerInteraction _playerInteraction;

        static KickStarter()
        {
            Host.OnReset += Reset;
        }

        private static void Reset()
        {
            engine = null;
            _playerInput = null;
            _dialog = null;
            _localVariables = null;
            _player = null;
            _stateHandler = null;
            _sceneChanger = null;
            _settingsManager = null;
            _saveSystem = null;
            _variablesManager = null;
            _runtimeInventory = null;
            _inventoryManager = null;
            _cursorManager = null;
            _actionListManager = null;
            _playerInteraction = null;
        }

        private static GameObject Engine()
        {
            if (engine == null)
            {
                engine = new GameObject("PersistentEngine");
                Object.DontDestroyOnLoad(engine);
                engine.AddComponent<PersistentEngine>();
                engine.AddComponent<Options>();
            }
            return engine;
        }

        /// <summary>
        /// This stub builds each manager with new on first use; in Adventure Creator the managers
        /// are assets set in the game's references.
        /// </summary>
        private static T Ensure<T>(ref T manager) where T : class, new()
        {
            Engine();
            return manager ?? (manager = new T());
        }

        private static T Find<T>(ref T cached) where T : Component
        {
            if (cached == null)
            {
                cached = Object.FindObjectOfType<T>();
                if (cached == null)
                {
                    cached = Engine().AddComponent<T>();
                }
            }
            return cached;
        }

        public static PlayerInput playerInput
        {
            get { return Find(ref _playerInput); }
        }

        public static Dialog dialog
        {
            get { return Find(ref _dialog); }
        }

        public static LocalVariables localVariables
        {
            get
            {
                if (_localVariables == null)
                {
                    _localVariables = Object.FindObjectOfType<LocalVariables>();
                    if (_localVariables == null)
                    {
                        _localVariables = new GameObject("GameEngine").AddComponent<LocalVariables>();
                    }
                }
                return _localVariables;
            }
        }

        public static Player player
        {
            get
            {
                if (_player == null)
                {
                    _player = Object.FindObjectOfType<Player>();
                }
                return _player;
            }
        }

        public static StateHandler stateHandler
        {
            get { return Ensure(ref _stateHandler); }
        }

        public static SceneChanger sceneChanger
        {
            get { return Ensure(ref _sceneChanger); }
        }

        public static SettingsManager settingsManager
        {
            get { return Ensure(ref _settingsManager); }
        }

        public static SaveSystem saveSystem
        {
            get { return Ensure(ref _saveSystem); }
        }

        public static VariablesManager variablesManager
        {
            get { return Ensure(ref _variablesManager); }
        }

        public static RuntimeInventory runtimeInventory
        {
            get { return Ensure(ref _runtimeInventory); }
        }

        public static InventoryManager inventoryManager
        {
            get { return Ensure(ref _inventoryManager); }
        }

        public static CursorManager cursorManager
        {
            get { return Ensure(ref _cursorManager); }
        }

        public static ActionListManager actionListManager
        {
            get { return Ensure(ref _actionListManager); }
        }

        public static PlayerInteraction playerInteraction
        {
            get { return Ensure(ref _playerInteraction); }
        }
    }

    internal class PersistentEngine : MonoBehaviour
    {
        private void OnLevelWasLoaded(int level)
        {
            KickStarter.saveSystem.OnSceneLoaded();
        }
    }
}
