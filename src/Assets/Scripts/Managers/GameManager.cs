/*
 * Keeps one lazily created GameManager for the whole game, holding the current star system's name
 * and JSON info. LoadSystem records both, sets the Load flag and asks the GUI manager to show the
 * system view.
 */
using Assets.Scripts.Level;
using SimpleJSON;
using UnityEngine;

namespace Assets.Scripts.Managers {
    public class GameManager {
        private static GameManager instance;
        private string _currentSystem;
        private JSONNode _currentSystemInfo;
        public string CurentSystemName;
        public GameStates GameState;
        public GameObject GalaxyViewContainer;
        public GameObject SystemViewContainer;
        public bool Load;

        private GameManager() { }

        public static GameManager Instance {
            get {
                // The first access creates the instance; later ones return it.
                if( instance == null ) {
                    instance = new GameManager();
                    Debug.Log( "Creating new gamemanager!" );
                }
                return instance;
            }
        }

        public void LoadSystem( string systemName, JSONNode currSysInf ) {
            // Both values are stored before the view switch, so the getters already return the new
            // system when LoadSystemView runs.
            _currentSystem = systemName;
            _currentSystemInfo = currSysInf;
            Load = true;
            GUIManager.Instance.LoadSystemView();
        }

        public string GetCurrentSystem() {
            return _currentSystem;
        }

        public JSONNode GetCurrentSystemInfo() {
            return _currentSystemInfo;
        }
    }
}
