/*
 * Moves the game into the shooting range and back. InitializeScene shows a wait dialog and starts
 * loading the ShootingRange scene asynchronously. Update, driven by state, polls the load and,
 * once it is done, hides the dialog and runs Initialize, which sets up the range manager, menus,
 * generators, a player and the camera. Exit undoes the object toggles, destroys the player, opens
 * the menu chosen by exitTo and loads the Armory scene.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootingRangeController : MonoBehaviour {
    public enum State{
        NotStated,
        LoadingLevel,
        Running,
        Waiting,
        Paused,
        Ending
    }

    [HideInInspector]
    public State state;

    public enum ExitNavigation{
        MainMenu,
        InventoryMenu,
    }

    private AsyncOperation asyncLoadLevel;
    private Dialog dialogWait;

    public static ShootingRangeController Instance;
    public List<GameObject> objToDisable;
    public List<GameObject> objToEnable;
    private PlayerController pController;
    private List<SHRGenerator> generatorsList;

     [HideInInspector]
    public ExitNavigation exitTo;
    /// <summary>
    /// Must run before anything else here, since it sets the LoadingLevel state that Update polls.
    /// </summary>
    public void InitializeScene(){
        print("Iniit Shootingr range");

        Debug.Log("SSS:"+I2.Loc.ScriptLocalization.Dialog.PleaseWait);
        dialogWait= Dialogs.Wait(I2.Loc.ScriptLocalization.Dialog.Loading,I2.Loc.ScriptLocalization.Dialog.PleaseWait);

        state = State.LoadingLevel;
        asyncLoadLevel = Application.LoadLevelAsync("ShootingRange");

        Singleton<StatisticsManager>.Instance.LogScreen("ShootingRangeScreen");
    }

    void Awake(){
        Instance = this;
    }
    void LoadingLevel(){
        // Clearing asyncLoadLevel afterwards keeps Initialize from running twice, since later
        // calls then find it null.
        if (asyncLoadLevel != null && asyncLoadLevel.isDone) {

            dialogWait.Hide();
            Initialize();
            asyncLoadLevel = null;
            Wait();
        }
    }

    void Initialize(){

        // SHRManager is set up first, so line costs and counts are in place before the range
        // starts.
        SHRManager.Instance.Initialize();
        UI_PlayMenuController.instance.InitializeMenu();
        UI_PlayMenuController.instance.infoPanel.gameObject.SetActive(true);
        StartMenuNavigation.instance.gameObject.SetActive(false);

        SHRMenuController.Instance.Initialize();


        CameraController.instance.SetActive(true);

        // Objects in objToDisable are hidden and those in objToEnable shown; Exit flips both lists
        // back.
        foreach(GameObject obj in objToDisable){
            obj.SetActive(false);
        }

        foreach (GameObject obj in objToEnable){
            obj.SetActive(true);
        }


        ApplicationController.Instance.gameMode = ApplicationController.GameMode.SHR;

        // An object tagged SHRModules must exist in the loaded scene.
        SHRModules modules = GameObject.FindGameObjectWithTag("SHRModules").GetComponent<SHRModules>();

        generatorsList = modules.generatorList;

        // generatorList needs at least three entries: indices 0, 1 and 2 take the easy, middle and
        // hard line speeds. Each generator is initialized only after its speed is set.
        generatorsList[0].speedCoeff = Singleton<GameConfigService>.Instance.GetFloatConfig("SH_EASY_LINE_SPEED"); 
        generatorsList[1].speedCoeff = Singleton<GameConfigService>.Instance.GetFloatConfig("SH_MIDDLE_LINE_SPEED");
        generatorsList[2].speedCoeff = Singleton<GameConfigService>.Instance.GetFloatConfig("SH_HARD_LINE_SPEED");
        foreach (SHRGenerator generator in generatorsList){
            generator.Initialize();
        }

        // Random.Range with ints excludes the upper bound, so any index from 0 to Count minus 1
        // can be picked.
        pController = modules.playersList[Random.Range(0,modules.playersList.Count)];

        pController.camController = CameraController.instance;
        pController.isNetworkMode = false;
        pController.isNetworkControlled = false;
        pController.gameObject.SetActive(true);

        // The chosen player is local only and is driven by the touch input of the play menu.
        pController.inputTouchScreen =  UI_PlayMenuController.instance.UI_controls.inputTouchScreen;

       
        CameraController.instance.pC =pController;
        CameraController.instance.transform.rotation = Quaternion.LookRotation(Vector3.forward);
        UI_PlayMenuController.instance.gameObject.SetActive(true);
        UI_PlayMenuController.instance.pController = pController;

        // Runs after the camera has its player and rotation.
        CameraController.instance.OnPlayerRespawn();
        GameController.instance.pController = pController;

        Wait();
    }

    public void Exit(){


        foreach (GameObject obj in objToDisable){
            obj.SetActive(true);
        }

        foreach (GameObject obj in objToEnable){
            obj.SetActive(false);
        }

        // Needs Initialize to have run, since it destroys the player picked there.
        Destroy(pController.gameObject);

        SHRMenuController.Instance.SetActive(false);

        StartMenuNavigation.instance.gameObject.SetActive(true);
        UI_PlayMenuController.instance.infoPanel.gameObject.SetActive(false);

        UI_PlayMenuController.instance.gameObject.SetActive(false);


        // exitTo picks which start menu opens before the Armory scene loads.
        if (exitTo == ExitNavigation.InventoryMenu){
            StartMenuNavigation.instance.OpenMenu(StartMenuNavigation.instance.inventory);
        }

        if (exitTo == ExitNavigation.MainMenu){
            StartMenuNavigation.instance.OpenMenu(StartMenuNavigation.instance.startMenu);
        }



        ApplicationController.Instance.gameMode = ApplicationController.GameMode.OnStartMenu;
        Application.LoadLevel("Armory");
    }


    public void StartNew(){

    }
    public void Continue(){

    }

    void Running(){

    }

    public void Pause(){

    }
    void Paused(){

    }
    public void End(){

    }
    void Ending(){

    }
    public void Wait(){

    }
    void Waiting(){
        // While waiting, holding the S key calls StartNew on each frame.
        if (Input.GetKey("s"))
            StartNew();
    }
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
        // NotStated has no case, so nothing runs until InitializeScene changes the state.
        switch (state) {
            case State.LoadingLevel:
                LoadingLevel();
                break;
            case State.Running:
                Running();
                break;
            case State.Ending:
                Ending();
                break;
            case State.Paused:
                Paused();
                break;
            case State.Waiting:
                Waiting();
                break;
        }
	}
}
