/*
 * Sets up and scores one play session. On Start it spawns the selected airship and instantiates
 * the chosen galaxy, which supplies the skybox and the prefab providers for the pipe road and the
 * planet generator. Game state changes drive the UI panels and enable the objects that move with
 * the player only while Gaming. During play, other code pushes checkpoint z positions with
 * PushCheckPoint, and Update turns each one the player passes into one EXP; the count is kept in
 * CheckPointExp and announced through onAddedExp to the HUD, and GameOverPanel reads the total at
 * game over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;

public class MainGameController : MonoBehaviour {
    
    public delegate void OnAddedExp(int expAdded);
    public event OnAddedExp onAddedExp;
    public MovingGameItem[] movingWithPlayer;

    /// <summary>
    /// Static so the last galaxy skybox survives scene reloads; Awake reapplies it before Start
    /// rebuilds the galaxy.
    /// </summary>
    private static Material cachedSkybox;

    private GameObject cachedGalaxy;
    /// <summary>
    /// FIFO of checkpoint z values; only the front is compared against the player, so pushes are
    /// expected in increasing z.
    /// </summary>
    private Queue<float> playerExpCheckPoints = new Queue<float>(100);
    private float checkPointExpTimer;

    public int CheckPointExp { get; private set; }

    void Awake(){
        if (cachedSkybox != null) {
            RenderSettings.skybox = cachedSkybox;
        }
    }
    // Use this for initialization
    void Start() {
        GameController.Instance.onGameStateChanged += GameController_Instance_onGameStateChanged;
        GameController.Instance.onPlayerReady += GameController_Instance_onPlayerReady;
        CheckPointExp = 0;
        PrepareAirship();
        SetGalaxy(GalaxyHub.Instance.SelectedGalaxy);
    }

    void GameController_Instance_onPlayerReady(GameController sender, PlayerBase player){
        foreach (var item in movingWithPlayer) {
            item.speed = GameController.Instance.player.GetComponent<PlayerMovement>().speed;
        }
    }

    void OnDestroy(){
        if (GameController.Instance != null) {
            GameController.Instance.onPlayerReady -= GameController_Instance_onPlayerReady;
            GameController.Instance.onGameStateChanged -= GameController_Instance_onGameStateChanged;
        }
    }

    public void SetGalaxy(GalaxyEntry galaxyEntry){
        if (cachedGalaxy != null) {
            Destroy(cachedGalaxy);
        }
        GameObject galaxy = Instantiate(galaxyEntry.prefab, Vector3.zero, Quaternion.identity);
        var skybox = galaxy.GetComponent<Skybox>();
        var skyboxRotator = SingletonHub.Instance.GetComponent<SkyboxRotator>();
        // The rotator is switched off while the skybox material is replaced and switched back on
        // afterwards; when the material is unchanged it is simply left enabled.
        if (RenderSettings.skybox != skybox.material) {
            skyboxRotator.rotateEnabled = false;
            RenderSettings.skybox = skybox.material;
            cachedSkybox = skybox.material;
        }
        skyboxRotator.rotateEnabled = true;

        var pipePrefabProvider = galaxy.GetComponent<PipePrefabProvider>();
        var planetEntryProvider = galaxy.GetComponent<PlanetEntryProvider>();

        GameObject.Find("PipeRoadController").GetComponent<PipeRoadController>().prefabProvider = pipePrefabProvider;
        GameObject.Find("PlanetGenerator").GetComponent<PlanetGenerator>().planetProvider = planetEntryProvider;

        cachedGalaxy = galaxy;
    }

    void GameController_Instance_onGameStateChanged(GameController sender, GameController.GameState oldState, GameController.GameState currentState) {
        var enableMotion = currentState == GameController.GameState.Gaming;
        foreach (var item in movingWithPlayer) {
            item.enabled = enableMotion;
        }
        if (currentState == GameController.GameState.PrepareThings) {
            // Show Operate PREPARE UI
            OperateTipsPanel.ShowOperateTipsPanel();
        }
        if (currentState == GameController.GameState.Gaming) {
            // Show Operate HUD
            HUDController.ShowHUD();
            // Active Pause Button
            PausePanel.ActivePausePanel();
            // OFF Setting Button
            SettingPanel.DestroyPanel();
            // OFF Airship Button
            SelectAirshipPanel.DestroyPanel();
        }
        if (currentState == GameController.GameState.Over) {
            GameOverPanel.ShowGameOver();
        }
    }

    public void PushCheckPoint(float z){
        playerExpCheckPoints.Enqueue(z);
    }

    void Update()
    {
        TryCheckPointExp();
    }

    void TryCheckPointExp() {
        checkPointExpTimer += Time.deltaTime;
        // The timer is reset only when a check happens, so with an empty queue it keeps growing
        // and the next pushed checkpoint is tested on the very next frame.
        if (checkPointExpTimer >= 0.3f && playerExpCheckPoints.Count > 0) {
            // check per 0.3 seconds
            checkPointExpTimer = 0f;
            // At most one checkpoint is consumed per check: with checkpoints at z 10 and 20 and
            // the player at z 25, the first check dequeues 10 and the second, about 0.3 s later,
            // dequeues 20.
            if (GameController.Instance.player.transform.position.z > playerExpCheckPoints.Peek()) {
                playerExpCheckPoints.Dequeue();
                CheckPointExp++;
                if (onAddedExp != null) {
                    onAddedExp(1);
                }
            }
        }
    }

    public void PrepareAirship(){
        if (GameController.Instance.player != null) {
            var _cachedObj = GameController.Instance.player.gameObject;
            // The reference is cleared before Destroy, which takes effect at the end of the frame,
            // so nothing reaches the old airship through GameController in the meantime.
            GameController.Instance.player = null;
            Destroy(_cachedObj);
        }
        PlayerAirship selectedAirship = AirshipWarehouse.Instance.getSelectedAirship();
        if (selectedAirship == null) {
            selectedAirship = new PlayerAirship{ 
                id = "default",
                model = AirshipFactory.getDefaultAirshipEntry()
            };
        }
        PlayerBase airship = Instantiate(selectedAirship.model.prefab, Vector3.zero, Quaternion.identity).GetComponent<PlayerBase>();
        GameController.Instance.RegistPlayer(airship);
        airship.gameObject.SetActive(true);
        GameController.Instance.SetPlayerReady();
    }

    public void Play(){
        GameController.Instance.StartGame();
        GameController.Instance.SetPlayerReady();
    }
}
